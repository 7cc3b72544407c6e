/*
 * Serializable record that pairs an AudioSource with an identifier string and a GameObject.
 */
using UnityEngine;
using UnityEngine.Audio;

[System.Serializable]
public class CustomAudioSource {

	public AudioSource src;
	public string identifier;

	public GameObject gameObject;

}
