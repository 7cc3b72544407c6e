using UnityEngine;

public class CoolDownTimer : MonoBehaviour {
	
	public float time = 2.5f;
	float timer;
	float assignedTime;

	[HideInInspector]
	public ToyType toyType;

	//because there are two different spawntypes associated with collection limit - pickable and decoration
	[HideInInspector]
	public SpawnType spawnType;

	TimerState state;

	public GameObject timerObject;

	void Awake(){
		state = TimerState.None;
	}

	//an instance of the spawn type as an object that we will store as a reference for our timer script
	public void StartTimer(GameObject _obj, float _customTimeValue = float.NaN){

		if (!float.IsNaN(_customTimeValue)) {
			assignedTime = _customTimeValue;
		} else {
			assignedTime = time;
		}

		timerObject = _obj;

		state = TimerState.Counting;

	}

	//on completion of counting
	void Complete(){

		state = TimerState.Completed;
		Reset ();

	}

	public void Reset(){
		timerObject = null;
		state = TimerState.None;
		timer = 0f;
	}

	public bool IsCoolDownCompleteForObject (GameObject _obj){

		bool completionCheck = true;

		//see if the timerObject is null - which means we just started and can spawn no matter what spawn type the object ref is
		if (timerObject == null) {
			return completionCheck;
		} else {

			//convert our object to spawntype to and check against the timer object
			//if the toys match, then they are bouncing balls and similar toys and hence the cooldown timer sohuld bot allow to spawn
			//if object type of the stored object is same as the object we are trying to spawn, cancel the spawn

			//for all toys comparison
			ToyBase _baseObject = timerObject.GetComponent<ToyBase> ();//if the timer is already running and we have a Toybase type object, store it

			if (_baseObject != null) {
				ToyBase _baseObject2 = _obj.GetComponent<ToyBase> ();
				if (_baseObject2 != null) {
					if (_baseObject.toy_type == _baseObject2.toy_type) {
						completionCheck = false;
					}
				}
			}

			//for bed object check
			if (timerObject.GetComponent<BedBehaviour> () != null) {
				if (_obj.GetComponent<BedBehaviour> () != null)//if bed is already there and we are trying to spawn a bed, cancel
				{
					completionCheck = false;
				}
			}
			//check for ball pit
			if (timerObject.GetComponent<ToyBallPit> () != null) {
				if (_obj.GetComponent<ToyBallPit> () != null)//if ball pit is already there and we are trying to spawn a ball pit, cancel
				{
					completionCheck = false;
				}
			}
			//check for toy box
			if (timerObject.GetComponent<ToyBox> () != null) {
				if (_obj.GetComponent<ToyBox> () != null)//if toy box is already there and we are trying to spawn a toy box, cancel
				{
					completionCheck = false;
				}
			}
		}
		//if nothing matched, we can let the toy spawn
		return completionCheck;
	}

	// Update is called once per frame
	void Update () {

		if (state != TimerState.Counting) {
			return;
		}

		timer += Time.deltaTime;

		if (timer >= assignedTime) {
			Complete ();
		}

}


}
