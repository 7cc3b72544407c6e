/*
 * Collectible gift box. While enabled, it sits in the controller's transformsToReposition list. It
 * destroys itself once it is half a unit below the camera's bottom edge. The first touch by an
 * Animal-tagged collider saves a gift, plays effects and ends the run with the animal frozen in
 * place.
 */
using CalneNor;
using UnityEngine;

public class JumperGiftBox : MonoBehaviour
{
    private bool taken;

    private void OnEnable()
    {
        JumperController.instance.transformsToReposition.Add(transform);
    }
    private void OnDisable()
    {
        JumperController.instance.transformsToReposition.Remove(transform);
    }

    private void Update()
    {
        if (this.transform.position.y + 0.5f < JumperController.instance.gameCamera.transform.position.y - JumperController.instance.gameCamera.orthographicSize)
        {
            Destroy(this.gameObject);
        }
    }

    private void AddGift()
    {
        string gameGiftDataJson = SavedData.GetJSON("GiftList");
        // When no GiftList JSON is stored, nothing is saved and giftCollected stays false.
        if (gameGiftDataJson != null)
        {
            GiftList giftList = JsonUtility.FromJson<GiftList>(gameGiftDataJson);

            // The byte cast keeps only the low eight bits of ToyGiftIndex, so 256 is stored as 0.
            GiftData newGiftData = new GiftData(0, 0, 1, 0, (byte)SavedData.GetInt("ToyGiftIndex"));
            giftList.list.Add(newGiftData);

            string newGameGiftJson = JsonUtility.ToJson(giftList);
            SavedData.SetJSON("GiftList", newGameGiftJson);

            SavedData.SetInt("ToyGiftIndex", SavedData.GetInt("ToyGiftIndex") + 1);
            // MinigameLevel defaults to 0, as JumperController reads it, so the first gift sets it to 1.
            SavedData.SetInt("MinigameLevel", SavedData.GetInt("MinigameLevel", 0) + 1);

            JumperController.instance.giftCollected = true;
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // taken blocks a second pickup in the same frame, before the deferred Destroy takes
        // effect.
        if (!taken && collision.gameObject.CompareTag("Animal"))
        {
            AddGift();
            JumperController.instance.rectGiftBox.gameObject.SetActive(false);
            SoundController.instance.PlaySound(Sounds.BoxOpen);
            Instantiate(JumperController.instance.prefabFXGiftBox, this.transform.position, Quaternion.identity);
            JumperController.instance.GameOver();
            JumperController.instance.animal.rb.isKinematic = true;
            JumperController.instance.animal.rb.velocity = Vector3.zero;
            taken = true;
            Destroy(this.gameObject);
        }
    }
}
