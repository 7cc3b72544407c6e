/*
 * Swings the net by easing this transform's z angle toward a hidden target transform, fakeTransf,
 * whose angle Update re-rolls every smoothTime seconds. Start sets the first target to +rotation,
 * and Direction can aim the target elsewhere until the next re-roll.
 */
using UnityEngine;

public class BasketNetAnimControl : MonoBehaviour
{
    public float            rotation = 5f;
    private float           smoothAngleVelocity;
    public float            smoothTime = 0.2f;

    private float           timer;
    private float           finalRotation = 5;
    public Transform        fakeTransf;
    public Vector2          dir;

        // Use this for initialization
        void Start ()
        {
            fakeTransf.localEulerAngles = new Vector3 (0, 0, rotation);
        }

        public void Direction (Vector2 _dir)
        {
            this.fakeTransf.up = -_dir * 3;
        }

        void Update ()
        {
            this.transform.localEulerAngles = new Vector3 (0, 0, Mathf.SmoothDampAngle (this.transform.localEulerAngles.z, this.fakeTransf.localEulerAngles.z, ref smoothAngleVelocity, smoothTime));

            timer += Time.deltaTime;
            if (timer >= smoothTime)
            {
                // The integer Random.Range excludes its upper bound, so the offset is -2 to 2;
                // with rotation 5 the new target lies between -3 and -7 degrees.
                finalRotation = -(rotation + Random.Range(-2, 3));
                fakeTransf.localEulerAngles = new Vector3 (0, 0, finalRotation);
                timer = 0;
            }
        }


}
