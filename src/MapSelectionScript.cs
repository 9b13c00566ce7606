/*
 * Drives map selection for time attack and records the day or night choice. Start locks map
 * buttons beyond the saved unlock count and sets the toggles from the current AppLevelData mode.
 * Picking a map stores its scene index and opens the car picker with the garage, where Play later
 * loads that scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class MapSelectionScript : MonoBehaviour 
{

	public GameObject MainMenu;
	public GameObject CarSelection;
	public GameObject Garage;

	public Button[] MapBtns;
	public Text[] MapTxts;

	public int[] MapsArr;

	public Sprite LockedSPrite;

	public Toggle NightModeToggle;

	public Toggle DayModeToggle;
	//Sounds
	public AudioSource audioSource;
	public AudioClip ClickSound;
	public AudioClip TickSound;



	/// <summary>
	/// This is the number of unlocked maps, counted from the first button. The default of 1 leaves
	/// the first map open.
	/// </summary>
	int unLockedMaps = 1;

	public virtual void Start()
	{
		unLockedMaps = PlayerPrefs.GetInt (AppLevelData.UNLOCKED_MAPS , 1);

		for (int i = 0; i < MapBtns.Length; i++) {
		
			SetMapButton (i);
		}

		// The toggles reflect whatever mode an earlier screen or level left in AppLevelData.
		if(AppLevelData.DayNight_Mode == AppLevelData.DayNightMode.NIGHT)
			NightModeToggle.isOn = true;
		else
			DayModeToggle.isOn = true;
	}



	public virtual void SetMapButton (int index)
	{
		// This only locks buttons, and open ones keep their editor setup. For example, with
		// unLockedMaps 2, indices 2 and up are locked.
		if (index  >= unLockedMaps ) {

			MapBtns [index].image.sprite = LockedSPrite;
			MapBtns [index].enabled = false;
			MapTxts [index].active = false;

		} 

	}

	public virtual void MapButtonClick (int BtnID)
	{
		audioSource.PlayOneShot (ClickSound);

		gameObject.SetActive (false);
		CarSelection.SetActive (true);
		Garage.SetActive (true);

		// BtnID is 1-based, so button 1 stores MapsArr[0]. CarSelectionScript loads this value on
		// Play.
		AppLevelData.SelectedMapInd = MapsArr [BtnID - 1];


	}

	public virtual void ButtonClick (int BtnID)
	{

		switch (BtnID) {

		case 0: // Back Button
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

	public virtual IEnumerator openURL(string url) {
		yield return new WaitForSeconds(0.3f);
		Application.OpenURL(url);
		
		
	}

	public virtual void OnToggleValueChanged (Toggle tgl)
	{
		// Toggles are matched by GameObject name. Only a toggle turning on has any effect, so the
		// one switched off in a pair is ignored.
		if (tgl.name.Equals ("DayModeTgl") && tgl.isOn) {
			
			audioSource.PlayOneShot (TickSound);
			AppLevelData.DayNight_Mode = AppLevelData.DayNightMode.DAY;
			
		} else if (tgl.name.Equals ("NightModeTgl") && tgl.isOn) {
			audioSource.PlayOneShot (TickSound);
			AppLevelData.DayNight_Mode = AppLevelData.DayNightMode.NIGHT;

		}
	}
}
