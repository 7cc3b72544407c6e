/*
 * Moves a physics runner: each fixed step pushes the body right and, while the button is held,
 * jumps when grounded or dives in the air. Update draws a smoothed copy of the body, shows the
 * score and frames the camera. After a hard crash it waits for a tap to reload scene 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerController : MonoBehaviour
{
	
	public Transform bodyTransform;
	public Vector3 previousPosition;
	
	public Rigidbody2D body;
	public Rigidbody2D hook;
	public SpringJoint2D hookJoint;
	
	public Camera cam;
	
	public LineRenderer line;
	public LayerMask maskGround;
	
	
	bool hookThrown = false;
	
	public float runForce;
	public Vector2 jumpForce;
	public Vector2 diveForce;
	
	public float hookForce = 1;
	public float pullSpeed = 2;
	
	public float camOffset = 10;

	bool gameOver = false;
	Vector2 lastVel;

    void OnCollisionEnter2D(Collision2D collision)
    {
		// A crash needs a previous-step speed of at least 20 and motion nearly against the contact
		// normal (dot below -0.8, about 37 degrees from head-on), so glancing hits never end the
		// game.
		if(lastVel.magnitude >= 20)
		if(Vector2.Dot(lastVel.normalized, collision.contacts[0].normal) < -0.8f)
		{
			gameOver = true;
		}
	}
	
	void Start()
	{
		// Unparenting lets the visible body be placed in world space without following this
		// transform.
		bodyTransform.SetParent(null);
	}

	void FixedUpdate()
	{
		lastVel = body.velocity;
		bodyTransform.position = transform.position;
		previousPosition = bodyTransform.position;

		body.AddForce(Vector2.right * runForce);
		
		if(Input.GetMouseButton(0))
		{
			// A circle of radius 0.9 just below the centre counts as grounded if it overlaps the
			// ground mask.
			if(Physics2D.OverlapCircle(transform.position + Vector3.down * 0.01f, 0.9f, maskGround))
			{
				body.AddForce(jumpForce);
			}
			else
			{
				body.AddForce(diveForce);
			}
		}
	}

	void Update()
	{
		// Fraction of the fixed step elapsed, e.g. 0.01 s into a 0.02 s step gives 0.5, so the
		// body is drawn halfway between positions.
		float progress = (Time.time - Time.fixedTime) / Time.fixedDeltaTime;
		bodyTransform.position = Vector3.Lerp(previousPosition, transform.position, progress);

		if (gameOver)
		{
			if(Input.GetMouseButtonDown(0))
				SceneManager.LoadScene(0);
			// Returning here freezes the score text and camera once the game is over.
			return;
		}
		MountainGenerator.instance.textScore.text = MountainGenerator.instance.score.ToString("0");

		Vector3 pos = bodyTransform.position;
		pos.z = -10;
		pos.y += camOffset;
		pos.y /= 1.6f;
		// The view widens with height, e.g. y 30 and offset 10 give size 20 / 1.6 = 12.5, never
		// below 5 / 1.6.
		cam.orthographicSize = Mathf.Max(5, bodyTransform.position.y - camOffset)/1.6f;
		pos.x += cam.orthographicSize * cam.aspect * 0.8f;
		cam.transform.position = pos;
	}
}
