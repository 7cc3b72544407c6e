/*
 * Keeps a shadow under its target, which is the parent by default. Start moves the shadow under
 * World.gameParent and keeps its world position. Update then places it at the target's x, at
 * World.GetYFromZ plus offset, and 0.01 further in z. The sprite is hidden while the target is
 * inactive or gone.
 */
using UnityEngine;

public class Shadow : MonoBehaviour
{
	public float offset;
	public Transform target;
	public SpriteRenderer sprite;
	bool spriteExists = false;

	void Awake()
	{
		if (target == null)
		{
			target = transform.parent;
		}
		sprite = GetComponent<SpriteRenderer>();
		spriteExists = sprite != null;
	}

	void Start()
	{
		transform.SetParent(World.instance.gameParent, true);
	}

	void Update()
	{
		if (target == null)
		{
			if (spriteExists)
				sprite.enabled = false;
			return;
		}

		if (spriteExists && target.gameObject.activeInHierarchy != sprite.enabled)
		{
			sprite.enabled = target.gameObject.activeInHierarchy;
		}

		Vector3 pos = target.position;
		pos.y = World.instance.GetYFromZ(pos.z) + offset;
		pos.z += 0.01f;
		transform.position = pos;
	}
}
