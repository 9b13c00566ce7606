/*
 * Each frame, moves and turns a visible wheel object to follow its WheelCollider. It also plays a
 * screech when slip begins and spawns dust from the collider's ground contact.
 */
using UnityEngine;
using System;

[Serializable]
public class WheelAlignment_Script : MonoBehaviour
{
    public WheelCollider CorrespondingCollider;
    public GameObject SlipPrefab;
    private float RotationValue = 0f;
    private bool Screeching = false;

	/*Analyzes slides and screeching sounds of the wheel*/
	
	public void Update ()
	{
		RaycastHit hit = new RaycastHit();
		Vector3 ColliderCenterPoint = CorrespondingCollider.transform.TransformPoint (CorrespondingCollider.center);

	    // The ray runs down from the collider centre for suspensionDistance plus radius. On a hit,
	    // the wheel centre sits one radius above the contact point; otherwise it hangs at full
	    // suspension extension.
	    if (Physics.Raycast (ColliderCenterPoint, -CorrespondingCollider.transform.up, out hit, CorrespondingCollider.suspensionDistance + CorrespondingCollider.radius)) 
		{
			transform.position = hit.point + (CorrespondingCollider.transform.up * CorrespondingCollider.radius);
	    }
		else	
		{
			transform.position = ColliderCenterPoint - (CorrespondingCollider.transform.up * CorrespondingCollider.suspensionDistance);
	    }
	    
		transform.rotation = CorrespondingCollider.transform.rotation * Quaternion.Euler( RotationValue, CorrespondingCollider.steerAngle, 0f );
		// Multiplying rpm by 6 turns revolutions per minute into degrees per second (360 / 60).
		// For example, 100 rpm adds 600 degrees each second to the roll angle.
		RotationValue += CorrespondingCollider.rpm * 6 * Time.deltaTime;
	
		WheelHit CorrespondingGroundHit = new WheelHit();
		CorrespondingCollider.GetGroundHit(out CorrespondingGroundHit);
		
		// Screech once when a driven wheel starts to slip forward while nearly stationary, as when
		// wheelspinning from rest; no new screech starts until that slip has ended.
		bool Slipping = Mathf.Abs(CorrespondingCollider.rpm) < 4 && CorrespondingCollider.motorTorque > 0 && Mathf.Abs(CorrespondingGroundHit.forwardSlip) > 0.2f;
		if( Slipping && !Screeching ) 
			audio.PlayOneShot( audio.clip );
		Screeching = Slipping;

		// Dust spawns when sideways slip exceeds 2, or when forward slip is under 0.46 and
		// sideways slip is over 0.1. A new instance is created on every frame the condition holds.
		if(AppLevelData.DustEnabled)
			if(Mathf.Abs(CorrespondingGroundHit.sidewaysSlip) > 2f || (Mathf.Abs(CorrespondingGroundHit.forwardSlip) < 0.46f && Mathf.Abs(CorrespondingGroundHit.sidewaysSlip) > 0.1f))
				if( SlipPrefab )
					Instantiate( SlipPrefab, CorrespondingGroundHit.point, Quaternion.identity );
	}
}
