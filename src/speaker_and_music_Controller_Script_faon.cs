/*
 * Switches the speaker and music buttons between two sprites each, using static flags that are
 * kept equal to the same-named flags on speaker_and_music_Controller_Script_faonadd so both
 * classes share one state. Awake shows the "wrong" sprites for flags already set. Each click flips
 * its flag pair and sprite. Music clicks also call Awake on the
 * MusicController_fractions_on_numberline found on the object named "music".
 */
using UnityEngine; using System.Collections; using System.Collections.Generic; using UnityEngine.UI; public class speaker_and_music_Controller_Script_faon : MonoBehaviour {
	public GameObject speakerButton;
	public Sprite wrong_speaker;
	public Sprite right_speaker;
	/// <summary>
	/// Static, so the value is shared by every instance and outlives any single one.
	/// </summary>
	public static bool speakerHit = false;
	public static bool music_hit;

	public Sprite wrong_music;
	public Sprite right_music;
	public GameObject musicButton;

	MusicController_fractions_on_numberline musicplay;


	// Use this for initialization
	void Awake () {

		if(speakerHit==true){
			speakerButton.gameObject.GetComponent<Image>().sprite=wrong_speaker;
		}
		if(music_hit==true){
			musicButton.gameObject.GetComponent<Image>().sprite=wrong_music;
		}

	}

	public void onSpeakerClicked(GameObject button)
	{
		speakerButton = button;
		// If either class's flag is set, the else branch runs and clears both.
		if(speaker_and_music_Controller_Script_faonadd.speakerHit==false && speakerHit==false)
		{

			button.gameObject.GetComponent<Image>().sprite=wrong_speaker;
			speaker_and_music_Controller_Script_faonadd.speakerHit = true;
			speakerHit=true;
		}
		else
		{
			button.gameObject.GetComponent<Image>().sprite= right_speaker;
			speaker_and_music_Controller_Script_faonadd.speakerHit = false;
			speakerHit=false;
		}
	}

	public void onMusicClicked(GameObject button)
	{
		musicButton = button;

		Debug.Log("1=="+speaker_and_music_Controller_Script_faonadd.music_hit+"2=="+music_hit);
		if(speaker_and_music_Controller_Script_faonadd.music_hit==false && music_hit==false)
		{
			
			button.gameObject.GetComponent<Image>().sprite= wrong_music;
			music_hit =true;
			speaker_and_music_Controller_Script_faonadd.music_hit =true;
			Debug.Log("stop wrong sym");

			musicplay = GameObject.Find("music").GetComponent<MusicController_fractions_on_numberline>();

			// Both flags are updated before this call.
			musicplay.Awake();

		}
		else
		{
			Debug.Log("stop right sym");
			button.gameObject.GetComponent<Image>().sprite= right_music;
			music_hit = false;
			speaker_and_music_Controller_Script_faonadd.music_hit =false;

			musicplay = GameObject.Find("music").GetComponent<MusicController_fractions_on_numberline>();
			
			musicplay.Awake();

		}
	}



}
