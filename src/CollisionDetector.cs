using UnityEngine;

//this script is attached to collision detecting child gameobjects in each toy
//that determine if objects are near the toy
public class CollisionDetector : MonoBehaviour {
	
	public ToyBase toy;
	public BedBehaviour bed;
	public BasketballCannon basketballCannon;

	void OnTriggerStay(Collider other){
		if(basketballCannon != null){
			basketballCannon.OnTriggerEnter (other);
		}
	}

	void OnTriggerEnter(Collider other){
		if(basketballCannon != null){
			basketballCannon.OnTriggerEnter(other);
		}
	}

	void OnCollisionEnter(Collision collision){
		if(toy != null){
			toy.OnCollisionEnter (collision);
		}else if(bed != null){
			bed.OnCollisionEnter (collision);
		}
	}

}
