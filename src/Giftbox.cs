/*
 * Gift box object that grows in from zero scale, pulses gently and grants a reward when touched.
 * Start spawns a star effect and shows one child visual chosen by type. Touched applies the reward
 * for its type, removes its GiftData from World's gift list and saves the list, then plays a sound
 * and effect and destroys itself.
 */
using System.Collections.Generic;
using UnityEngine;

public class Giftbox : MonoBehaviour {

	public float scaleSmoothTime;
	float scaleVelocity;
	float scale = 0;

	public int giftCoinsAmount;

	public GiftData giftData;
	public GiftboxType type;

	private float pulsateTimer;

	public ScaleByZ scaleByZ;
	float startZScale;

	void Awake ()
	{
		// Starts invisible so Update can grow it toward scale 1 with SmoothDamp over about
		// scaleSmoothTime.
		transform.localScale = Vector3.zero;
		if (scaleByZ != null)
        {
			startZScale = scaleByZ.scaleMultiplier;
		}
	}

	void Start () {
		Instantiate(World.instance.prefabStarExplode, transform.position, Quaternion.identity);
		// Child 0 is used for types not listed; ItemLevel picks 1 or 2 because the integer max is
		// excluded, MatchingMachine uses 3.
		int child = 0;
		if (type == GiftboxType.ItemLevel)
            child = Random.Range(1, 3);// itemunlock ( 1, 2)
        else if (type == GiftboxType.MatchingMachine)
            child = 3;

		transform.GetChild(0).GetChild(child).gameObject.SetActive(true);
	}

    public void Touched()
	{
		switch(type)
		{
            case GiftboxType.Coins:
                {
					World.instance.CreatePopup(Popups.BonusCoins);
					break;
                }
            case GiftboxType.ItemLevel:
                {
					if (ItemsDisplay.instance.sort)
					{
						ItemsDisplay.instance.SetItemOwnedByLevel(giftData.giftIndex);
					}
					else
					{
						// Saved flag keyed by index, e.g. index 4 gives "ItemUnlocked4".
						CalneNor.SavedData.SetInt("ItemUnlocked" + giftData.giftIndex, 1);
					}

					ItemsDisplay.instance.DisplayItems();
					break;
				}
			case GiftboxType.MatchingMachine:
				{
					CalneNor.SavedData.SetInt("MatchingMachine", 1);
					GameObject go = Instantiate(World.instance.prefabMatchingMachine, World.instance.gameParent);
					World.instance.machine = go.GetComponent<Machine>();
					var saveable = go.AddComponent<Saveable>();
					saveable.key = "MatchingMachine";
					break;
                }
		}

		// GiftData does not override Equals, so this removes the exact instance held in the list.
		World.instance.listGifts.list.Remove(giftData);
		World.instance.SaveGifts();

		SoundController.instance.PlaySound(Sounds.BoxOpen);
		Instantiate(World.instance.prefabStarExplode, transform.position, Quaternion.identity);
		Destroy(gameObject);
	}

	void Update () {
		scale = Mathf.SmoothDamp(scale, 1, ref scaleVelocity, scaleSmoothTime);
		transform.localScale = Vector3.one * scale;

		if (scaleByZ != null)
        {
			// (sin + 1) / 2 runs 0..1, so the multiplier swings between 1 and 1.08 of its start;
			// 90 * 4 degrees per second gives one cycle per second.
			scaleByZ.scaleMultiplier = startZScale * (1 + (Mathf.Sin((Time.time - 0.5f) * 90 * Mathf.Deg2Rad * 4) + 1) / 2 * 0.08f);
		}
	}
}
