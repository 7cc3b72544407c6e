/*
 * Destroys its own GameObject once playback stops, but only after it has played or the caller set
 * canDestroy.
 */
using UnityEngine;

public class SoundSource : MonoBehaviour
{
    public AudioSource source;
    public bool canDestroy;

    private void Update()
    {
        if (!source.isPlaying)
        {
            if (canDestroy)
            {
                Destroy(gameObject);
            }
        }
        else
        {
            canDestroy = true;
        }
    }
}
