/*
 * Empty base type for toy animation-event receivers.
 */
using UnityEngine;

public class ToyAnimationEventBase : MonoBehaviour
{
    
}
