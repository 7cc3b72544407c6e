/*
 * Drifts left at moveSpeed while bobbing vertically, and is destroyed on touching a
 * Projectile-tagged object.
 */
using UnityEngine;

public class SpaceEnemy : MonoBehaviour
{
    private float startY;
    public float moveSpeed;
    public float yFreq;
    public float yAmplitude;

    private float timer;
    void Awake()
    {
        startY = transform.position.y;
    }

    void Update()
    {
        timer += UnityEngine.Time.deltaTime;

        UnityEngine.Vector3 pos = transform.position;
        pos.x -= UnityEngine.Time.deltaTime * moveSpeed;
        // Y starts at startY minus half an amplitude and swings between startY minus 1.5
        // amplitudes and startY plus half an amplitude. An amplitude of 2 gives a range of startY
        // - 3 to startY + 1.
        pos.y = startY + Mathf.Sin(timer * yFreq) * yAmplitude - yAmplitude / 2;

        transform.position = pos;
    }

    void OnCollisionEnter2D(UnityEngine.Collision2D other)
    {
        if (other.gameObject.CompareTag("Projectile"))
        {
            UnityEngine.Object.Destroy(gameObject);
        }
    }
}
