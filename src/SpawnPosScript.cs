/*
 * Draws a red sphere of radius 1 at this object's position in the editor.
 */
using UnityEngine;
using System;

[Serializable]
public class SpawnPosScript : MonoBehaviour
{
	
	void OnDrawGizmos ()
	{
		Gizmos.color = Color.red;
		Gizmos.DrawSphere (transform.position, 1);
	}
}
