/*
 * Registers this transform with JumperControllerV2 while enabled, so RepositionUpdate shifts it
 * down with the world, and unregisters it when disabled.
 */
using System.Collections.Generic;
using UnityEngine;

public class JumperEffectV2 : MonoBehaviour
{
    void OnEnable()
    {
        JumperControllerV2.instance.transformsToReposition.Add(transform);
    }
    void OnDisable()
    {
        JumperControllerV2.instance.transformsToReposition.Remove(transform);
    }

      
}
