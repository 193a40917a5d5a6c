using UnityEngine;

/// <summary>
/// Moves an idle animal about: it walks forward at a walk speed and now and then turns to a new
/// random heading. The animal's controller switches it off while it runs or is paused.
/// </summary>
[System.Serializable]
public class WanderingAICharacterController : MonoBehaviour
{
	public bool AnimalIdle = true;

	public bool AnimalPause;

	public Transform AnimalTransform;

	public CharacterController OurCharacterController;

	public float AnimalWalkSpeed = 1;

	public float AnimalTurnSpeed = 1;

	public int HeadingTimeMax = 300;

	private float Heading;

	private int HeadingCount;

	private Vector3 angles;

	public virtual void Update()
	{
		// Movement belongs to this script only while the animal's character controller is on.
		// MakeRun, MakePause and death turn it off; MakeIdle turns it back on.
		if (!AnimalIdle || AnimalPause || !OurCharacterController.enabled)
		{
			return;
		}
		angles = AnimalTransform.eulerAngles;
		HeadingCount -= 1;
		if (HeadingCount <= 0)
		{
			// A new heading is drawn every 60 to HeadingTimeMax-1 frames.
			HeadingCount = Random.Range(60, HeadingTimeMax);
			Heading = Random.Range(0f, 360f);
		}
		float Yaw = Mathf.LerpAngle(angles.y, Heading, AnimalTurnSpeed * Time.deltaTime);
		AnimalTransform.rotation = Quaternion.Euler(angles.x, Yaw, angles.z);
		AnimalTransform.position = AnimalTransform.position + Quaternion.Euler(0, Yaw, 0) * Vector3.forward * AnimalWalkSpeed * Time.deltaTime;
	}
}
