/*
 * Deactivates its own GameObject whenever this method is called.
 */
using UnityEngine;

public class DialogScript : MonoBehaviour 
{

	public void OnAnimationComplete()
	{
		
		gameObject.SetActive (false);
		
	}
}
