/*
 * Spawns a single octopus at a nearby spawn point and kills the Ranger on contact. While the
 * octopus is hidden, Update rolls a spawn chance for each spawn point within range. Once it is
 * out, each frame plays attack sounds timed to the looping attack clip, keeps a water splash under
 * one tentacle point, and tests seven tentacle points against their own kill distances. The
 * octopus hides again when the Ranger is far away and the clip's unwrapped time passes 0.95, and
 * UpdateOn enables the behaviour only for an unlocked shop slot.
 */
using System;
using UnityEngine;

[Serializable]
public class AOctopusCharacterController : MonoBehaviour
{
	public int AnimalNo;
	public int AnimalShopNo;
	public bool OctopusOn;
	public bool OctopusOut;
	public int OctopusOutNo;
	public GameObject OctopusObj;
	public Transform OctopusTrans;
	public Transform OctopusShadowTrans;
	public Animation OctopusAnimation;
	public float OctopusAttackDistance;
	/// <summary>
	/// Only indices 1 to 45 are scanned for spawns.
	/// </summary>
	public Transform[] OctopusSpawnTransfom = new Transform[67];
	/// <summary>
	/// The kill test reads points 1 to 7, and point 6 also anchors the splash.
	/// </summary>
	public Transform[] OctopusCollideTransfom = new Transform[8];
	public float[] OctopusCollideDistance = new float[8];
	public float AnimalDistance;
	public float LastAttackTime;
	public float XpAddValue;
	public RaycastHit OurRayHit;
	public LayerMask TerrainLayerMask;
	public int iLoop;
	public int ScLoop;
	public int rndIntNo;
	public float rndNo;
	public int HealthBarNo;
	private Transform Ranger;
	public bool RangerDead;
	public bool RangerReady;
	public bool AssassinOutofJeep;
	public bool AssassinOnBike;
	public GameObject OctopusWaterSplashMove;
	public Transform OctopusSplashMoveTransform;
	public AudioSource OctopusWooshSound;
	public AudioSource OctopusThunpSound;
	public DinosaurMainLoop OurDinoMainLoop;
	public GunAimer OurGunAimer;
	public SceneController OurSceneController;
	public AIHumanCharacterControllerJS OurAIHumanCharacterController;

	public void Awake()
	{
		Ranger = OurSceneController.RangerTransform;
	}

	public void UpdateOn()
	{
		if (OurDinoMainLoop.AnimalsUnlocked[AnimalShopNo])
		{
			OctopusOn = true;
		}
		else
		{
			AnimalsOff();
		}
	}

	public void AnimalsOff()
	{
		OctopusOn = false;
		OctopusObj.SetActive(false);
	}

	public void Update()
	{
		float num;
		Vector3 position;
		float attackTime;
		if (!OctopusOut && OctopusOn)
		{
			iLoop = 1;
			while (iLoop < 46)
			{
				AnimalDistance = Vector3.Distance(OctopusSpawnTransfom[iLoop].position, Ranger.position);
				if (!(AnimalDistance >= OctopusAttackDistance))
				{
					// Both bounds are ints, so this gives 0 to 119 and a 1 in 120 chance per
					// in-range point per frame, and the frame that spawns does nothing else.
					rndNo = UnityEngine.Random.Range(0, 120);
					if (rndNo == 25)
					{
						OctopusOut = true;
						OctopusOutNo = iLoop;
						OctopusTrans.position = OctopusSpawnTransfom[iLoop].position;
						OctopusTrans.rotation = OctopusSpawnTransfom[iLoop].rotation;
						OctopusObj.SetActive(true);
					}
				}
				iLoop++;
			}
			return;
		}
		if (!OctopusOut)
		{
			return;
		}
		AnimalDistance = Vector3.Distance(OctopusSpawnTransfom[OctopusOutNo].position, Ranger.position);
		// The time is wrapped to the current swing, from 0 to 1, so the sound checks below work on
		// every loop.
		attackTime = OctopusAnimation["OctopusAttack"].normalizedTime % 1f;
		// Each sound plays on the frame the attack passes its point, once per swing.
		if (LastAttackTime < 0.3f && attackTime >= 0.3f)
		{
			OctopusWooshSound.Play();
		}
		if (LastAttackTime < 0.15f && attackTime >= 0.15f)
		{
			OctopusThunpSound.Play();
		}
		LastAttackTime = attackTime;
		// The ray hits any layer; the splash shows only over colliders tagged Water or Ocean and
		// sits 0.01 above the hit point.
		if (Physics.Raycast(OctopusCollideTransfom[6].position, -Vector3.up, out OurRayHit, 10f))
		{
			if (OurRayHit.collider.tag == "Water" || OurRayHit.collider.tag == "Ocean")
			{
				if (!OctopusWaterSplashMove.activeSelf)
				{
					OctopusWaterSplashMove.SetActive(true);
				}
				num = OctopusCollideTransfom[6].position.y - OurRayHit.distance + 0.01f;
				position = OctopusSplashMoveTransform.position;
				position.y = num;
				OctopusSplashMoveTransform.position = position;
			}
			else if (OctopusWaterSplashMove.activeSelf)
			{
				OctopusWaterSplashMove.SetActive(false);
			}
		}
		OctopusShadowTrans.GetChild(0).gameObject.layer = 14;
		RangerDead = OurAIHumanCharacterController.RangerDead;
		iLoop = 1;
		// Any tentacle point within its own OctopusCollideDistance kills the Ranger and ends this
		// frame's update.
		while (iLoop < 8)
		{
			if (!RangerDead)
			{
				AnimalDistance = Vector3.Distance(OctopusCollideTransfom[iLoop].position, Ranger.position);
				if (!(AnimalDistance >= OctopusCollideDistance[iLoop]))
				{
					OurAIHumanCharacterController.OnDie();
					RangerDead = true;
					return;
				}
			}
			iLoop++;
		}
		// AnimalDistance here is the distance to tentacle point 7 from the loop above, or to the
		// spawn point if the Ranger is dead, and unlike attackTime this clip time is not wrapped.
		if (!(AnimalDistance <= 40) && !(OctopusAnimation["OctopusAttack"].normalizedTime <= 0.95f))
		{
			OctopusObj.SetActive(false);
			OctopusWaterSplashMove.SetActive(false);
			OctopusOut = false;
			// The new trigger radius is 20 to 44, because int bounds exclude the top value.
			OctopusAttackDistance = UnityEngine.Random.Range(20, 45);
		}
	}
}
