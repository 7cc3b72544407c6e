/*
 * Adds this transform to JumperController.instance.transformsToReposition while enabled and
 * removes it when disabled.
 */
using System.Collections.Generic;
using UnityEngine;

public class JumperEffect : MonoBehaviour
{
    void OnEnable()
    {
        JumperController.instance.transformsToReposition.Add(transform);
    }
    void OnDisable()
    {
        JumperController.instance.transformsToReposition.Remove(transform);
    }

      
}
