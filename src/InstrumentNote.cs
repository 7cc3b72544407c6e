/*
 * A key of the xylophone or the drums. SetTouch presses it with a touch and plays its clip through
 * SoundController, pitched noteIndex semitones above the clip; the key stays pressed until
 * ClearTouch or until its touch ends.
 */
using UnityEngine;

public class InstrumentNote : MonoBehaviour
{
    public Collider2D myCollider;
    public AudioClip clip;
    public int noteIndex = 0;
    public DorvaraTouch touch;

    public void SetTouch(DorvaraTouch _touch)
    {
        touch = _touch;
        SoundController.instance.PlaySoundCustomPitch(clip, Mathf.Pow(2f, noteIndex / 12f), 0f, transform.position.x);
    }

    public void ClearTouch()
    {
        touch = null;
    }

    private void Update()
    {
        if (touch != null && touch.touch.phase == TouchPhase.Ended)
        {
            ClearTouch();
        }
    }
}
