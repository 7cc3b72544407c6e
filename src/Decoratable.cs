/*
 * On start, sets its y from World.GetYFromZ for its current z, then adds itself to World's
 * decoratables list.
 */
using UnityEngine;

public class Decoratable : MonoBehaviour
{
	public SpawnType spawnType;
	public ToyType toyType;
	public int bedType;
	public Touchable touchable;

	void Start()
	{
		Vector3 pos = transform.position;
		pos.y = World.instance.GetYFromZ(pos.z);
		transform.position = pos;
		World.instance.decoratables.Add(this);
	}
}
