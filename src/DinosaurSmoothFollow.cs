using UnityEngine;

/// <summary>
/// Same trailing camera as the menu version, but with no LookAt and no null check. The target must
/// be assigned, because LateUpdate reads it every frame.
/// </summary>
public class DinosaurSmoothFollow : MonoBehaviour {
	
	public Transform RightTarget;
	public Transform LeftTarget;
	public Transform target;
	public float distance = 10.0f;
	public float height = 5.0f;
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;
	
	//***********************************************************
	
	// Which targete should the follower to go to
	
	public void FollowRight ()
	{
		// This moves the shared target transform itself and copies position only. The target's
		// yaw, which the camera follows, is left unchanged.
		target.position = RightTarget.position;
	}
	
	public void FollowLeft ()
	{
		target.position = LeftTarget.position;
	}
	
	//***********************************************************
	public void LateUpdate () {
		
		// Calculate the current rotation angles
		float wantedRotationAngle = target.eulerAngles.y;
		float wantedHeight = target.position.y + height;
		
		float currentRotationAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;
		
		// Damp the rotation around the y-axis
		currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
		
		// Convert the angle into a rotation
		var currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
		
		// Set the position of the camera on the x-z plane to:
		// distance meters behind the target
		transform.position = target.position;
		transform.position -= currentRotation * Vector3.forward * distance;
		
		// Set the height of the camera
		
		transform.position = new Vector3(transform.position.x,currentHeight,transform.position.z);
	}
}
