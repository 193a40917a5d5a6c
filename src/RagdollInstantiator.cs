using UnityEngine;

/// <summary>
/// Swaps in a ragdoll on death. Die makes a copy of the ragdoll prefab where this object stands;
/// DestroyDie removes it again on restart.
/// </summary>
[System.Serializable]
public class RagdollInstantiator : MonoBehaviour
{
	public GameObject RagdollPrefab;

	private GameObject RagdollObj;

	public virtual void Die()
	{
		RagdollObj = Instantiate(RagdollPrefab, transform.position, transform.rotation) as GameObject;
	}

	public virtual void DestroyDie()
	{
		if (RagdollObj != null)
		{
			Destroy(RagdollObj);
			RagdollObj = null;
		}
	}
}
