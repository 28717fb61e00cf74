/*
 * An inspector-editable entry that pairs a lookup name with a clip, a volume from 0 to 1 and a
 * pitch from 0 to 5.
 */
using UnityEngine;

[System.Serializable]
public class Sound
{
    public string name;
    public AudioClip clip;
    
    [Range(0f, 1f)]
    public float volume;
    [Range(0f, 5f)]
    public float pitch;

    [HideInInspector]
    public AudioSource source;
}
