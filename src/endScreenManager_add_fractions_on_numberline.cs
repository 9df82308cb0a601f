/*
 * Runs the end screen of the fraction number-line game. It shows the total time and offers buttons
 * to replay, go to the next level or return to the main menu. Each button plays its clip only when
 * the shared speaker flag is off. It then changes scene through loadAfter, so the sound is not cut
 * off.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class endScreenManager_add_fractions_on_numberline : MonoBehaviour {

	public Text total_time_txt;

	public static bool speakerHit = false;
	private AudioSource source;

	public AudioClip mouseClick;
	public AudioClip navigation;
	public GameObject NextLevel;

	public bgManager_add_fractions_on_numberline bgManager;
	public Sprite speaker,speaker_in,music,music_in;

	public static bool musicHit;

	// Use this for initialization
	void Start () {
		Input.multiTouchEnabled = false;
		total_time_txt.text = "Total time taken: " + bgManager_add_fractions_on_numberline.total_time_taken;
		source = GetComponent<AudioSource>();
		// Level 3 counts as the last level here, so no next level is offered.
		if (bgManager_add_fractions_on_numberline.CurrentLevel == 3) {
			NextLevel.SetActive(false);	
		}
	}
	
	public void onPlayAgainClicked () {

		if (bgManager_add_fractions_on_numberline.CurrentLevel == 3) {
			// After level 3, playing again starts over from level 0; otherwise the same level is
			// reloaded.
			bgManager_add_fractions_on_numberline.CurrentLevel = 0;
		}
		if (!speaker_and_music_Controller_Script_faonadd.speakerHit) {
			source.PlayOneShot(mouseClick, 1f);
		}
		StartCoroutine(loadAfter(mouseClick, "bgfractions_add_on_numberline"));
		
	}

	public void onBackButtonClicked() {
		if (!speaker_and_music_Controller_Script_faonadd.speakerHit) {
			source.PlayOneShot(navigation, 1f);
		}
		StartCoroutine(loadAfter(navigation, "Main"));
	}

	public void onNextLevelClicked() {
		// Raised before the reload begins, so level 1 becomes 2.
		bgManager_add_fractions_on_numberline.CurrentLevel++;
		if (!speaker_and_music_Controller_Script_faonadd.speakerHit) {
			source.PlayOneShot(mouseClick, 1f);
		}
		StartCoroutine(loadAfter(mouseClick, "bgfractions_add_on_numberline"));
	}

	// Loads the level once the sound has played, as the scene change would cut it off.
	IEnumerator loadAfter (AudioClip sound, string level) {
		// With the speaker muted no clip was played, so the wait is zero.
		yield return new WaitForSeconds(speaker_and_music_Controller_Script_faonadd.speakerHit ? 0 : sound.length);
		Application.LoadLevel (level);
	}

	void Update (){
		if (Application.platform == RuntimePlatform.Android) {
			// The back key on Android reloads the game scene at once, with no sound and no level
			// change.
			if(Input.GetKey (KeyCode.Escape))
			{
				Application.LoadLevel ("bgfractions_add_on_numberline");
			}
		}
	}
}
