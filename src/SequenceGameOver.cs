/*
 * Game-over popup for the sequence minigame. It grows from zero to full size, shows the round's
 * coins, score and best score, shows a spinning light and a gift when a gift was won, and saves a
 * new high score. Back and Retry only set flags on SequenceController and remove the popup; the
 * controller then fades out and loads the scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using CalneNor;

public class SequenceGameOver : MonoBehaviour
{
	public float smoothTime = 0.2f;
	float scale;
	float velocity;
	public Text textCoins;

	public Text textScore;
	public Text textBestScore;
	public Transform purpleLight;
	public float purpleLightSpeed;
	public GameObject giftGO;

	void Awake()
	{
		transform.localScale = Vector3.one * scale;
	}

	void Start()
	{
		textCoins.text = SequenceController.instance.coinsCollected.ToString();
		int score = SequenceController.instance.score;
		textScore.text = score.ToString("0");
		// The best score is shown before it is updated, so a new record still displays the
		// previous best.
		textBestScore.text = "Best: " + SavedData.GetInt("SequenceHighscore", 0);

		giftGO.SetActive(SequenceController.instance.giftCollected);
		purpleLight.gameObject.SetActive(SequenceController.instance.giftCollected);

		if (score > SavedData.GetInt("SequenceHighscore", 0))
		{
			SavedData.SetInt("SequenceHighscore", score);
		}
	}

	void Update()
	{
		purpleLight.eulerAngles = new Vector3(0f, 0f, purpleLight.eulerAngles.z + Time.deltaTime * purpleLightSpeed);
		scale = Mathf.SmoothDamp(scale, 1f, ref velocity, smoothTime);
		transform.localScale = Vector3.one * scale;
	}

	public void Back()
	{
		SequenceController.instance.goBack = true;
		Destroy(this.gameObject);
	}

	public void Retry()
	{
		SequenceController.instance.retry = true;
		Destroy(this.gameObject);
	}
}
