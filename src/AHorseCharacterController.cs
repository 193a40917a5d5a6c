using UnityEngine;

/// <summary>
/// The horse on the map. Riding it is not part of this code; others read only whether it is ridden.
/// </summary>
[System.Serializable]
public class AHorseCharacterController : MonoBehaviour
{
	public bool HorseRide;
}
