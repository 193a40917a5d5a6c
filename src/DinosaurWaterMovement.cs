/*
 * Scrolls the water texture diagonally, its offset moving from 0 to 0.05 and back every ten
 * seconds.
 */
using UnityEngine;

public class DinosaurWaterMovement : MonoBehaviour {
	
	//Ranger
    public Renderer waterSurface;

	public void Update () {
		float time= Time.time;
		float x = Mathf.PingPong(time * 0.2f, 1) * 0.05f;
		waterSurface.material.mainTextureOffset = new Vector2(x, x);
	}
}
