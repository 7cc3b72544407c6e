/*
 * Spinning coin that registers its transform with JumperControllerV2 while enabled, so that
 * controller's origin shifts move it along with the level.
 */
using UnityEngine;

public class JumperCoinV2 : MonoBehaviour
{


    bool taken;
    private void OnEnable()
    {
        JumperControllerV2.instance.transformsToReposition.Add(transform);
    }
    private void OnDisable()
    {
        JumperControllerV2.instance.transformsToReposition.Remove(transform);
    }
    void Update()
    {
        transform.localScale = new Vector3(Mathf.Sin(Time.time * 4), 1, 1);
    }
}
