/*
 * Runs the coloring mini-game: a selection screen of picture buttons, some locked until a rewarded
 * video or an unlock-all purchase, and a painting screen with brush, bucket and eraser tools.
 * Brush and eraser strokes spawn short-lived circle and rectangle sprites at the pointer while
 * drawCamera targets the pressed part's RenderTexture; the bucket instead clears that texture to
 * drawColor. Done, Back and BackSelection set goBack, after which Update fades to black, shows a
 * forced ad if one starts, and loads scene 1. Done and BackSelection also flag ColoringSave to
 * write the picture to disk.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using CalneNor;

public class ColoringController : MonoBehaviour
{
	/// <summary>
	/// Set in Awake; ColoringPalette and ColoringSave reach the controller through this static
	/// reference.
	/// </summary>
	public static ColoringController instance;
	public Camera gameCamera;
	public Camera drawCamera;
	public Camera saveCamera;
	public GameObject prefabDrawRect;
	public GameObject prefabDrawCircle;
	/// <summary>
	/// Used in DrawUpdate, where the 1/drawTextureSize and drawTextureSize factors cancel in the
	/// movement test but not in the stroke size or rectangle length.
	/// </summary>
	float drawTextureSize = 128f;
	public float drawSize;
	Vector2 lastDrawPos = Vector2.zero;
	/// <summary>
	/// True while the previous drawing frame placed a stamp, so the next stamp is joined to it by a
	/// rectangle.
	/// </summary>
	bool wasDrawing = false;

	public GameObject uiGame;
	public GameObject uiSelection;
	public UnityEngine.UI.Button[] pictureButtons;
	/// <summary>
	/// Entries 0 and 1 are never read from storage in Start, so they keep their inspector values.
	/// </summary>
	public bool[] pictureLocks;

	public Color drawColor;
	public Color[] colorsList;
	public float[] pictureCamSizes;

	public Transform drawCanvas;
	public int[] pictureGifts;

	public ColoringSave save;

	public Transform colors;
	public GameObject prefabColor;

	public GameObject goBrush;
	public GameObject goBucket;
	public GameObject goEraser;

	public UnityEngine.UI.Button btnBrush;
	public UnityEngine.UI.Button btnBucket;
	public UnityEngine.UI.Button btnEraser;

	public GameObject brushMark;
	public GameObject bucketMark;
	public GameObject eraserMark;

	public bool isBucket = false;
	public bool isEraser = false;

	public Transform paletteMark;

	public bool goBack = false;
	public Image imgFade;
	/// <summary>
	/// Starts at 1 so the painting screen fades in from black; Update lowers it by 2 per second,
	/// about half a second in total.
	/// </summary>
	float fade = 1f;

	public GameObject[] pictures;
	public GameObject[] pictureCanvases;
	public int pictureIndex;

	bool skipSound = true;

	public GameObject btnSave;

	/// <summary>
	/// The video callback only stores this index and sets watchingAd; the next Update applies the
	/// unlock and opens the picture.
	/// </summary>
	public int adPictureIndex;
	bool watchingAd = false;
	bool showingAd = false ;
	/// <summary>
	/// Null means no loop sound is playing; PlayColoringSound starts a loop only when it is null.
	/// </summary>
	AudioSource coloringSounds;
	Sounds currentSound;

	void Awake()
	{
		instance = this;
		showingAd = false;
		isGamePlay = false;
	}

	public void BackSelection()
	{
		SoundController.instance.PlaySound(Sounds.ButtonClick, 1f, false, 0, 0);
		save.shouldRender = true;
		World.newPainting = pictureIndex;
		goBack = true;
	}

	void PictureUnlock(int index)
	{
		// The action passed to CytarenSdk.PlayVideo records which picture to unlock and sets
		// watchingAd.
		CytarenSdk.PlayVideo (() => {
			adPictureIndex = index;
			watchingAd = true;
			AdServices.ShowAd("drawing_item", null);
			PlayerPrefs.SetInt("onceJumpInterstitial",1);
		});
	}

	void Start()
	{
		// Called while skipSound is still true so selecting the default tool at start plays no
		// click.
		Brush();
		skipSound = false;

		int count = colorsList.Length;
		for(int i = 0; i < count; i++)
		{
			ColoringPalette palette = Instantiate(prefabColor, colors).GetComponent<ColoringPalette>();
			palette.color = colorsList[i];
			palette.index = i;
		}
		count = pictureButtons.Length;
		for(int i = 0; i < count; i++)
		{
			// Copied per iteration so each button's listener captures its own index rather than
			// the shared loop variable.
			int index = i;
			pictureButtons[i].onClick.AddListener(() =>
				{
					SoundController.instance.PlaySound(Sounds.ButtonClick, 1f, false, 0, 0);
					if(SavedData.GetInt(Purchaser.PRODUCT_UNLOCK_ALL, 0) == 0)
					{
						if(pictureLocks[index])
						{
							PictureUnlock(index);
						}
						else
						{
							OpenPicture(index);
						}
					}
					else
					{
						OpenPicture(index);
					}
				});
			// From the third picture on, the stored lock defaults to 1 (locked) and the unlock-all
			// purchase overrides it.
			if(i >= 2)
			{
				pictureLocks[i] = SavedData.GetInt("PictureLocks" + i, 1) == 1;
				if(SavedData.GetInt(Purchaser.PRODUCT_UNLOCK_ALL, 0) == 1)
				{
					pictureLocks[i] = false;
				}
				if(!pictureLocks[i])
				{
					// The button's third child is hidden for unlocked pictures; Update hides the
					// same child after an ad unlock.
					pictureButtons[i].transform.GetChild(2).gameObject.SetActive(false);
				}
			}
		}
	}
	bool isGamePlay = false;
	public PolygonCollider2D drawAreaCollider;

	/// <summary>
	/// Order matters: save.drawCanvas, imageWidth and imageHeight must be set before
	/// save.CameraSetup, which reads them.
	/// </summary>
	void OpenPicture(int index)
	{
		pictureIndex = index;
		uiGame.SetActive(true);
		uiSelection.SetActive(false);
		pictures[pictureIndex].SetActive(true);
		drawAreaCollider = pictures [pictureIndex].GetComponent<PictureDrawArea>().drawAreaCollider;
		save.drawCanvas = pictureCanvases [pictureIndex].transform;
		ColoringPart part = save.drawCanvas.GetComponent<ColoringPart>();
		var tex = part.texture;
		save.imageWidth = tex.width;
		save.imageHeight = tex.height;
		save.CameraSetup();
		btnSave.SetActive(false);
		// pictureCamSizes needs one entry per picture index.
		gameCamera.orthographicSize = pictureCamSizes[index];
		isGamePlay = true;
	} 
	public void Done()
	{
		save.shouldRender = true;
		World.newPainting = pictureIndex;
		Back();
	}

	/// <summary>
	/// Bucket, Brush and Eraser are mutually exclusive modes; each disables its own button and
	/// enables the other two.
	/// </summary>
	public void Bucket()
	{
		SoundController.instance.PlaySound(Sounds.ButtonClick, 1f, false, 0, 0);
		isBucket = true;
		isEraser = false;
		goBrush.SetActive(false);
		goBucket.SetActive(true);
		goEraser.SetActive(false);
		btnBucket.interactable = false;
		btnBrush.interactable = true;
		btnEraser.interactable = true;
	}

	public void Brush()
	{
		if(!skipSound)
		{
			SoundController.instance.PlaySound(Sounds.ButtonClick, 1f, false, 0, 0);
		}
		isBucket = false;
		isEraser = false;
		goBrush.SetActive(true);
		goBucket.SetActive(false);
		goEraser.SetActive(false);
		btnBucket.interactable = true;
		btnBrush.interactable = false;
		btnEraser.interactable = true;
		// Read the next time PlayColoringSound starts a loop; Bucket leaves it unchanged.
		currentSound = Sounds.DrawLoop;
	}

	public void Eraser()
	{
		SoundController.instance.PlaySound(Sounds.ButtonClick, 1f, false, 0, 0);
		btnBucket.interactable = true;
		btnBrush.interactable = true;
		btnEraser.interactable = false;
		isEraser = true;
		isBucket = false;
		goBrush.SetActive(false);
		goBucket.SetActive(false);
		goEraser.SetActive(true);
		currentSound = Sounds.EraseLoop;
	}

	public void Back()
	{
		SoundController.instance.PlaySound(Sounds.ButtonClick, 1f, false, 0, 0);
		goBack = true;
	}

	public void Clear()
	{
		SoundController.instance.PlaySound(Sounds.ButtonClick, 1f, false, 0, 0);
		// The picture's third child is expected to hold the ColoringPart objects; each part's
		// render texture is cleared to white by aiming drawCamera at it and clearing the active
		// render target.
		Transform t = pictures[pictureIndex].transform.GetChild(2);
		int count = t.childCount;
		for(int i = 0; i < count; i++)
		{
			SetupCamera(t.GetChild(i).GetComponent<ColoringPart>());
			RenderTexture.active = drawCamera.targetTexture;
			GL.Clear(true, true, Color.white);
			RenderTexture.active = null;
		}
	}

	/// <summary>
	/// Setups the camera for the current piece being coloured
	/// </summary>
	/// <param name="cp">Colour pad.</param>
	public void SetupCamera(ColoringPart cp)
	{
		// The camera sits 10 units behind the part, and its orthographic size is half the texture
		// height at 100 pixels per unit, so a 512-pixel-high texture gives 2.56.
		drawCamera.transform.localPosition = cp.transform.position + Vector3.back * 10f;
		drawCamera.targetTexture = cp.rt;
		drawCamera.orthographicSize = cp.texture.height/100f / 2f;//any texture should be expected to use 100 pixels per metre
	}

	/// <summary>
	/// Plays the audio for colouring while maintaining a reference so it can be stopped
	/// </summary>
	private void PlayColoringSound()
	{
		if(coloringSounds == null)
		{
			// The returned source is kept so the pitch can follow stroke speed and
			// StopColoringSound can end the loop.
			coloringSounds = SoundController.instance.PlayLoopSound(currentSound, false, 0, 0.1f);
		}
		
	}
	/// <summary>
	/// Stops the audio coloring audio That was playing.
	/// </summary>
	private void StopColoringSound()
	{
		if(coloringSounds!=null)
		{
			// Both the source and SoundController's loop are stopped, and the reference is cleared
			// so the next stroke starts a fresh loop.
			coloringSounds.Stop();
			SoundController.instance.StopLoopSound(currentSound);
			coloringSounds = null;
		}
	}

	/// <summary>
	/// handles the audio for feedback around whether the user is colouring within the expected area
	/// </summary>
	private void IsDrawing(Vector2 _pos)
	{
		Collider2D hit;
		// Sound plays only while the pointer is over the opened picture's drawAreaCollider.
		if ( raycast(_pos,out hit, drawAreaCollider))
		{
			PlayColoringSound();
		}
		else
		{
			StopColoringSound();
		}
	}

	/// <summary>
	/// Raycast based on an orthographic camera for detecting a specific collider
	/// </summary>
	public bool raycast(Vector2 pos, out Collider2D coll, Collider2D _colliderToFind){
		coll = null;
		// A point overlap rather than a ray: the result is true only if _colliderToFind is among
		// all colliders at pos.
		Collider2D[] cols = Physics2D.OverlapPointAll (pos);
		foreach(Collider2D c in cols){
			if(c == _colliderToFind){
				coll = c;
				break;
			}
		}
		return coll != null;
	}

	void DrawUpdate()
	{
		// Nothing is drawn until OpenPicture has set isGamePlay.
		if(!isGamePlay){
			return;
		}
		Vector2 pos = gameCamera.ScreenToWorldPoint(Input.mousePosition);
		// Works out to world distance times 100: a move of 0.02 world units gives 2 and draws,
		// while 0.005 gives 0.5 and does not.
		float dis = (1f / drawTextureSize) * Vector2.Distance(pos, lastDrawPos) * 100f * drawTextureSize;
		Color col = drawColor;
		if(isEraser)
		{
			col = Color.white;
		}

		// Below the threshold lastDrawPos is not updated, so slow movement accumulates until it
		// passes 1 and a stamp is placed.
		if(dis > 1f)
		{				
			
			if(!wasDrawing)
			{
				lastDrawPos = pos;
			}
			IsDrawing(pos);
			// Stamp scale is drawSize divided by 128, so a drawSize of 32 gives 0.25.
			float size = (1f / drawTextureSize) * drawSize;
			if(coloringSounds!=null)
			{
				// Pitch rises with stroke speed: a distance value of 20 gives pitch 1.2.
				coloringSounds.pitch = 1.0f + dis/100f;
			}

			//spawn circle
			GameObject c = Instantiate(prefabDrawCircle, pos, Quaternion.identity);
			c.transform.localScale = Vector3.one * size;
			c.GetComponent<SpriteRenderer>().color = col;
			// Each circle stamp is destroyed after 0.1 seconds.
			Destroy(c, 0.1f);

			//spawn rectangle
			if(wasDrawing)
			{
				// The rectangle starts at the previous stamp, points toward the new one, and its
				// length is the world distance times 100/128, so 0.064 units gives 0.05.
				float distance = (1f / drawTextureSize) * Vector2.Distance(pos, lastDrawPos) * 100f;
				GameObject d = Instantiate(prefabDrawRect, lastDrawPos, Quaternion.identity);
				d.transform.localScale = new Vector3(distance, size, 1f);
				d.transform.right = (pos - lastDrawPos).normalized;
				d.GetComponent<SpriteRenderer>().color = col;
				Destroy(d, 0.1f);
			}

			lastDrawPos = pos;
			wasDrawing = true;
		}
		else
		{
			StopColoringSound();
		}
	}

	bool FadeOut()
	{
		// Alpha rises by 1 per second from its current value; true is returned once it reaches 1.
		fade += Time.deltaTime*1f;
		imgFade.color = new Color(0,0,0,fade);
		if(fade >= 1f)
		{
			return true;
		}
		return false;
	}

	void Update()
	{
		// Applies an ad unlock: the lock is cleared, saved as 0 and the picture opens.
		if(watchingAd)
		{
			pictureLocks[adPictureIndex] = false;
			pictureButtons[adPictureIndex].transform.GetChild(2).gameObject.SetActive(false);
			SavedData.SetInt("PictureLocks" + adPictureIndex, 0);
			watchingAd = false;
			OpenPicture(adPictureIndex);
		}
		if(goBack)
		{
			// While the forced ad shows, the scene is loaded only once AdServices reports the
			// display finished or idle.
			if(showingAd)
			{
				if(AdServices.state == AdServices.AdStates.AdDisplayFinished || AdServices.state == AdServices.AdStates.Idle)
				{
					showingAd = false;
					SceneManager.LoadScene(1);
					return;
				}

			}
			if(FadeOut()&&!showingAd)
			{ 
				// ShowAd's result says whether an ad started; if none did, scene 1 loads right
				// away. Setting showingAd stops a new request on later frames.
				showingAd = AdServices.ShowAd("forced", null);

				if(!showingAd){
					SceneManager.LoadScene(1);
				}
			}
		}
		else
		{
			if(fade > 0f)
			{
				fade -= Time.deltaTime * 2f;
			}
			imgFade.color = new Color(0,0,0,fade);
			if(Input.GetMouseButtonDown(0))
			{
				Vector2 mousePosition = gameCamera.ScreenToWorldPoint(Input.mousePosition);

				Vector3 mousePosition3d = gameCamera.ScreenToWorldPoint(Input.mousePosition);
				mousePosition3d.z = gameCamera.transform.position.z;

				RaycastHit2D hit = Physics2D.GetRayIntersection (new Ray (mousePosition3d, new Vector3(0f, 0f, 1f)));
				// A zero-direction Raycast from the pointer's world point returns the collider
				// containing that point.
				hit = Physics2D.Raycast(mousePosition, Vector2.zero, 20);
				if(hit.collider != null)
				{
					ColoringPart part = hit.collider.gameObject.GetComponent<ColoringPart>();
					if(part!=null){
						// Pressing a part retargets drawCamera to it, so later strokes land on the
						// part pressed last.
						SetupCamera(part);
						if(isBucket)//if in bucket mode fill canvas with specified colour
						{
							RenderTexture.active = drawCamera.targetTexture;
							GL.Clear(true, true, drawColor);
							RenderTexture.active = null;
							//bucket colour audio can be played just once because it's a one time, non interactive interaction
							SoundController.instance.PlaySound(Sounds.PaintBucket, 1f, false, 0, 0);
						}
					}
				}
			}
			// Bucket mode never draws strokes; releasing the button clears wasDrawing so the next
			// stroke does not join the last one.
			if(Input.GetMouseButton(0) && !isBucket)
			{
				DrawUpdate();
			}
			else
			{
				wasDrawing = false;
				//stop audio when draw interaction isn't happening
				StopColoringSound();
			}
		}
	}
}
