/*
 * Base class for animation lists; subclasses override Init to build the controller.
 */
using UnityEngine;
using Spine.Unity;

public class AnimationListBase : MonoBehaviour
{
    [HideInInspector]    
    public SpineAnimationsController actions;

    public virtual SpineAnimationsController Init()
    {
        return null;
    }
}
