/*
 * Exposes a polygon collider reference; Start and Update are empty.
 */
using UnityEngine;

public class PictureDrawArea : MonoBehaviour {

	public PolygonCollider2D drawAreaCollider;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
