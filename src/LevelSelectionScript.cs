/*
 * Builds the level grid from saved progress and starts a chosen level. Start reads how many levels
 * are unlocked and styles each button through SetButton. A level click stores the level, its fixed
 * vehicle and a day or night mode in AppLevelData, then loads that level's map scene directly.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class LevelSelectionScript : MonoBehaviour 
{

	public GameObject MainMenu;
	public GameObject Garage;
	public Button[] LevelBtns;
	public Text[] LevelTxts;


	public Sprite LockedSPrite;
	public Sprite LevelStars0SPrite;
	public Sprite LevelStars1SPrite;
	public Sprite LevelStars2SPrite;
	public Sprite LevelStars3SPrite;

	public int[] LevelsSpecificVehicle;
	public int[] LevelsSpecificMap;
	/// <summary>
	/// This is the number of unlocked levels, counted from the first button. The default of 1
	/// leaves the first level open.
	/// </summary>
	int unLockedLevels = 1;


	//Sounds
	public AudioSource audioSource;
	public AudioClip ClickSound;


	public GameObject LoadingScreen;

	public virtual void Start()
	{
		unLockedLevels = PlayerPrefs.GetInt (AppLevelData.UNLOCKED_LEVELS , 1);

		for (int i = 0; i < LevelBtns.Length; i++) {
		
			SetButton (i);
		}

	}

	public virtual void SetButton (int index)
	{
		// For example, with unLockedLevels 3, indices 0–2 are open and index 3 onward is locked,
		// with its button disabled and its label hidden.
		if (index  >= unLockedLevels ) {

			LevelBtns [index].image.sprite = LockedSPrite;
			LevelBtns [index].enabled = false;
			LevelTxts [index].active = false;



		} else {

			// Star keys are 1-based, so index 0 reads "Stars_in_level1". Any star count outside
			// 0–3 leaves the sprite unchanged.
			int stars = PlayerPrefs.GetInt ("Stars_in_level" + (index+1), 0);

					if (stars == 0)
						LevelBtns [index].image.sprite = LevelStars0SPrite;
					else if (stars == 1)
						LevelBtns [index].image.sprite = LevelStars1SPrite;
					else if (stars == 2)
						LevelBtns [index].image.sprite = LevelStars2SPrite;
					else if (stars == 3)
						LevelBtns [index].image.sprite = LevelStars3SPrite;
		}

	}

	public virtual void LevelButtonClick (int BtnID)
	{
		audioSource.PlayOneShot (ClickSound);

		AppLevelData.SelectedLevelInd = BtnID;
		// BtnID is 1-based. Button 1 uses LevelsSpecificVehicle[0] and LevelsSpecificMap[0].
		AppLevelData.SelectedVehicleInd = LevelsSpecificVehicle [BtnID - 1];

		// Levels 5 and 11 force night mode, and every other level forces day.
		if(BtnID == 5 || BtnID == 11)
			AppLevelData.DayNight_Mode = AppLevelData.DayNightMode.NIGHT;
		else
			AppLevelData.DayNight_Mode = AppLevelData.DayNightMode.DAY;

		gameObject.SetActive (false);
		Garage.SetActive (false);
		LoadingScreen.SetActive (true);

		Application.LoadLevel (LevelsSpecificMap [BtnID - 1]);


	}


	public virtual void ButtonClick (int BtnID)
	{

		switch (BtnID) {

		case 0://Back Button
			audioSource.PlayOneShot(ClickSound);
			gameObject.SetActive (false);
			MainMenu.SetActive (true);
			break;
		case 1: // Share Button
			audioSource.PlayOneShot (ClickSound);
			StartCoroutine ( openURL (AppLevelData.Share_URL));

			break;
	
	}
}

/// <summary>
/// Waits 0.3 seconds of scaled game time before opening the URL, so a time scale of 0 would hold it
/// back.
/// </summary>
public virtual IEnumerator openURL(string url) {
			yield return new WaitForSeconds(0.3f);
			Application.OpenURL(url);
		
	
	
	}
}
