/*
 * Drives the vehicle picker shown after a map is chosen. Each time the picker is enabled it
 * reloads every vehicle's lock state from PlayerPrefs and shows the current vehicle with its name,
 * info and Play button state. Next and Back step through the Vehicles array, wrapping at both
 * ends. Play stores the chosen index in AppLevelData and loads the scene whose build index
 * MapSelectionScript stored earlier. Back returns to map selection.
 */
using UnityEngine;
using UnityEngine.UI;


[System.Serializable]
public class VehicleData
{
	public GameObject Vehicle;
	public string VehicleName;
	public string VehicleInfo;
	/// <summary>
	/// 1 means locked and 0 means unlocked. OnEnable fills it from PlayerPrefs, and nothing in this
	/// class writes it back.
	/// </summary>
	public int Locked;
	
}

public class CarSelectionScript : MonoBehaviour
{

	public GameObject Garage;
	public GameObject MapSelection;
	public GameObject LoadingScreen;
	public GameObject LockedTxt;
	public Button PlayBtn;
	public Text VehicleNameTxt;
	public Text VehicleInfoTxt;

	public VehicleData[] Vehicles;

	/// <summary>
	/// This is an index into Vehicles. It is not reset in OnEnable, so reopening the picker shows
	/// the vehicle last viewed.
	/// </summary>
	int SelectedVehicle = 0;
	AppLevelData AppData;


	public Sprite PlayBtnDisSprite;
	public Sprite PlayBtnEnSprite;

	//Sounds
	public AudioSource audioSource;
	public AudioClip ClickSound;


	public virtual void OnEnable()
	{

		for (var i = 0; i < Vehicles.Length; i++) {

			// The default of 1 makes any vehicle without a saved key appear locked. MainMenuScript
			// writes these keys on first start.
			Vehicles[i].Locked = PlayerPrefs.GetInt ("IsVehicle_" + i + "_Locked",1);


		}

		Vehicles [SelectedVehicle].Vehicle.SetActive (true);
		VehicleNameTxt.text = Vehicles [SelectedVehicle].VehicleName;
		VehicleInfoTxt.text = Vehicles [SelectedVehicle].VehicleInfo;


		// Disabling the Button component blocks clicks on a locked vehicle, and the sprite swap
		// shows that state.
		if (Vehicles [SelectedVehicle].Locked == 1) {
			LockedTxt.SetActive (true);
			PlayBtn.enabled = false;
			PlayBtn.image.sprite = PlayBtnDisSprite;

		} else {
			LockedTxt.SetActive (false);
			PlayBtn.image.sprite = PlayBtnEnSprite;
			PlayBtn.enabled = true;
		}
	}
	public virtual void ButtonClick (int BtnID)
	{
		switch (BtnID) {

		case 0: // Next Vehicle
			audioSource.PlayOneShot (ClickSound);

			Vehicles [SelectedVehicle].Vehicle.SetActive (false);
			// This wraps forward: with 4 vehicles, index 3 goes to 0.
			if (SelectedVehicle < Vehicles.Length - 1)
				SelectedVehicle++;
			else
				SelectedVehicle = 0;
			Vehicles [SelectedVehicle].Vehicle.SetActive (true);
			VehicleNameTxt.text = Vehicles [SelectedVehicle].VehicleName;
			VehicleInfoTxt.text = Vehicles [SelectedVehicle].VehicleInfo;

			if (Vehicles [SelectedVehicle].Locked == 1) {
				LockedTxt.SetActive (true);
				PlayBtn.image.sprite = PlayBtnDisSprite;
				PlayBtn.enabled = false;
			} else {
				LockedTxt.SetActive (false);
				PlayBtn.image.sprite = PlayBtnEnSprite;
				PlayBtn.enabled = true;
			}

			break;

		case 1:// Back Vehicle
			audioSource.PlayOneShot (ClickSound);

			Vehicles [SelectedVehicle].Vehicle.SetActive (false);
			// This wraps backward: index 0 goes to Length - 1.
			if (SelectedVehicle > 0)
				SelectedVehicle--;
			else
				SelectedVehicle = Vehicles.Length - 1;
			Vehicles [SelectedVehicle].Vehicle.SetActive (true);
			VehicleNameTxt.text = Vehicles [SelectedVehicle].VehicleName;
			VehicleInfoTxt.text = Vehicles [SelectedVehicle].VehicleInfo;


			if (Vehicles [SelectedVehicle].Locked == 1) {
				LockedTxt.SetActive (true);
				PlayBtn.image.sprite = PlayBtnDisSprite;
				PlayBtn.enabled = false;
			} else {
				LockedTxt.SetActive (false);
				PlayBtn.image.sprite = PlayBtnEnSprite;
				PlayBtn.enabled = true;
			}

			break;

		case 2: // Play Button
			audioSource.PlayOneShot (ClickSound);

			// The static field carries the choice into the loaded scene.
			AppLevelData.SelectedVehicleInd = SelectedVehicle;


			gameObject.SetActive (false);
			Garage.SetActive (false);
			LoadingScreen.SetActive (true);
 		
			Application.LoadLevel (AppLevelData.SelectedMapInd);

			break;
		case 3: // Back Button
			audioSource.PlayOneShot (ClickSound);
			// The current vehicle is hidden before leaving, because OnEnable only activates the
			// selected one.
			Vehicles [SelectedVehicle].Vehicle.SetActive (false);
			Garage.SetActive (false);
			gameObject.SetActive (false);
			MapSelection.SetActive (true);
			break;

		}


	}
}
