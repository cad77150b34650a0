using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;
using UnityEngine.Audio;
using System;

/// <summary>
/// One named sound. source stays empty until SoundManager.Awake fills it.
/// </summary>
[Serializable]
public class Sound
{
    public string name;
    public AudioClip clip;
    public bool loop;
    public AudioMixerGroup mixerGroup;

    [Range(0f, 1f)]
    public float volume = 0.75f;
    [Range(0f, 1f)]
    public float volumeVariance = 0.1f;

    [Range(0.1f, 3f)]
    public float pitch = 1f;
    [Range(0f, 1f)]
    public float pitchVariance = 0.1f;

    [HideInInspector]
    public AudioSource source;
}

public class SoundManager : MonoBehaviour
{
    public static SoundManager instance;
    public AudioMixerGroup mixerGroup;
    public Sound[] sounds;
    public static bool playMusic = true;

    void Awake()
    {
        // Destroy is deferred to the end of the frame, so the loop below still runs on a duplicate
        // manager.
        if (instance != null)
        {
            Destroy(gameObject);
        }

        else
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }

        foreach (Sound s in sounds)
        {
            // One AudioSource per entry, all routed to this manager's mixerGroup.
            s.source = gameObject.AddComponent<AudioSource>();
            s.source.playOnAwake = false;

            s.source.clip = s.clip;
            s.source.loop = s.loop;
            s.source.outputAudioMixerGroup = mixerGroup;
        }
    }

    //Function to play sound
    public void Play(string sound)
    {
        // Names must match exactly. With duplicate names, the first entry wins.
        Sound s = Array.Find(sounds, item => item.name == sound); //searches for clip with specified name
        if (s == null)
        {
            Debug.LogWarning("Sound: " + sound + " not found!");
            return; //deals with when sound isn't found - stops the source being used on a null object
        }
        // Applies a random factor of ±variance / 2, e.g. volume 0.75 with variance 0.1 gives
        // 0.7125 to 0.7875.
        s.source.volume = s.volume * (1 + UnityEngine.Random.Range(-s.volumeVariance / 2f, s.volumeVariance / 2f));
        s.source.pitch = s.pitch * (1 + UnityEngine.Random.Range(-s.pitchVariance / 2f, s.pitchVariance / 2f));
        //adds variance to pitch & volume so that it is more interesting
        s.source.Play();
        //just plays clip
    }

    // This function checks if the music should be playing and sets its volume depending on playMusic
    private void Update()
    {
        if (playMusic)
        {
            // Treats sounds[0] as the music. This overrides its volume every frame, so the
            // randomised volume from Play never applies to it.
            sounds[0].source.volume = 0.12f;
        }
        else 
        {
            sounds[0].source.volume = 0f;
        }
    }
}
