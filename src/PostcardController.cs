/*
 * Runs the hat-decorating screen. Start clears the postcard render texture, builds one sticker
 * button per sprite with its lock read from saved data, wires each pet button to SendTo, and opens
 * hat selection. SelectHat charges coins and switches to gameplay, where stickers become stamps
 * that are tracked in activeStickers. Send, followed by a pet button, renders the draw camera and
 * asks PostcardSave to write the image. Setting goBack makes Update fade to black, try a forced ad
 * and then load scene 1.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PostcardController : MonoBehaviour
{
	public Image inputBlock;

	public Canvas canvas;

	public GameObject prefabCoin;

	public Camera mainCam;

	public PopupController watchAdGetCoinsPopup;

	public CoinsBar coinsBar;

	public GameObject hatSelectObj;

	public GameObject gamePlayObj;

	/// <summary>
	/// Set in Awake so that stamps and sticker buttons can reach the controller; the last instance
	/// to wake replaces it.
	/// </summary>
	public static PostcardController instance;

	public Camera gameCam;

	public Camera drawCam;

	public RenderTexture postcardRT;

	public GameObject goStickers;

	public GameObject goSendTo;

	public GameObject btnSend;

	public GameObject btnDone;

	public float scrollVelocity = 1000f;

	public PostcardSticker[] stickerButtons;

	public Sprite[] stickerSprites;

	/// <summary>
	/// Entries from index 5 upward are overwritten from saved data in Start; lower entries keep
	/// their assigned values.
	/// </summary>
	public bool[] stickerLocks;

	public GameObject prefabSticker;

	public GameObject prefabStickerStamp;

	public Transform stickers;

	public PostcardSave save;

	public ScrollRect scrollRect;

	public RectTransform rectScroll;

	public LerpScale scrollviewLerpScale;

	public SpriteRenderer spriteRecipient;

	public bool goBack;

	public Image imgFade;

	public Image imgFade2;

	public GameObject homeButton;

	public GameObject backButton;

	public UnityEngine.UI.Button[] btnsPets;

	/// <summary>
	/// Written by the ad callback and read in the next Update, which clears that sticker's lock.
	/// </summary>
	public int adStickerIndex;

	private bool watchingAd;

	private bool showingAd;

	/// <summary>
	/// Starts at 1 so the screen fades in from black when the scene opens.
	/// </summary>
	private float fade = 1f;

	private float stickersPos;

	private float stickersTargetPos;

	private float stickersVelocity;

	public float stickersSmoothTime = 0.2f;

	public Hats[] hatList;

	public SpriteRenderer displayHat;

	public List<PostcardStamp> activeStickers;

	public GameObject stickersHolder;

	public PostcardGameState postcardGameState;

	private void Awake()
	{
		instance = this;
		activeStickers = new List<PostcardStamp>();
		inputBlock.raycastTarget = false;
	}

	public void InitHats()
	{
		foreach (Hats hats in hatList)
		{
			if (hats.priceCoins > 0)
			{
				hats.price.text = hats.priceCoins.ToString();
				// Hats the player can afford get a scale animation. Free hats (price 0) get no
				// price text and no animation.
				if (hats.priceCoins <= coinsBar.value)
				{
					hats.lerpScale.StartCustomLerp(LerpState.Lerp, 2.5f, 0, 0.1f);
				}
			}
		}
	}

	public void HatSelectionStart()
	{
		Clear();
		// Coins are reloaded from saved data every time the selection opens, so they reflect any
		// earlier purchase.
		coinsBar.value = CalneNor.SavedData.GetInt("Coins");
		coinsBar.text.text = coinsBar.value.ToString();
		InitHats();
		postcardGameState = PostcardGameState.HatSelection;
		hatSelectObj.SetActive(true);
		gamePlayObj.SetActive(false);
		displayHat.gameObject.SetActive(false);
		coinsBar.gameObject.SetActive(true);
		backButton.SetActive(false);
		DisableScroll();
	}

	public void GameplayStart()
	{
		hatSelectObj.SetActive(false);
		gamePlayObj.SetActive(true);
		displayHat.gameObject.SetActive(true);
		coinsBar.gameObject.SetActive(false);
		backButton.SetActive(true);
		DisableScroll();
	}

	public void SelectHat(int _type)
	{
		foreach (Hats hats in hatList)
		{
			if ((int)hats.type != _type)
			{
				continue;
			}
			// When the player cannot afford the hat, they get the not-enough feedback and the
			// screen stays on hat selection.
			if (hats.priceCoins > coinsBar.value)
			{
				SoundController.instance.PlaySound(Sounds.NotEnough);
				coinsBar.CoinsNotEnough();
				SoundController.instance.PlaySound(Sounds.ButtonClick);
				break;
			}
			if (hats.priceCoins != 0)
			{
				coinsBar.RemoveCoins(hats.priceCoins);
				SoundController.instance.PlaySound(Sounds.Buy);
			}
			SoundController.instance.PlaySound(Sounds.ButtonClick);
			displayHat.sprite = hats.sprite;
			// The old collider is destroyed and a new PolygonCollider2D is added, so its shape
			// follows the new sprite that dropped stamps are tested against.
			PolygonCollider2D hatCollider = displayHat.gameObject.GetComponent<PolygonCollider2D>();
			if (hatCollider != null)
			{
				Destroy(hatCollider);
			}
			displayHat.gameObject.AddComponent(typeof(PolygonCollider2D));
			GameplayStart();
			break;
		}
	}

	public void OpenWatchAdGetCoinsPopUp()
	{
		if (watchAdGetCoinsPopup != null)
		{
			watchAdGetCoinsPopup.gameObject.SetActive(true);
			SoundController.instance.PlaySound(Sounds.ButtonClick);
			// While the popup is open, inputBlock catches raycasts so the screen behind it cannot
			// be clicked.
			inputBlock.raycastTarget = true;
		}
		AnalyticsWrapper.TrackEventOnce("ClickedAddCoins", "Clicked Add Coins");
	}

	public void CloseWatchAddPopUp()
	{
		if (watchAdGetCoinsPopup != null)
		{
			watchAdGetCoinsPopup.gameObject.SetActive(false);
			watchAdGetCoinsPopup.ResetScale();
			inputBlock.raycastTarget = false;
		}
	}

	public void Back()
	{
		DrawHat();
		SoundController.instance.PlaySound(Sounds.ButtonClick);
		// Hands the exit over to Update, which fades out and shows the forced ad before loading
		// scene 1.
		goBack = true;
	}

	public void TryActivateScroll()
	{
		// Scrolling stays off while any stamp is still held by a finger.
		foreach (PostcardStamp activeSticker in activeStickers)
		{
			if (activeSticker.touch != null)
			{
				return;
			}
		}
		EnableScroll();
	}

	private bool CanSend()
	{
		// Sending is refused while any sticker button or stamp still holds a touch, so the image
		// is not captured in the middle of a drag.
		bool result = true;
		foreach (PostcardSticker postcardSticker in stickerButtons)
		{
			if (postcardSticker.touch != null)
			{
				result = false;
				print("_sticker " + postcardSticker.name + " has touch _canSend = false");
				break;
			}
		}
		if (!result)
		{
			return result;
		}
		foreach (PostcardStamp activeSticker in activeStickers)
		{
			if (activeSticker.touch != null)
			{
				print("_stamp " + activeSticker.name + " has touch _canSend = false");
				return false;
			}
		}
		return result;
	}

	public void Send()
	{
		if (CanSend())
		{
			SoundController.instance.PlaySound(Sounds.ButtonClick);
			DrawHat();
			backButton.SetActive(false);
			homeButton.SetActive(false);
			goSendTo.SetActive(true);
			goStickers.SetActive(false);
			btnSend.SetActive(false);
			scrollRect.gameObject.SetActive(false);
		}
	}

	public void Done()
	{
		SoundController.instance.PlaySound(Sounds.ButtonClick);
		// PostcardSave writes the file during its camera's next OnPreRender.
		save.shouldRender = true;
		goBack = true;
	}

	public void SendTo(string _id, int index)
	{
		// Pet buttons are numbered from 0 and recipientAnimal from 1, so button 0 gives 1.
		World.recipientAnimal = index + 1;
		save.SetAnimalID(_id);
		goSendTo.SetActive(false);
		// Renders the hat into its texture before the save runs.
		drawCam.Render();
		Done();
	}

	public void DisableScroll()
	{
		scrollRect.StopMovement();
		scrollRect.enabled = false;
	}

	public void EnableScroll()
	{
		scrollRect.enabled = true;
	}

	public void SortStamps(PostcardStamp _stamp)
	{
		// Moves the stamp to the end of the list and to the last sibling position. Each stamp's z
		// is then set to -0.01 times its position in the list: with three stamps the z values are
		// -0.01, -0.02 and -0.03, so the stamp touched last has the lowest z. forceZ keeps that
		// depth while the stamp is dragged.
		activeStickers.Remove(_stamp);
		activeStickers.Add(_stamp);
		_stamp.transform.SetAsLastSibling();
		float baseZ = 0f;
		float zStep = 0.01f;
		Vector3 pos = Vector3.zero;
		int order = 1;
		foreach (PostcardStamp activeSticker in activeStickers)
		{
			pos = activeSticker.transform.position;
			pos.z = baseZ - order * zStep;
			activeSticker.forceZ = pos.z;
			activeSticker.transform.position = pos;
			order++;
		}
	}

	public void CreateStamp(int index, Vector3 _pos)
	{
		Vector3 worldPos = gameCam.ScreenToWorldPoint(_pos);
		// This depth is replaced straight away by SortStamps.
		worldPos.z = -6f;
		GameObject stampObject = UnityEngine.Object.Instantiate(prefabStickerStamp, worldPos, Quaternion.identity, stickersHolder.transform);
		PostcardStamp stamp = stampObject.GetComponent<PostcardStamp>();
		stampObject.GetComponent<SpriteRenderer>().sprite = stickerSprites[index];
		stampObject.AddComponent(typeof(PolygonCollider2D));
		stamp.myCollider = stampObject.GetComponent<PolygonCollider2D>();
		activeStickers.Add(stamp);
		SortStamps(stamp);
		// Calling Disable and then Enable runs StopMovement, which stops any scroll momentum while
		// leaving the strip scrollable.
		DisableScroll();
		EnableScroll();
		SoundController.instance.PlaySound(Sounds.ButtonClick);
	}

	public void CreateStamp(int index, DorvaraTouch _touch)
	{
		Vector3 worldPos = gameCam.ScreenToWorldPoint(_touch.screenPos);
		worldPos.z = -6f;
		GameObject stampObject = UnityEngine.Object.Instantiate(prefabStickerStamp, worldPos, Quaternion.identity, stickersHolder.transform);
		PostcardStamp stamp = stampObject.GetComponent<PostcardStamp>();
		stampObject.GetComponent<SpriteRenderer>().sprite = stickerSprites[index];
		stampObject.AddComponent(typeof(PolygonCollider2D));
		stamp.myCollider = stampObject.GetComponent<PolygonCollider2D>();
		activeStickers.Add(stamp);
		// The new stamp receives the touch, so it follows the finger at once; scrolling stays off
		// here.
		stamp.OnTouch(_touch);
		DisableScroll();
		SoundController.instance.PlaySound(Sounds.ButtonClick);
	}

	public void DrawHat()
	{
		drawCam.Render();
	}

	public void StickerUnlock(int index)
	{
		// Only locked stickers start the video. The callback just records the index, and the
		// unlock itself runs in Update.
		if (stickerLocks[index])
		{
			CytarenSdk.PlayVideo(delegate
			{
				adStickerIndex = index;
				watchingAd = true;
				CalneNor.AdServices.ShowAd("decorate_item");
				PlayerPrefs.SetInt("onceJumpInterstitial", 1);
			});
		}
	}

	public void Clear()
	{
		// Clears the render texture to transparent so no earlier hat image remains.
		RenderTexture.active = postcardRT;
		GL.Clear(true, true, Color.clear);
		RenderTexture.active = null;
		// The list is replaced before the children are destroyed; Destroy takes effect at the end
		// of the frame.
		activeStickers = new List<PostcardStamp>();
		foreach (Transform item in stickersHolder.transform)
		{
			UnityEngine.Object.Destroy(item.gameObject);
		}
	}

	private void Start()
	{
		RenderTexture.active = postcardRT;
		GL.Clear(true, true, Color.clear);
		RenderTexture.active = null;
		int count = stickerSprites.Length;
		stickerButtons = new PostcardSticker[count];
		for (int i = 0; i < count; i++)
		{
			PostcardSticker sticker = UnityEngine.Object.Instantiate(prefabSticker, stickers).GetComponent<PostcardSticker>();
			sticker.index = i;
			sticker.img.sprite = stickerSprites[i];
			sticker.img.SetNativeSize();
			// Sprites taller than 192 are scaled to a height of 192 with their aspect kept:
			// 384x512 becomes 144x192.
			if (sticker.img.rectTransform.sizeDelta.y > 192f)
			{
				float aspect = sticker.img.rectTransform.sizeDelta.x / sticker.img.rectTransform.sizeDelta.y;
				sticker.img.rectTransform.sizeDelta = new Vector2(192f * aspect, 192f);
			}
			stickerButtons[i] = sticker;
			// The first five stickers never read a saved lock. For the others, a missing key
			// defaults to 1, which means locked.
			if (i >= 5)
			{
				stickerLocks[i] = CalneNor.SavedData.GetInt("StickerLocks" + i, 1) == 1;
			}
			sticker.adLock.SetActive(stickerLocks[i]);
		}
		count = btnsPets.Length;
		for (int j = 0; j < count; j++)
		{
			// index and _id are copied into locals so that each listener captures its own button's
			// values.
			int index = j;
			// A pet button is enabled only when the saved value under the name of AnimalTypes (j +
			// 1) is above 1; a missing key gives -1.
			btnsPets[j].interactable = CalneNor.SavedData.GetInt(((AnimalTypes)(j + 1)).ToString(), -1) > 1;
			string _id = btnsPets[j].GetComponent<PostcardRecipient>().type.ToString();
			btnsPets[j].onClick.AddListener(delegate
			{
				SendTo(_id, index);
			});
		}
		HatSelectionStart();
	}

	public void BackButtonClick()
	{
		SoundController.instance.PlaySound(Sounds.ButtonClick);
		HatSelectionStart();
	}

	private bool FadeOut()
	{
		fade += Time.deltaTime;
		Color color = new Color(0f, 0f, 0f, fade);
		imgFade.color = color;
		imgFade2.color = color;
		if (fade >= 1f)
		{
			return true;
		}
		return false;
	}

	private void Update()
	{
		stickersPos = Mathf.SmoothDamp(stickersPos, stickersTargetPos, ref stickersVelocity, stickersSmoothTime);
		if (watchingAd)
		{
			// The unlock is saved as 0 so that it persists on the next load.
			stickerLocks[adStickerIndex] = false;
			stickerButtons[adStickerIndex].adLock.SetActive(false);
			CalneNor.SavedData.SetInt("StickerLocks" + adStickerIndex, 0);
			watchingAd = false;
		}
		if (goBack)
		{
			// Once the forced ad has finished, or the ad service is idle, the next scene is loaded
			// a single time.
			if (showingAd && (CalneNor.AdServices.state == CalneNor.AdServices.AdStates.AdDisplayFinished || CalneNor.AdServices.state == CalneNor.AdServices.AdStates.Idle))
			{
				showingAd = false;
				SceneManager.LoadScene(1);
			}
			else if (FadeOut() && !showingAd)
			{
				showingAd = CalneNor.AdServices.ShowAd("forced");
				if (!showingAd)
				{
					SceneManager.LoadScene(1);
				}
			}
		}
		else
		{
			if (fade > 0f)
			{
				// Fades in at twice the fade-out speed: about half a second from 1 to 0, compared
				// with one second for the fade-out.
				fade -= Time.deltaTime * 2f;
			}
			Color color = new Color(0f, 0f, 0f, fade);
			imgFade.color = color;
			imgFade2.color = color;
		}
	}
}
