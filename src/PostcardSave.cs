/*
 * Saves the decorated hat as a PNG. After shouldRender is set, the next OnPreRender of this
 * object's camera renders cam, copies a centred region of imageWidth/scaleFactor by
 * imageHeight/scaleFactor pixels from its target texture, and writes it to a file named after
 * animalID.
 */
using System.IO;
using UnityEngine;

public class PostcardSave : MonoBehaviour
{
	public int scaleFactor = 4;

	public bool shouldRender;

	public Camera cam;

	public int imageWidth;

	public int imageHeight;

	public string animalID;

	public void SetAnimalID(string _id)
	{
		animalID = _id;
	}

	public void SetSprite(Sprite _sprite)
	{
	}

	private void OnPreRender()
	{
		if (shouldRender)
		{
			ConvertToImage();
			// Cleared after one capture, so each request writes the file once.
			shouldRender = false;
		}
	}

	private void ConvertToImage()
	{
		cam.enabled = true;
		cam.Render();
		cam.enabled = false;
		RenderTexture.active = cam.targetTexture;
		int width = imageWidth / scaleFactor;
		int height = imageHeight / scaleFactor;
		// For 2048x1536 with scaleFactor 4, the region is 512x384 starting at (768, 576).
		int x = (imageWidth - width) / 2;
		int y = (imageHeight - height) / 2;
		Texture2D texture2D = new Texture2D(width, height);
		Rect source = new Rect(x, y, width, height);
		texture2D.ReadPixels(source, 0, 0, recalculateMipMaps: false);
		texture2D.Apply();
		string path = Application.persistentDataPath + "/Hat" + animalID + ".png";
		byte[] bytes = texture2D.EncodeToPNG();
		File.WriteAllBytes(path, bytes);
		Destroy(texture2D);
	}
}
