/*
 * Gives each named sound its own AudioSource at Awake, then plays sounds by name through the
 * static Instance.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public Sound[] sounds;
    public static AudioManager Instance
    { get; set; }
    bool pressed = false;

    void Awake()
    {
        Instance = this;

        foreach(Sound s in sounds)
        {
            s.source = gameObject.AddComponent<AudioSource>();
            s.source.clip = s.clip;

            s.source.volume = s.volume;
            s.source.pitch = s.pitch;
        }
    }

    public void Play(string name)
    {
        // Matches the exact name; a name with no entry yields null.
        Sound s = System.Array.Find(sounds, sound => sound.name == name);
        s.source.Play();
    }
}
