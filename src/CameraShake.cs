/*
 * Shakes the camera with random offsets around its local position at enable time while
 * shakeDuration counts down, then puts it back there.
 */
using UnityEngine;
using UnityEngine.UI;

public class CameraShake : MonoBehaviour
{
    public Transform camTransform;

    public float shakeDuration;
    public float shakeAmount = 0.7f;
    public float decreaseFactor = 1.0f;

    Vector3 originalPos;

    void Awake()
    {
        if( camTransform == null )
        {
            camTransform = GetComponent( typeof( Transform ) ) as Transform;
        }
    }

    void OnEnable()
    {
        originalPos = camTransform.localPosition;
    }

    void Update()
    {
        if( shakeDuration > 0 )
        {
            // Each frame the offset is random and reaches at most shakeAmount in any direction.
            camTransform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;

            // With decreaseFactor 1, shakeDuration is measured in seconds.
            shakeDuration -= Time.deltaTime * decreaseFactor;
        }
        else
        {
            shakeDuration = 0f;
            camTransform.localPosition = originalPos;
        }
    }
}
