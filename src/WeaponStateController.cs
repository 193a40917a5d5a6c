using UnityEngine;

/// <summary>
/// The player's gun. Fire shoots the gun ray from the aim transform, keeps the bullets and clips
/// saved and shown on the HUD, and broadcasts OnFire to the animals on a hit, as the jeep rifle does.
/// </summary>
[System.Serializable]
public class WeaponStateController : MonoBehaviour
{
	public bool gunOn;

	public int GunClipsNo;

	public int bullets;

	public bool UnlimitedClips;

	public bool GameStartSkipFire;

	public GameObject GunObj;

	public Transform GunAimTransform;

	public float BulletDetectDistance = 75;

	public LayerMask GunFireLayerMask;

	public float MinTimeBetweenShots = 0.25f;

	private float NextShotTime;

	private int iLoop;

	public GameObject AnimalsObj;

	public DinosaurMainLoop OurDinoMainLoop;

	public GunAimer OurGunAimer;

	public virtual void Awake()
	{
		// PrefsUpdate reads only GunClipsNo, so the bullets left in the clip come back here.
		bullets = PlayerPrefs.GetInt("bullets");
	}

	public virtual void UnHolsterGun()
	{
		GunObj.SetActive(true);
		gunOn = true;
	}

	public virtual void HolsterGun()
	{
		GunObj.SetActive(false);
		gunOn = false;
	}

	/// <summary>
	/// Called every frame the fire button is held, so shots are spaced by MinTimeBetweenShots.
	/// </summary>
	public virtual void Fire()
	{
		if (!gunOn)
		{
			return;
		}
		// The press that respawned the player is used up here and does not shoot.
		if (GameStartSkipFire)
		{
			GameStartSkipFire = false;
			return;
		}
		if (Time.time < NextShotTime)
		{
			return;
		}
		// An empty gun reloads 7 from a clip. Unlimited clips never use one up.
		if (bullets <= 0)
		{
			if (!UnlimitedClips)
			{
				if (GunClipsNo <= 0)
				{
					return;
				}
				GunClipsNo -= 1;
			}
			bullets = 7;
		}
		NextShotTime = Time.time + MinTimeBetweenShots;
		bullets -= 1;
		PlayerPrefs.SetInt("bullets", bullets);
		PlayerPrefs.SetInt("GunClipsNo", GunClipsNo);
		PlayerPrefs.Save();
		// Same HUD as DinosaurMainLoop.PrefsUpdate: slots 1 to 7 show the bullets left.
		for (iLoop = 1; iLoop < 8; iLoop++)
		{
			OurDinoMainLoop.GunClipBullets[iLoop].SetActive(iLoop <= bullets);
		}
		OurDinoMainLoop.GunClipsNoLabel.text = GunClipsNo.ToString("f0");
		OurDinoMainLoop.BulletHitSomething = false;
		if (Physics.Raycast(GunAimTransform.position, GunAimTransform.forward, out OurGunAimer.RayHitSomething, BulletDetectDistance, GunFireLayerMask))
		{
			AnimalsObj.BroadcastMessage("OnFire", OurGunAimer.RayHitSomething.point, SendMessageOptions.DontRequireReceiver);
		}
	}
}
