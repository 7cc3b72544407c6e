/*
 * Registers with JumperController for repositioning while enabled, and grows from zero scale to
 * full size, eased by SmoothDamp over about smoothTime seconds.
 */
using UnityEngine;

public class JumperFlyingBall : MonoBehaviour
{
    float scaleVel;
    float scale;
    public float smoothTime = 0.1f;
    void OnEnable()
    {
        JumperController.instance.transformsToReposition.Add(transform);
    }
    void OnDisable()
    {
        JumperController.instance.transformsToReposition.Remove(transform);
    }
    void Awake()
    {
        transform.localScale = new Vector3(0f, 0f, 0f);
    }

    void Update()
    {
        scale = Mathf.SmoothDamp(scale, 1f, ref scaleVel, smoothTime);
        transform.localScale = new Vector3(scale, scale, scale);
    }


}
