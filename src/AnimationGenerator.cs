/*
 * Empty MonoBehaviour with no fields or methods that uses Spine.
 */
using UnityEngine;
using Spine.Unity;

public class AnimationGenerator : MonoBehaviour
{
}
