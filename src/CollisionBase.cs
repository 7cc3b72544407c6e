/*
 * Records one 2D collider as activeCollider, using whichever Unity physics callback matches
 * detectionType: trigger entry, trigger exit, or ongoing collision contact. With checkOnlySelected
 * set, only colliders listed in colliders are accepted, and any other collider leaves
 * activeCollider unchanged; otherwise every reported collider replaces the stored one.
 */
using UnityEngine;

public class CollisionBase : MonoBehaviour {

	//properties

	public bool checkOnlySelected;
	public Collider2D[] colliders;
	public DetectionType detectionType;

	public Collider2D activeCollider{
		get;
		protected set;
	}

	//functions

	void TrySetActiveCollider(Collider2D _collider){
		if(checkOnlySelected){
			foreach(Collider2D c in colliders){
				if(c == _collider){
					SetCollider (_collider);
					return;
				}
			}
		}else{
			activeCollider = _collider;
		}
	}

	public void SetCollider(Collider2D _coll){
		activeCollider = _coll;
	}

	void OnTriggerEnter2D(Collider2D collision){
		if (detectionType == DetectionType.Entry) {
			TrySetActiveCollider (collision);
		}
	}
		
	void OnTriggerExit2D(Collider2D collision){
		if (detectionType == DetectionType.Exit) {
			TrySetActiveCollider (collision);
		}
	}

	void OnCollisionStay2D(Collision2D collision){
		if (detectionType == DetectionType.Stay) {
			TrySetActiveCollider (collision.collider);
		}
	}

	void Update(){
	}
}
