/*
 * Shows the saved trophy level's sprite in a pop-up each time it is enabled. It hides itself when
 * all trophies are marked collected or the level is out of range. Reaching the last level sets the
 * "AllTrophiesCollected" flag, so the final trophy is shown once and hidden after that.
 */
using UnityEngine;
using UnityEngine.UI;

public class TrophyForPopUp : MonoBehaviour
{
	public Sprite[] trophies;

	public Image trophy;

	private void OnEnable()
	{
		SetTrophyImage();
	}

	public void SetTrophyImage()
	{
		int level = CalneNor.SavedData.GetInt("trophieLevel", 0);
		if (CalneNor.SavedData.GetInt("AllTrophiesCollected", 0) == 1)
		{
			base.gameObject.SetActive(value: false);
			return;
		}
		// Level 0 has no sprite, and levels above the array length have none either.
		if (level > trophies.Length || level == 0)
		{
			base.gameObject.SetActive(value: false);
		}
		else
		{
			// Levels start at 1, so level 3 uses trophies[2].
			trophy.sprite = trophies[level - 1];
			trophy.SetNativeSize();
		}
		if (level == trophies.Length)
		{
			CalneNor.SavedData.SetInt("AllTrophiesCollected", 1);
		}
	}
}
