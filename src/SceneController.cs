using UnityEngine;

/// <summary>
/// Scene state shared by the game's scripts: edition and pause flags, the ranger, the spawn points
/// the animals copy in their Awake, and the moving spawn points of the raptor packs.
/// </summary>
[System.Serializable]
public class SceneController : MonoBehaviour
{
	public bool MobileVersion;

	public bool GamePaused;

	public bool HighestVersion;

	public bool ShadowsOn;

	public bool RangerDead;

	public bool RangerCanRun = true;

	public Transform RangerTransform;

	public int SafariSpawnMax;

	public Transform[] SafariSpawnTransform = new Transform[70];

	public int DinoSpawnMax;

	public Transform[] DinoSpawnTransform = new Transform[70];

	public int IceAgeSpawnMax;

	public Transform[] IceAgeSpawnTransform = new Transform[70];

	public int SafeAreaMax;

	public Transform[] SafeAreaTransform = new Transform[15];

	public float[] SafeAreaSize = new float[15];

	public Transform RaptorSpawnTransform;

	public Transform VelociraptorSpawnTransform;

	public Transform InsectorsaurusSpawnTransform;

	public Transform InsectorsaurusDestTransform;

	public Transform BeeSpawnTransform;

	public Transform BeeDestTransform;

	public int RaptorDeadCount;

	public int VelociraptorDeadCount;

	public int InsectorsaurusDeadCount;

	public int BeeDeadCount;

	public virtual void RaptorDie()
	{
		RaptorDeadCount += 1;
	}

	public virtual void VelociraptorDie()
	{
		VelociraptorDeadCount += 1;
	}

	// Each New... call moves its transform to one of the first DinoSpawnMax dino spawn points.
	// The int Random.Range leaves out DinoSpawnMax, so DinoSpawnMax must be 1 or more.
	private Vector3 RandomDinoSpawn()
	{
		return DinoSpawnTransform[Random.Range(0, DinoSpawnMax)].position;
	}

	public virtual void NewSpawn()
	{
		RaptorSpawnTransform.position = RandomDinoSpawn();
	}

	public virtual void NewVelociraptorSpawn()
	{
		VelociraptorSpawnTransform.position = RandomDinoSpawn();
	}

	public virtual void NewInsectorsaurusSpawn()
	{
		InsectorsaurusSpawnTransform.position = RandomDinoSpawn();
	}

	public virtual void NewInsectorsaurusDest()
	{
		InsectorsaurusDestTransform.position = RandomDinoSpawn();
	}

	public virtual void NewBeeSpawn()
	{
		BeeSpawnTransform.position = RandomDinoSpawn();
	}

	public virtual void NewBeeDest()
	{
		BeeDestTransform.position = RandomDinoSpawn();
	}
}
