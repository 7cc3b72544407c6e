/*
 * Gives each paintable part its own white RenderTexture, sized like its texture and bound to the
 * material's _ColorTex next to the main texture, and scales the renderer to 100 pixels per unit.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ColoringPart : MonoBehaviour
{
	public Texture2D texture;
	public MeshRenderer rend;
	public RenderTexture rt;

	void Start()
	{
		Vector3 pos = transform.position;
		pos.z = transform.GetSiblingIndex() * -0.1f;
		transform.position = pos;
		rt = new RenderTexture(texture.width, texture.height, 0);
		rend.material.SetTexture("_ColorTex", rt);
		rend.material.mainTexture = texture;
		RenderTexture.active = rt;
		GL.Clear(true, true, Color.white);
		RenderTexture.active = null;
	}

	void Update()
	{
		if(texture == null)
			return;
		rend.transform.localScale = new Vector3(texture.width/100f, texture.height/100f, 1);
	}
}
