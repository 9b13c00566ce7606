/*
 * Plays a click, hides the info screen and reactivates the main menu.
 */
using UnityEngine;

public class InfoScreenScript : MonoBehaviour {

	public GameObject MainMenu;

	//Sounds
	public AudioSource audioSource;
	public AudioClip ClickSound;


	public void ButtonClick()
	{
		audioSource.PlayOneShot (ClickSound);

		gameObject.SetActive (false);

		MainMenu.SetActive (true);
	}
}
