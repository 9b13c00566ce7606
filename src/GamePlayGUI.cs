using UnityEngine;

/// <summary>
/// In-game HUD: holds the sound source and control type that the settings panel uses.
/// </summary>
public class GamePlayGUI : MonoBehaviour
{
	public static AudioSource Audio;
	public static string ControlType;

	void Awake()
	{
		Audio = GetComponent<AudioSource> ();
		ControlType = PlayerPrefs.GetString (AppLevelData.CONTROL_TYPE_KEY, AppLevelData.STEERING_VALUE);
		AppLevelData.DustEnabled = PlayerPrefs.GetString (AppLevelData.DUST_ENABLED_KEY, "true").Equals ("true");
		// The main menu stops counting openings for the rate prompt once a game has started.
		AppLevelData.GameStart = true;
	}
}
