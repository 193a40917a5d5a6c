/*
 * Merges OurObj's child meshes into static batches once, at Awake.
 */
using System;
using UnityEngine;

[Serializable]
public class CombineStatic : MonoBehaviour
{
	public GameObject OurObj;

	public virtual void Awake()
	{
		StaticBatchingUtility.Combine(OurObj);
	}
}
