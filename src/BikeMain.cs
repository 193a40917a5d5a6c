using UnityEngine;

/// <summary>
/// The bike, unlocked from the shop. Riding it is not part of this code; Restart only parks it.
/// </summary>
[System.Serializable]
public class BikeMain : MonoBehaviour
{
	public bool BikeOn;

	public bool BikeRide;

	public bool UnlimtedGas;

	public GameObject BikeAllObj;

	public virtual void Restart()
	{
		BikeRide = false;
		// Like the jeep in CarMain.StopJeep, a bike not bought stays hidden.
		BikeAllObj.SetActive(BikeOn);
	}
}
