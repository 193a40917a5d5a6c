/*
 * Spawns gull prefabs at one of six spawn points and gathers waypoint routes into a shared static
 * list. Awake turns each waypoint group's child transforms into one array and appends it to
 * waypointList, so the list grows with every Core that wakes. LateUpdate decays the shared heat
 * value and counts spawn time only while BirdOnScene is under MaxBird.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Core : MonoBehaviour
{
	/// <summary>
	/// Read against MaxBird here but never changed in this class.
	/// </summary>
	[NonSerialized]
	public static int BirdOnScene;

	public GameObject[] waypointGroup;

	public UnityScript.Lang.Array waypoints;

	[NonSerialized]
	public static UnityScript.Lang.Array waypointList = new UnityScript.Lang.Array();

	public Transform Spawn1;

	public Transform Spawn2;

	public Transform Spawn3;

	public Transform Spawn4;

	public Transform Spawn5;

	public Transform Spawn6;

	public float TimeSpawn;

	public GameObject Gull;

	public int MaxBird = 4;

	[NonSerialized]
	public static float heat;

	public virtual void Awake()
	{
		GetWaypoints();
	}

	public virtual void GetWaypoints()
	{
		int i = 0;
		while (i < waypointGroup.Length)
		{
			UnityScript.Lang.Array array = (UnityScript.Lang.Array)(System.Array)waypointGroup[i].GetComponentsInChildren(typeof (Transform));
			waypoints = new UnityScript.Lang.Array();
			IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(array);
			while (enumerator.MoveNext())
			{
				object obj = enumerator.Current;
				if (!(obj is Transform))
				obj = Boo.Lang.Runtime.RuntimeServices.Coerce(obj, typeof (Transform));
				Transform transform = (Transform)obj;
				// GetComponentsInChildren returns the group's own transform too, which this check
				// leaves out.
				if (transform != waypointGroup[i].transform)
				{
					waypoints[waypoints.length] = transform;
					UnityRuntimeServices.Update(enumerator, transform);
				}
			}
			waypointList.Add(waypoints);
			i++;
		}
	}

	public virtual void LateUpdate()
	{
		if (heat > 0)
		heat -= Time.deltaTime;
		if (BirdOnScene < this.MaxBird)
		TimeSpawn += Time.deltaTime;
		// A gull spawns once five seconds have built up, and the timer resets after each spawn.
		if (BirdOnScene < this.MaxBird && !(TimeSpawn < 5))
		{
			// Integer Range excludes its upper bound, so d is 1 to 6, one per spawn point, and the
			// round leaves it unchanged.
			float d = Mathf.Round((float)UnityEngine.Random.Range(1, 7));
			if (d == 1)
			UnityEngine.Object.Instantiate(Gull, Spawn1.transform.position, Quaternion.identity);
			if (d == 2)
			UnityEngine.Object.Instantiate(Gull, Spawn2.transform.position, Quaternion.identity);
			if (d == 3)
			UnityEngine.Object.Instantiate(Gull, Spawn3.transform.position, Quaternion.identity);
			if (d == 4)
			UnityEngine.Object.Instantiate(Gull, Spawn4.transform.position, Quaternion.identity);
			if (d == 5)
			UnityEngine.Object.Instantiate(Gull, Spawn5.transform.position, Quaternion.identity);
			if (d == 6)
			UnityEngine.Object.Instantiate(Gull, Spawn6.transform.position, Quaternion.identity);
			TimeSpawn = 0;
		}
	}
}
