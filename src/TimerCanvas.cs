/*
 * Holds references to a UI text and a masked progress transform, with no behaviour of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimerCanvas : MonoBehaviour
{
    public Text timeLeft;
    public Transform maskedProgress;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
