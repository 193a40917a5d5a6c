using UnityEngine;

/// <summary>
/// Keeps the camera distance behind the target and height above it, easing both yaw and height
/// toward the target's each frame, then aims at it. It runs in LateUpdate so it reads the target
/// after the target has moved this frame.
/// </summary>
public class DinosaurMenuSmoothFollow : MonoBehaviour {
	
	public Transform target;
	public float distance = 10.0f;
	public float height = 5.0f;
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;

	public void LateUpdate () {
		
		if (!target)
			return;
		
		// Calculate the current rotation angles
		float wantedRotationAngle = target.eulerAngles.y;
		float wantedHeight = target.position.y + height;
		
		float currentRotationAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;
		
		// Damp the rotation around the y-axis
		currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
		// The damping times deltaTime is the fraction of the gap closed this frame. For example, 2
		// * 0.016 = 0.032, or about 3%. Lerp clamps this to 1, so a frame longer than 0.5 s at
		// damping 2 snaps straight to the target.
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
		
		// Convert the angle into a rotation
		var currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
		
		// Set the position of the camera on the x-z plane to:
		// distance meters behind the target
		transform.position = target.position;
		transform.position -= currentRotation * Vector3.forward * distance;
		
		// Set the height of the camera
		
		transform.position = new Vector3(transform.position.x,currentHeight,transform.position.z);
		
		// Always look at the target	
		transform.LookAt (target);
	}
}
