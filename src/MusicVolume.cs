/*
 * Fades this object's audio in from silence, or for menu music sets the volume from the saved
 * preference on each frame.
 */
using System;
using UnityEngine;

[Serializable]
public class MusicVolume : MonoBehaviour
{
    bool WarmUp;
    public bool menuMusic;

    public MusicVolume()
    {
        WarmUp = true;
    }


    public void Start() // Starting volume is 0
    {
        audio.volume = 0;
    }


    public void Update() //Music Warming
    {
        // Outside menus, adds 0.01 per frame until the volume reaches levelAttributes.VolMusic.
        if (!menuMusic)
            if (WarmUp && audio.volume < levelAttributes.VolMusic)
                audio.volume += 0.01f;
            else
            {
                audio.volume = levelAttributes.VolMusic;
                // Once WarmUp is cleared, this branch runs on every later frame and keeps the
                // volume at VolMusic.
                WarmUp = false;
            }
        else
        {
            audio.volume = PlayerPrefs.GetInt("VolMusic");
            print(audio.volume);
        }
    }

}
