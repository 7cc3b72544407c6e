/*
 * Sizes the object from its texture at 400 pixels per unit in Start; an 800×400 texture gives
 * scale 2×1 with z 0.
 */
using UnityEngine;

public class HatScaleFix : MonoBehaviour {

    public MeshRenderer mRend;

	void Start () {
        transform.localScale = new Vector3(mRend.material.mainTexture.width / 400f, mRend.material.mainTexture.height / 400f, 0);
	}
	
	void Update () {
		
	}
}
