/*
 * Copies the target's movement onto this object, scaled by weight, and also runs in the editor.
 * For example, if the target moves +2 on x with weight -0.5, this object moves -1, so negative
 * weights mirror the motion. Start takes the reference position, and OnValidate resets it whenever
 * inspector values change.
 */
using System;
using UnityEngine;

[ExecuteInEditMode]
public class MirrorTargetMovement : MonoBehaviour
{
    #region Properties
    [Range(-1f,1f)]
    public float weight;
    public Transform target;

    Vector3 m_lastTargetPosition;
    #endregion

    #region Private Methods
    private void OnValidate()
    {
        if(target)
            m_lastTargetPosition = target.position;
    }

    private void Start()
    {
        OnValidate();
    }

    private void LateUpdate()
    {
        if (target)
        {
            var velocity = (target.position - m_lastTargetPosition);
            if (velocity.magnitude > 0)
            {
                transform.position += velocity * weight;
                m_lastTargetPosition = target.position;
                Debug.Log(target.position);
                Debug.Log(velocity);
            }
        }
    }
    #endregion
}
