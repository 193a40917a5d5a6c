using UnityEngine;

/// <summary>
/// Holds the hit of the last gun ray. The gun sets it before it broadcasts OnFire, and each animal
/// compares the hit rigidbody with its own.
/// </summary>
[System.Serializable]
public class GunAimer : MonoBehaviour
{
	public RaycastHit RayHitSomething;
}
