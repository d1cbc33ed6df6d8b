using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the game's sound clips through the AudioSource on the same object.
/// </summary>
public class SoundManager : MonoBehaviour {
    public AudioSource source;
    public List<AudioClip> soundClips = new List<AudioClip>();

    void Awake() {
        source = GetComponent<AudioSource>();
    }
}
