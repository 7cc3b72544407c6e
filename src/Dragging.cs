using UnityEngine;
using CalneNor;

public class Dragging : MonoBehaviour
{
	// The spring joint attached to the balloon
	SpringJoint joint;
	//touch to which this dragging behaviour is attached
	DorvaraTouch touch;
	//was of dragging
	bool isDragging;

	public float z = 0;

	//get spring joint attached to balloon
	void Awake(){
		joint = GetComponent<SpringJoint> ();
	}

	// Update is called once per frame
	void Update ()
	{
		if(isDragging)//if dragging, constantly update position of the drag target
		{
			Vector3 newPosition = new Vector3(touch.touch.position.x, touch.touch.position.y, 0);
			newPosition = Camera.main.ScreenToWorldPoint(newPosition);
			float temp = (newPosition.z - z) / Mathf.Sin(Mathf.Deg2Rad * (90f - Camera.main.transform.eulerAngles.x));
			newPosition += Camera.main.transform.forward.normalized * -1f * temp;
			transform.position = newPosition;
		}	
	}

	//attach the rigidbody of the touched object to the spring joint of this script,
	//which is attached to the balloon, via stored reference
	public void dragObject(Rigidbody rb, DorvaraTouch _touch){

		joint.connectedBody = rb;
		//set dragging flag
		isDragging = true;

		//store reference to touch for finding position of touch - this reference is passed as a function parameter
		touch = _touch;
	}

	//remove dragging flag so the balloon can be dropped the next time we click
	public void stopDragging(){

		joint.connectedBody = null;
		isDragging = false;
	}
}
