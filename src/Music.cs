/*
 * Music player that survives scene loads and plays random tracks from the music list. It avoids
 * repeats until as many tracks have been used as the list holds. N skips, M toggles mute, and a
 * new track starts whenever nothing is playing.
 */
using UnityEngine;
using System.Collections.Generic;

public class Music : MonoBehaviour {

    public List<AudioClip> music = new List<AudioClip>();
    List<AudioClip> usedTracks = new List<AudioClip>();
    private AudioClip curMusic;
    private AudioSource audioSource;

    void Awake()
    {
        DontDestroyOnLoad(this.gameObject);
        audioSource = GetComponent<AudioSource>();
        curMusic = audioSource.clip;
    }

    void Update()
    {
        if(Input.GetKeyDown(KeyCode.N) || !audioSource.isPlaying)
        {
            audioSource.Stop();
            audioSource.PlayOneShot(GetNewMusic());
        }
        else if (Input.GetKeyDown(KeyCode.M))
        {
            audioSource.mute = !audioSource.mute;
        }
    }

    /// <summary>
    /// The finishing track is marked used first. Once the used count reaches the list size, the
    /// history clears and any track may be picked, including the one just played.
    /// </summary>
    AudioClip GetNewMusic()
    {
        
        usedTracks.Add(curMusic);
        if(music.Count == usedTracks.Count)
        {
            usedTracks.Clear();
            curMusic = music[Random.Range(0, music.Count)];
            return curMusic;
        }
        List<AudioClip> availableTracks = new List<AudioClip>();
        availableTracks.AddRange(music);
        for(int i = 0; i < usedTracks.Count; i++)
        {
            availableTracks.Remove(usedTracks[i]);
        }
        curMusic = availableTracks[Random.Range(0, availableTracks.Count)];
        return curMusic;
    }
}
