/*
 * Saves the picture as a PNG. CameraSetup aims cam at drawCanvas with a render texture the size of
 * the image; when shouldRender is set, the next OnPreRender renders cam, reads its pixels back,
 * writes Picture plus the picture index as a .png under the persistent data path, and hides the
 * game UI.
 */
using UnityEngine;
using System.IO;

public class ColoringSave : MonoBehaviour
{
	public string imageName;
	public Camera cam;
	public bool shouldRender;
	public int imageWidth;
	public int imageHeight;
	public Transform drawCanvas;

	void OnPreRender()
	{
		if(shouldRender)
		{
			ConvertToImage();
			shouldRender = false;
			ColoringController.instance.uiGame.SetActive(false);
		}
	}

	public void CameraSetup()
	{
		//this code uses the dimensions of the texture UV coords which are not always 1 by 1
		int width = imageWidth;
		int height = imageHeight;

		RenderTexture rt = new RenderTexture(width, height, 0);
		// Destroying the previous target before replacing it frees the render texture from any
		// earlier picture.
		Destroy(cam.targetTexture);
		cam.targetTexture = rt;
		cam.transform.position = drawCanvas.position;
		cam.orthographicSize = height / 100f / 2f;
		cam.transform.position += Vector3.back * 20;
	}

	void ConvertToImage()
	{
		int width = imageWidth;
		int height = imageHeight;

		cam.Render();
		RenderTexture.active = cam.targetTexture;

		Texture2D image = new Texture2D(width, height, TextureFormat.RGBA32, false);
		image.ReadPixels(new Rect(0, 0, width, height), 0, 0, false);
		image.Apply();
		RenderTexture.active = null;

		string name = Application.persistentDataPath + "/Picture" + ColoringController.instance.pictureIndex + ".png";
		byte[] bytes = image.EncodeToPNG();
		System.IO.File.WriteAllBytes(name, bytes);
		Destroy(image);
		Debug.Log("Saved image " + imageName);
	}
}
