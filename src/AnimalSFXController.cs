using UnityEngine;

/// <summary>
/// An animal's sounds. The animal's controller calls one of these for each cry.
/// </summary>
[System.Serializable]
public class AnimalSFXController : MonoBehaviour
{
	public AudioSource DieSound;

	public AudioSource CallOutSound;

	public AudioSource TailSound;

	public AudioSource RoarSound;

	public virtual void OnDie()
	{
		DieSound.Play();
	}

	public virtual void OnCallOut()
	{
		CallOutSound.Play();
	}

	public virtual void OnTail()
	{
		TailSound.Play();
	}

	public virtual void OnRoar()
	{
		RoarSound.Play();
	}
}
