using UnityEngine;

/// <summary>
/// The add screen's sound flags, kept in step by speaker_and_music_Controller_Script_faon.
/// </summary>
public class speaker_and_music_Controller_Script_faonadd : MonoBehaviour
{
    public static bool speakerHit = false;
    public static bool music_hit;
}
