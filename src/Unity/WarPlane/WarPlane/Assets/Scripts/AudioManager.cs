/*
 * Plays named sound effects. Awake gives each Sound entry its own AudioSource on this object and
 * copies its volume and pitch. PlaySound picks a random clip from the entry's array before each
 * play, so repeated plays of one name can vary.
 */
using System;
using UnityEngine;

[Serializable]
public class Sound
{
    public string name;
    /// <summary>
    /// Alternative clips for one sound. The array needs at least one entry, because both Awake and
    /// PlaySound index a random element of it.
    /// </summary>
    public AudioClip[] clip;

    [HideInInspector]public AudioSource source;

    [Range(0f , 1f)] public float volume = 0.3f;
    [Range(0.3f , 1f)] public float pitch = 1f;
}

public class AudioManager : MonoBehaviour
{
    public Sound[] sounds;

    void Awake()
    {
        foreach (Sound sound in sounds)
        {
            sound.source = gameObject.AddComponent<AudioSource>();
            sound.source.clip = sound.clip[UnityEngine.Random.Range(0, sound.clip.Length)];
            sound.source.volume = sound.volume;
            sound.source.pitch = sound.pitch;
            sound.source.reverbZoneMix = 0;
        }
    }

    public void PlaySound(string name){
        foreach(Sound sound in sounds){
            if(sound.name == name){
                // Every entry whose name matches is played, and an unknown name plays nothing.
                sound.source.clip = sound.clip[UnityEngine.Random.Range(0, sound.clip.Length)];
                sound.source.Play();
            }
        }
    }
}
