/*
 * Shows the end-of-run panel. Start fills the coin, score and best-score texts from
 * JumperControllerV2.instance and saves a new best score. Update spins the purple light and grows
 * the panel from nothing to full size. Back and Retry each set a flag on the controller and
 * destroy the panel.
 */
using CalneNor;
using UnityEngine;
using UnityEngine.UI;

public class JumperGameOverV2 : MonoBehaviour
{
    public float smoothTime = .2f;
    /// <summary>
    /// Starts at 0, so Awake shrinks the panel to nothing and Update eases it up to 1.
    /// </summary>
    private float scale;
    private float velocity;
    public Text textCoins;
    public Text textScore;
    public Text textBestScore;
    public Transform purpleLight;
    public float purpleLightSpeed;
    public GameObject giftGO;

    private void Awake()
    {
        transform.localScale = Vector3.one * scale;
    }

    private void Start()
    {
        textCoins.text = JumperControllerV2.instance.coinsCollected.ToString();
        // A gridTotalIndex of 20 gives a score of 13.
        int score = JumperControllerV2.instance.gridTotalIndex - 7;
        textScore.text = score.ToString();
        // The best-score text is filled before the save below, so a new record shows the previous
        // best.
        textBestScore.text = "Best: " + SavedData.GetInt("JumperHighscoreV2");
        giftGO.SetActive(JumperControllerV2.instance.giftCollected);
        purpleLight.gameObject.SetActive(JumperControllerV2.instance.giftCollected);
        if (score > SavedData.GetInt("JumperHighscoreV2"))
        {
            SavedData.SetInt("JumperHighscoreV2", score);
        }
    }

    void Update()
    {
        purpleLight.eulerAngles = new Vector3(0, 0, purpleLight.eulerAngles.z + (Time.deltaTime * purpleLightSpeed));
        scale = Mathf.SmoothDamp(scale, 1, ref velocity, smoothTime);
        transform.localScale = Vector3.one * scale;
    }

    public void Back()
    {
        JumperControllerV2.instance.goBack = true;
        Destroy(this.gameObject);
    }

    public void Retry()
    {
        AdServices.ShowAd("forced");
        JumperControllerV2.instance.retry = true;
        Destroy(this.gameObject);
    }
}
