/*
 * Game over panel that pops in by easing its scale from 0 to 1, spins a light, and fills in coins,
 * score and best score from JumperController and SavedData.
 */
using CalneNor;
using UnityEngine;
using UnityEngine.UI;

public class JumperGameOver : MonoBehaviour
{
    float scale;
    float velocity;

    public Text textCoins;
    public Text textScore;
    public Text textBestScore;
    public float smoothTime = 0.2f;
    public Transform purpleLight;
    public float purpleLightSpeed;
    public GameObject giftGO;

    void Awake()
    {
        transform.localScale = Vector3.one * scale;
    }

    private void Start()
    {
        textCoins.text = JumperController.instance.coinsCollected.ToString();
        // Score is jumperY plus realJumperY, rounded for display. Best is read before the high
        // score is updated, so it shows the previous record.
        float score = JumperController.instance.jumperY + (float)JumperController.instance.realJumperY;
        textScore.text = score.ToString("0");
        textBestScore.text = "Best: " + CalneNor.SavedData.GetInt("JumperHighscore");
        giftGO.SetActive(JumperController.instance.giftCollected);
        purpleLight.gameObject.SetActive(JumperController.instance.giftCollected);
        if (score > CalneNor.SavedData.GetInt("JumperHighscore"))
        {
            CalneNor.SavedData.SetInt("JumperHighscore", (int)score);
        }
    }

    void Update()
    {
        purpleLight.eulerAngles = new Vector3(0f, 0f, purpleLight.eulerAngles.z + Time.deltaTime * purpleLightSpeed);
        scale = Mathf.SmoothDamp(scale, 1f, ref velocity, smoothTime);
        transform.localScale = Vector3.one * scale;
    }

    /// <summary>
    /// Back and Retry set the matching flag on JumperController and remove this panel.
    /// </summary>
    public void Back()
    {
        JumperController.instance.goBack = true;
        Destroy(gameObject);
    }

    public void Retry()
    {
        JumperController.instance.retry = true;
        Destroy(gameObject);
    }

}
