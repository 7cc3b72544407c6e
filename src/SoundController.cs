/*
 * Plays game sounds through the static instance. Clips are looked up in the sounds array by the
 * integer value of a Sounds enum member, so the array order must match the enum. One-shots go
 * through the shared source with a random pitch. Spatial, delayed or custom-pitch sounds get their
 * own object from prefabSound, and its SoundSource destroys that object when playback ends.
 * Looping sounds stay in loopingSounds until StopLoopSound destroys them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;
using Random = UnityEngine.Random;

public class SoundController : MonoBehaviour
{
    public static SoundController instance;
    public AudioSource source;
    public GameObject prefabSound;
    public Sound[] sounds;
    public List<CustomAudioSource> loopingSounds;

    private void Awake()
    {
        // The last instance to wake becomes the global one. The list is recreated here, so any
        // entries assigned in the Inspector are discarded.
        instance = this;

        loopingSounds = new List<CustomAudioSource>();
    }

    public void StopLoopSound(Sounds sound)
    {
        string clipName = sound.ToString();
        CustomAudioSource remove = null;
        // Only the first loop with a matching enum name is stopped. The break is required because
        // removing from the list inside foreach would make the next iteration throw.
        foreach (var customAudioSource in loopingSounds)
        {
            if (customAudioSource.identifier == clipName)
            {
                loopingSounds.Remove(customAudioSource);
                remove = customAudioSource;
                break;
            }
        }

        if (remove != null)
        {
            GameObject.Destroy(remove.src.gameObject);
            GameObject.Destroy(remove.gameObject);
        }
    }

    public AudioSource PlayLoopSound(Sounds sound, bool isSpatial = false, float positionX = 0, float _volume = 1)
    {
        // Picks a random clip from the sound's set. Random.Range with ints excludes the upper
        // bound, so every index is valid for a non-empty array.
        AudioClip clip = sounds[(int) sound].clips[Random.Range(0, sounds[(int) sound].clips.Length)];
        AudioSource _source = Instantiate(prefabSound, new Vector3(positionX, 2.2f, -6f), Quaternion.identity)
            .GetComponent<AudioSource>();
        // Disabling SoundSource keeps the looping object alive until StopLoopSound removes it.
        _source.gameObject.GetComponent<SoundSource>().enabled = false;
        _source.pitch = Random.Range(.95f, 1.05f);
        _source.clip = clip;

        _source.Play();
        _source.loop = true;
        _source.volume = _volume;
        CustomAudioSource loopedSound = new CustomAudioSource();
        loopedSound.src = _source;
        loopedSound.identifier = sound.ToString();
        loopingSounds.Add(loopedSound);
        return _source;
    }

    public AudioSource PlaySound(AudioClip clip, bool isSpatial = false, float positionX = 0)
    {
        source.pitch = Random.Range(.95f, 1.05f);
        source.PlayOneShot(clip);
        return source;
    }
    
    public AudioSource PlaySound(AudioClip[] clip, bool isSpatial = false, float positionX = 0)
    {
        source.pitch = Random.Range(.95f, 1.05f);
        source.PlayOneShot(clip[Random.Range(0, clip.Length)]);
        return source;
    }

    public void PlaySoundCustomPitch(AudioClip clip, float _customPitch, float delay = 0, float positionX = 0)
    {
        AudioSource _source = Instantiate(prefabSound, new Vector3(positionX, 2.2f, -6f), Quaternion.identity)
            .GetComponent<AudioSource>();
        _source.pitch = _customPitch;
        _source.clip = clip;
        // A delayed source is not marked canDestroy here. SoundSource sets it once playback has
        // started, so the object is not destroyed during the wait.
        if (delay > 0)
        {
            _source.PlayDelayed(delay);
        }
        else
        {
            _source.Play();
            _source.GetComponent<SoundSource>().canDestroy = true;
        }
    }

    public void PlaySoundCustomPitch(Sounds sound, float _customPitch)
    {
        // Always plays the first clip. The shared source keeps this pitch until the next call that
        // sets pitch.
        source.pitch = _customPitch;
        source.PlayOneShot(sounds[(int) sound].clips[0]);
    }

    public AudioSource PlaySound(Sounds sound, float volume = 1f, bool isSpatial = false, float positionX = 0, float delay = 0)
    {
        // Spatial sounds are placed at positionX with a fixed y of 2.2 and z of -6. Volume is
        // applied only on the shared-source path below.
        if (isSpatial)
        {
            AudioSource _source = Instantiate(prefabSound, new Vector3(positionX, 2.2f, -6f), Quaternion.identity)
                .GetComponent<AudioSource>();
            _source.pitch = Random.Range(.95f, 1.05f);
            _source.clip = sounds[(int) sound].clips[Random.Range(0, sounds[(int) sound].clips.Length)];
            if (delay > 0)
            {
                _source.PlayDelayed(delay);
            }
            else
            {
                _source.Play();
                _source.GetComponent<SoundSource>().canDestroy = true;
            }

            return _source;
        }

        source.pitch = Random.Range(.95f, 1.05f);
        source.PlayOneShot(sounds[(int) sound].clips[Random.Range(0, sounds[(int) sound].clips.Length)], volume);
        return source;
    }
}

[Serializable]
public class Sound
{
    public string name;
    public AudioClip[] clips;
}
