/*
 * Plays sound clips as one-shots on this object's AudioSource, with at most 21 counted clips at
 * once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class AudioPlayer : MonoBehaviour
{

    public static AudioPlayer instance;

    public AudioSource audioSource;

    public AudioClip[] Clipy;
    /// <summary>
    /// Rises when a clip starts and falls after the clip's length. A call made when it is over 20
    /// does nothing.
    /// </summary>
    int playing;



    // Start is called before the first frame update
    void Start()
    {
        // Other scripts can use the shared instance only after this Start runs.
        instance = this;
        audioSource = (AudioSource)GetComponent(typeof(AudioSource));
    }

    public void PlayCurrentClip(int clipNumber)
    {
        if (playing > 20)
            return;
        StartCoroutine(Playclip(Clipy[clipNumber]));
    }

    public void PlayAudio(AudioClip clip)
    {
        if (playing > 20)
            return;
        StartCoroutine(Playclip(clip));
    }

    IEnumerator Playclip(AudioClip clip)
    {
        playing++;
        audioSource.PlayOneShot(clip);
        yield return new WaitForSeconds(clip.length);
        playing--;
    }
}
