/*
 * Returns the curve whose array index equals the AnimationCurves enum value.
 */
using UnityEngine;

public class AnimationCurvesPrefab : MonoBehaviour
{
    public AnimationCurve[] animationCurves;

    public AnimationCurve GetCurveByType(AnimationCurves _type)
    {
        return animationCurves[(int)_type];
    }
}
