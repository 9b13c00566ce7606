/*
 * Runs the main menu. On the very first launch Start writes default vehicle locks and a graphics
 * preset chosen from CPU and memory. On every Start it applies the saved sound and music settings.
 * Sound and music share one AudioSource: disabling it mutes both, and Play and Stop control the
 * music. OnEnable counts menu visits and opens the rate prompt every fifth time. ButtonClick
 * routes menu buttons to other screens, URLs or the settings toggles, and DialogButtonClick
 * handles buttons inside the exit and rate dialogs.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class MainMenuScript : MonoBehaviour
{

	public GameObject SelectionMenu;
	public GameObject MapSelection;
	public GameObject InfoScreen;
	public GameObject Garage;
	public GameObject Dialog;
	public Animator DialogAnimator;
	public Animator RateDialogAnimator;
	public Animator ExitDialogAnimator;

	//Sounds
	public AudioSource audioSource;
	public AudioClip ClickSound;

		//Music Sprites
	public Sprite  AudioOnSprite;
	public Sprite  AudioOffSprite;
	public Sprite  MusicOnSprite;
	public Sprite  MusicOffSprite;

	public Button  AudioBtn;
	public Button  MusicBtn;



	public virtual void Start()
	{



		// Application.Quit has no effect in the editor, so execution continues there.
		if (!Application.genuine)
		{
			Debug.Log("Application is not Genuine. Unity3d");
			Application.Quit();
		}


		// The default "true" marks a fresh install. The flag is set to "false" right away, so this
		// block runs once per saved data.
		if (PlayerPrefs.GetString (AppLevelData.FIRST_START, "true").Equals ("true")) {
			int isPurhasedVehicleToUnlock = 1;
			PlayerPrefs.SetString (AppLevelData.FIRST_START, "false");

			// Vehicle 0 is unlocked and vehicles 1–10 are locked. CarSelectionScript reads these
			// keys.
			PlayerPrefs.SetInt ("IsVehicle_" + 0 + "_Locked", 0);
			PlayerPrefs.SetInt ("IsVehicle_" + 1 + "_Locked", isPurhasedVehicleToUnlock);
			PlayerPrefs.SetInt ("IsVehicle_" + 2 + "_Locked", isPurhasedVehicleToUnlock);
			PlayerPrefs.SetInt ("IsVehicle_" + 3 + "_Locked", isPurhasedVehicleToUnlock);
			PlayerPrefs.SetInt ("IsVehicle_" + 4 + "_Locked", isPurhasedVehicleToUnlock);
			PlayerPrefs.SetInt ("IsVehicle_" + 5 + "_Locked", isPurhasedVehicleToUnlock);
			PlayerPrefs.SetInt ("IsVehicle_" + 6 + "_Locked", isPurhasedVehicleToUnlock);
			PlayerPrefs.SetInt ("IsVehicle_" + 7 + "_Locked", isPurhasedVehicleToUnlock);
			PlayerPrefs.SetInt ("IsVehicle_" + 8 + "_Locked", isPurhasedVehicleToUnlock);
			PlayerPrefs.SetInt ("IsVehicle_" + 9 + "_Locked", isPurhasedVehicleToUnlock);
			PlayerPrefs.SetInt ("IsVehicle_" + 10 + "_Locked", isPurhasedVehicleToUnlock);

			PlayerPrefs.Save ();

			// systemMemorySize is in megabytes. For example, 2 cores with 1024 MB take the
			// high-quality branch with dust, grass and trees on.
			if (SystemInfo.processorCount == 1 && SystemInfo.systemMemorySize < 512) {

				PlayerPrefs.SetInt (AppLevelData.GRAPHICS_QUALITY_KEY, AppLevelData.QUALITY_LOWEST_VALUE);
				PlayerPrefs.SetString (AppLevelData.DUST_ENABLED_KEY, "false");
				PlayerPrefs.SetString (AppLevelData.GRASS_ENABLED_KEY, "false");
				PlayerPrefs.SetString (AppLevelData.TREES_ENABLED_KEY, "false");
				PlayerPrefs.Save ();


			} else if (SystemInfo.processorCount == 2 && SystemInfo.systemMemorySize < 512) {

				PlayerPrefs.SetInt (AppLevelData.GRAPHICS_QUALITY_KEY, AppLevelData.QUALITY_LOW_VALUE);
				PlayerPrefs.SetString (AppLevelData.DUST_ENABLED_KEY, "false");
				PlayerPrefs.SetString (AppLevelData.GRASS_ENABLED_KEY, "true");
				PlayerPrefs.SetString (AppLevelData.TREES_ENABLED_KEY, "true");
				PlayerPrefs.Save ();


			} else if (SystemInfo.processorCount == 2 && SystemInfo.systemMemorySize > 512) {

				PlayerPrefs.SetInt (AppLevelData.GRAPHICS_QUALITY_KEY, AppLevelData.QUALITY_HIGH_VALUE);
				PlayerPrefs.SetString (AppLevelData.DUST_ENABLED_KEY, "true");
				PlayerPrefs.SetString (AppLevelData.GRASS_ENABLED_KEY, "true");
				PlayerPrefs.SetString (AppLevelData.TREES_ENABLED_KEY, "true");
				PlayerPrefs.Save ();


			} else if (SystemInfo.processorCount == 4 && SystemInfo.systemMemorySize < 512) {

				PlayerPrefs.SetInt (AppLevelData.GRAPHICS_QUALITY_KEY, AppLevelData.QUALITY_HIGH_VALUE);
				PlayerPrefs.SetString (AppLevelData.DUST_ENABLED_KEY, "false");
				PlayerPrefs.SetString (AppLevelData.GRASS_ENABLED_KEY, "true");
				PlayerPrefs.SetString (AppLevelData.TREES_ENABLED_KEY, "true");
				PlayerPrefs.Save ();


			} else if (SystemInfo.processorCount >= 4 && SystemInfo.systemMemorySize > 512) {

				PlayerPrefs.SetInt (AppLevelData.GRAPHICS_QUALITY_KEY, AppLevelData.QUALITY_HIGHEST_VALUE);
				PlayerPrefs.SetString (AppLevelData.DUST_ENABLED_KEY, "true");
				PlayerPrefs.SetString (AppLevelData.GRASS_ENABLED_KEY, "true");
				PlayerPrefs.SetString (AppLevelData.TREES_ENABLED_KEY, "true");
				PlayerPrefs.Save ();
			}

		} 



		// Turning audio off disables the whole AudioSource, which also silences the music because
		// it plays from the same source.
		if (PlayerPrefs.GetInt (AppLevelData.AUDIO_KEY, 1)==1) {
			AudioBtn.image.sprite = AudioOnSprite;
			audioSource.enabled = true;
		} else {
			AudioBtn.image.sprite = AudioOffSprite;
			audioSource.enabled = false;
		}

		// Music starts only when its setting is on and the source is enabled. If music is on but
		// audio is off, the music sprite keeps its editor value.
		if (PlayerPrefs.GetInt (AppLevelData.MUSIC_KEY, 1)==1 && audioSource.isActiveAndEnabled) {
			MusicBtn.image.sprite = MusicOnSprite;
			audioSource.Play();
		} else {
			if (PlayerPrefs.GetInt (AppLevelData.MUSIC_KEY, 1) == 0)
				MusicBtn.image.sprite = MusicOffSprite;

		}


	}
	public virtual void OnEnable()
	{

		string rateDialog = PlayerPrefs.GetString (AppLevelData.DISABLE_RATE_DIALOG_KEY , "false") ;

		// The prompt is skipped once it has been disabled or while AppLevelData.GameStart is true.
		if (rateDialog.Equals("false") && !AppLevelData.GameStart) {
			int counter = PlayerPrefs.GetInt (AppLevelData.RATE_START_COUNTER , 0);
			counter ++;

			// For example, a stored count of 4 becomes 5 here, so the prompt opens and the count
			// is reset to 0. Any other value is stored incremented.
			if (counter == 5) {
		
				PlayerPrefs.SetInt (AppLevelData.RATE_START_COUNTER, 0);
				PlayerPrefs.Save ();
				Dialog.SetActive (true);
				// The shared dialog animator and the rate-specific animator open together.
				// DialogButtonClick closes both.
				DialogAnimator.SetBool ("open", true);
				RateDialogAnimator.SetBool ("open",true);
				
			} else {
		
					PlayerPrefs.SetInt (AppLevelData.RATE_START_COUNTER, counter);
		
					PlayerPrefs.Save ();
				}

		}
	}
	public virtual void ButtonClick (int BtnID)
	{
		switch (BtnID) {

		case 0: // Start Button
			audioSource.PlayOneShot (ClickSound);

			gameObject.SetActive (false);
			// Arcade mode goes to SelectionMenu, while time attack goes straight to map selection.
			AppLevelData.Game_Mode = AppLevelData.GameMode.ARCADE;//Arcade mode
			SelectionMenu.SetActive (true);

			break;

		case 1: // Time Attack Button

			audioSource.PlayOneShot (ClickSound);


			gameObject.SetActive (false);
			AppLevelData.Game_Mode = AppLevelData.GameMode.TIMEATTACK;//Time attack mode
			MapSelection.SetActive (true);

			break;

		case 2: // Rate Button
			audioSource.PlayOneShot(ClickSound);
 			StartCoroutine(openURL(AppLevelData.Rate_URL));
			break;
		
		case 3://Info Button
			audioSource.PlayOneShot (ClickSound);

			gameObject.SetActive (false);
			InfoScreen.SetActive (true);
 			break;
		
		case 4: // Share Button
			audioSource.PlayOneShot (ClickSound);

 			StartCoroutine(openURL(AppLevelData.Share_URL));
			break;
		
		case 5: // Exit Button
			audioSource.PlayOneShot (ClickSound);

			Dialog.SetActive (true);
			DialogAnimator.SetBool ("open",true);
			ExitDialogAnimator.SetBool("open",true);

			break;

		case 6: // F button
			audioSource.PlayOneShot (ClickSound);

			StartCoroutine(openURL(AppLevelData.Facebook_URL));
			
			break;
			
		case 7: // G+ Button
			audioSource.PlayOneShot (ClickSound);

			StartCoroutine(openURL(AppLevelData.GooglePlus_URL));
			
			break;

		case 8: // music button
			audioSource.PlayOneShot(ClickSound);
			// The toggle goes by the saved value, not by whether the source is playing.
			int music = PlayerPrefs.GetInt (AppLevelData.MUSIC_KEY, 1);

			if (music == 1)
			{
				MusicBtn.image.sprite = MusicOffSprite;
				audioSource.Stop ();

				PlayerPrefs.SetInt (AppLevelData.MUSIC_KEY, 0);
				PlayerPrefs.Save ();				
			}
			else
			{
				MusicBtn.image.sprite = MusicOnSprite;
				audioSource.Play ();

				PlayerPrefs.SetInt (AppLevelData.MUSIC_KEY, 1);
				PlayerPrefs.Save ();	
			}
			
			break;
			
		case 9: // Sound Button
	
			// Turning sound off plays no click because the source is disabled first. Turning it on
			// enables the source before the click, then restarts the music if its setting is on.
			int audio = PlayerPrefs.GetInt (AppLevelData.AUDIO_KEY, 1);
			
			if (audio == 1)
			{
				audioSource.enabled = false;
				AudioBtn.image.sprite = AudioOffSprite;
				
				PlayerPrefs.SetInt (AppLevelData.AUDIO_KEY, 0);
				PlayerPrefs.Save ();				
			}
			else
			{
				audioSource.enabled = true;
				audioSource.PlayOneShot(ClickSound);

				if (PlayerPrefs.GetInt (AppLevelData.MUSIC_KEY, 1) == 1)
					audioSource.Play ();

				AudioBtn.image.sprite = AudioOnSprite;
				
				PlayerPrefs.SetInt (AppLevelData.AUDIO_KEY, 1);
				PlayerPrefs.Save ();	
			}
			
			break;
		
		}
	}
	


	/// <summary>
	/// Waits 0.3 seconds of scaled game time before opening the URL, so a time scale of 0 would
	/// hold it back.
	/// </summary>
	public virtual IEnumerator openURL(string url) {
		yield return new WaitForSeconds(0.3f);
		Application.OpenURL(url);
		
		
		
	}


	/// <summary>
	/// IDs 0–1 belong to the exit dialog and IDs 2–4 belong to the rate dialog. Each close resets
	/// both its own animator and the shared dialog animator.
	/// </summary>
	public virtual void DialogButtonClick (int BtnID)
	{
		switch (BtnID) {
		case 0://Exit
			audioSource.PlayOneShot (ClickSound);
			Application.Quit ();
			break;

		case 1://Back
			audioSource.PlayOneShot (ClickSound);

			ExitDialogAnimator.SetBool ("open", false);
			DialogAnimator.SetBool ("open", false);
			break;
		case 2://Rate now
			audioSource.PlayOneShot (ClickSound);
			StartCoroutine(openURL(AppLevelData.Rate_URL));
			// "Rate now" and "no thanks" disable the prompt permanently. "Not now" leaves the
			// counter at 0, so the prompt returns after five more visits.
			PlayerPrefs.SetString (AppLevelData.DISABLE_RATE_DIALOG_KEY, "true");

			PlayerPrefs.Save ();

		
			RateDialogAnimator.SetBool ("open", false);
			DialogAnimator.SetBool ("open", false);

			
			break;

		case 3://not Now
			audioSource.PlayOneShot (ClickSound);

			RateDialogAnimator.SetBool ("open", false);
			DialogAnimator.SetBool ("open", false);

			break;
		case 4:// no thanks
			audioSource.PlayOneShot (ClickSound);
			
			PlayerPrefs.SetString (AppLevelData.DISABLE_RATE_DIALOG_KEY, "true");
			
			PlayerPrefs.Save ();
			RateDialogAnimator.SetBool ("open", false);
			DialogAnimator.SetBool ("open", false);
			
			break;

		}
	}
}
