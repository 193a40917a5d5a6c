using UnityEngine;

/// <summary>
/// The mirror portal item. Thrown, it stands a few units in front of the player; walking into it
/// sends the player to a random spawn point. It also holds the spawn points the player copies.
/// </summary>
[System.Serializable]
public class AIPortalMirror : MonoBehaviour
{
	public Transform[] HumanSpawnTransform = new Transform[170];

	public bool PortalActivate;

	public GameObject PortalMirrorObj;

	public Transform PortalMirrorTransform;

	public float PortalThrowDistance = 3;

	public AIHumanCharacterControllerJS OurAIHumanCharController;

	public virtual void Restart()
	{
		PortalMirrorObj.SetActive(false);
	}

	public virtual void PortalThrowSetup()
	{
		if (!PortalActivate)
		{
			return;
		}
		Transform HumanTransform = OurAIHumanCharController.HumanTransform;
		PortalMirrorTransform.position = HumanTransform.position + HumanTransform.forward * PortalThrowDistance;
		PortalMirrorTransform.rotation = Quaternion.Euler(0, HumanTransform.eulerAngles.y, 0);
		PortalMirrorObj.SetActive(true);
	}

	public virtual void Update()
	{
		if (!PortalMirrorObj.activeSelf)
		{
			return;
		}
		if (Vector3.Distance(PortalMirrorTransform.position, OurAIHumanCharController.HumanTransform.position) < 1.5f)
		{
			PortalMirrorObj.SetActive(false);
			OurAIHumanCharController.Respawn();
		}
	}
}
