/*
 * Holds three inspector-wired events for correct, wrong and closed answers; nothing in this class
 * invokes them.
 */
using UnityEngine;
using UnityEngine.Events;

public class ParentalGateButtonLock : MonoBehaviour
{
    [Header("Event is invoked when user answers correct")]
    public UnityEvent onCorrectAnswer;

    [Header("Event is invoked when user answers wrong")]
    public UnityEvent onWrongAnswer;

    [Header("Event is invoked when user press close button")]
    public UnityEvent onClose;
}
