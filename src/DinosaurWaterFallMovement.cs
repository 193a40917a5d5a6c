/*
 * Turns the waterfall splash object on while the jeep is within 42 units of the waterfall and off
 * beyond that, calling SetActive only when the state changes.
 */
using UnityEngine;

public class DinosaurWaterFallMovement : MonoBehaviour {

	//Ranger
    public Renderer waterSurface;
	public Transform JeepRangerTransform;
	public Transform WaterFallTransform;
	public GameObject WaterFallSplashing;

	public void Update () {
		if (Vector3.Distance(JeepRangerTransform.position,WaterFallTransform.position)<42)
		{
			if (!WaterFallSplashing.activeSelf)
			{
				WaterFallSplashing.SetActive(true);
			}
		}
		else
		{
			if (WaterFallSplashing.activeSelf)
			{
				WaterFallSplashing.SetActive(false);
			}
		}
	}
}
