/*
 * Each frame rescales this object so its height equals the game camera's view height and its width
 * is at least the camera's view width.
 */
using UnityEngine;

public class ColoringBackground : MonoBehaviour
{
	public Texture2D tex;
	public Camera gameCam;

	void Update ()
	{
		float gamecam_width = gameCam.orthographicSize * 2 * gameCam.aspect;
		transform.localScale = new Vector3(gamecam_width*((float)tex.width/tex.height)/100, gameCam.orthographicSize*2, 1);
		if(gamecam_width > transform.localScale.x)
		{
			float scaleUp = gamecam_width - transform.localScale.x;
			transform.localScale = new Vector3(transform.localScale.x + scaleUp, transform.localScale.y, 1);
		}
	}
}
