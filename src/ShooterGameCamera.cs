using UnityEngine;

/// <summary>
/// The game camera. On foot it stays behind and above the player, turned by the mouse. In the jeep
/// it trails SmoothFollowJeepTarget like DinosaurSmoothFollow, and with the rifle raised it sits
/// at SmoothFollowJeepTarget and aims with the mouse.
/// </summary>
[System.Serializable]
public class ShooterGameCamera : MonoBehaviour
{
	public bool CanJeepDrive;

	public bool GamePaused;

	public bool InvertYOn;

	public bool GyroOn;

	public bool HorseRide;

	public bool BikeRide;

	public bool InJeepRifleCam;

	public bool CameraJeepZoom;

	public bool CameraJeepZoomOut;

	public float ZoomLength = 60;

	public Transform SmoothFollowJeepTarget;

	public float SmoothFollowJeepHeight = 2;

	public float SmoothFollowJeepDistance = 7;

	public float HeightDamping = 2.0f;

	public float RotationDamping = 3.0f;

	public Transform HumanTransform;

	public float CameraHeight = 1.6f;

	public float CameraDistance = 3;

	public float AimSensitivity = 0.275f;

	public float AimingSpeed = 270;

	public float MaxVerticalAngle = 60;

	private float angleH;

	private float angleV;

	public virtual void AimSensitivityUpdate()
	{
		AimSensitivity = PlayerPrefs.GetFloat("ControlsSlider");
		GyroOn = PlayerPrefs.GetInt("ControlsGyroOn") == 1;
	}

	public virtual void Restart()
	{
		CanJeepDrive = false;
		HorseRide = false;
		BikeRide = false;
		CameraJeepZoom = false;
		CameraJeepZoomOut = false;
		InJeepRifleCam = false;
		GamePaused = false;
	}

	public virtual void LateUpdate()
	{
		if (GamePaused)
		{
			return;
		}
		// Lowering the rifle hands the camera back to trailing the jeep.
		if (CameraJeepZoomOut)
		{
			CameraJeepZoomOut = false;
			InJeepRifleCam = false;
		}
		if (CameraJeepZoom)
		{
			// The rifle view starts looking the way the rifle focus faces.
			if (!InJeepRifleCam)
			{
				InJeepRifleCam = true;
				angleH = SmoothFollowJeepTarget.eulerAngles.y;
				angleV = 0;
			}
			MouseAim();
			transform.position = SmoothFollowJeepTarget.position;
			transform.rotation = Quaternion.Euler(-angleV, angleH, 0);
		}
		else if (CanJeepDrive)
		{
			float wantedRotationAngle = SmoothFollowJeepTarget.eulerAngles.y;
			float wantedHeight = SmoothFollowJeepTarget.position.y + SmoothFollowJeepHeight;
			float currentRotationAngle = Mathf.LerpAngle(transform.eulerAngles.y, wantedRotationAngle, RotationDamping * Time.deltaTime);
			float currentHeight = Mathf.Lerp(transform.position.y, wantedHeight, HeightDamping * Time.deltaTime);
			Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);
			Vector3 CameraPos = SmoothFollowJeepTarget.position - currentRotation * Vector3.forward * SmoothFollowJeepDistance;
			CameraPos.y = currentHeight;
			transform.position = CameraPos;
			transform.LookAt(SmoothFollowJeepTarget);
		}
		else
		{
			MouseAim();
			Quaternion AimRotation = Quaternion.Euler(-angleV, angleH, 0);
			transform.rotation = AimRotation;
			transform.position = HumanTransform.position + Vector3.up * CameraHeight - AimRotation * Vector3.forward * CameraDistance;
		}
	}

	private void MouseAim()
	{
		angleH += Input.GetAxis("Mouse X") * AimSensitivity * AimingSpeed * Time.deltaTime;
		float TurnV = Input.GetAxis("Mouse Y") * AimSensitivity * AimingSpeed * Time.deltaTime;
		if (InvertYOn)
		{
			TurnV = -TurnV;
		}
		angleV = Mathf.Clamp(angleV + TurnV, -MaxVerticalAngle, MaxVerticalAngle);
	}
}
