using UnityEngine;

/// <summary>
/// Plays the background music of the "music" object while the music toggle is off.
/// </summary>
public class MusicController_fractions_on_numberline : MonoBehaviour
{
    // Called when the scene loads, and by the music button after it has changed the flags.
    public void Awake()
    {
        if (speaker_and_music_Controller_Script_faon.music_hit == false)
        {
            GetComponent<AudioSource>().Play();
        }
        else
        {
            GetComponent<AudioSource>().Stop();
        }
    }
}
