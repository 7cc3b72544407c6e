/*
 * Coin in the jumping minigame. It spins by squashing its width and removes itself once it falls
 * below the camera view. While a level gift is still to be won, it is also removed if it lies
 * above the checkpoint height. When the player's animal touches it, it adds to the coin count and
 * the coin bar, with sound and effect, and is then destroyed.
 */
using UnityEngine;

public class JumperCoin : MonoBehaviour
{

  
  bool taken;
    void Update()
    {
        transform.localScale = new Vector3(Mathf.Sin(Time.time * 4), 1, 1);
        // Destroyed when its top, half a unit above its centre, is below the camera's lower edge.
        if (transform.position.y + 0.5f < JumperController.instance.gameCamera.transform.position.y - JumperController.instance.gameCamera.orthographicSize)
        {
            Destroy(gameObject);
        }

        if (JumperController.instance.jumperLevel < World.toyCount)
        {
            // Heights are compared as total climbed height: local y plus one repositionDistance
            // per shift already made by JumperController.
            if (transform.position.y + JumperController.instance.chunkIndex * JumperController.instance.repositionDistance > JumperController.instance.checkpointDistance)
            {
                Destroy(gameObject);
            }
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        // Destroy takes effect only at the end of the frame, so the flag stops a second trigger in
        // the same frame from counting the coin twice.
        if (!taken)
        {
            if (collision.gameObject.CompareTag("Animal"))
            {
                JumperController.instance.coinsCollected ++;
                JumperController.instance.AddCoin();
                SoundController.instance.PlaySound(Sounds.CoinPickUp, 1);
                Instantiate(JumperController.instance.prefabFXCoins, transform.position, Quaternion.identity);
                taken = true;
                Destroy(gameObject);
            }
        }
    }
}
