using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

[System.Serializable]
public class Sound
{
    public string name;
    public AudioClip clip;
    public AudioMixerGroup mixerGroup;
    public bool loop;

    [HideInInspector]
    public AudioSource source;
}

/// <summary>
/// Plays and stops the game's named sounds; the first manager is kept across scenes and any later one
/// removes itself.
/// </summary>
public class AudioManager : MonoBehaviour
{
    public static AudioManager instance;

    [Header("Sounds")]
    [SerializeField] private List<Sound> sounds = new List<Sound>();

    private void Awake()
    {
        if (instance != null)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);

        // Each sound gets its own source, routed to the sound's mixer group.
        foreach (Sound sound in sounds)
        {
            sound.source = gameObject.AddComponent<AudioSource>();
            sound.source.clip = sound.clip;
            sound.source.outputAudioMixerGroup = sound.mixerGroup;
            sound.source.loop = sound.loop;
        }
    }

    public void Play(string name)
    {
        Sound sound = FindSound(name);
        if (sound != null)
        {
            sound.source.Play();
        }
    }

    public void Stop(string name)
    {
        Sound sound = FindSound(name);
        if (sound != null)
        {
            sound.source.Stop();
        }
    }

    /// <summary>
    /// A name with no sound logs a warning and gives null.
    /// </summary>
    private Sound FindSound(string name)
    {
        Sound sound = sounds.Find(s => s.name == name);
        if (sound == null)
        {
            Debug.LogWarning("Sound: " + name + " not found!");
        }
        return sound;
    }
}
