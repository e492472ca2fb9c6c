using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Background melody: one instance that lives on across scene loads.
/// </summary>
public class C_MelodyController : MonoBehaviour
{
    public static C_MelodyController Instance;
    public List<AudioClip> _melodies = new List<AudioClip>();

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Picks a melody other than the one playing, when the list has another.
    /// </summary>
    public void f_PlayNewRandomMelody()
    {
        AudioSource source = GetComponent<AudioSource>();
        List<AudioClip> others = _melodies.FindAll(m => m != source.clip);
        if (others.Count == 0)
        {
            return;
        }
        source.clip = others[Random.Range(0, others.Count)];
        source.Play();
    }
}
