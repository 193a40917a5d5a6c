/// <summary>
/// Runs a trapped animal that is shown only while the ranger is within range, kills a ready and
/// living ranger who comes too close, and dies after enough shots. OnFire counts hits that land on
/// this animal's rigidbody and, on the last one, places the bone reward, awards XP and starts the
/// Die clip with AnimalDying set. Update then waits for that clip to end, swaps in the fade
/// material, and lowers its alpha each frame. At zero it calls TrapFadeOut and sets AnimalOn to
/// false, which stops both Update and OnFire. AnimalDying, AnimalDead and AnimalFadeDead are the
/// state the two methods share.
/// </summary>
[System.Serializable]
public class AIAnimalTrappedController : UnityEngine.MonoBehaviour
{
    public bool AnimalOn = true;
    public bool AnimalPause = false;
    public bool GameBegin = true;
    public bool SafariJeepGame = false;
    private UnityEngine.Transform Ranger;
    public float RangerDistance;
    public bool RangerDead;
    public bool RangerReady;
    public float AnimalInRangeDistance = 70f;
    public float AnimalKillDistance = 2.75f;
    public UnityEngine.GameObject AnimalObj;
    public UnityEngine.GameObject AnimalBodyObj;
    public UnityEngine.Transform AnimalTransform;
    public UnityEngine.Animation AnimalAnimation;
    public UnityEngine.Material AnimalMaterial;
    public UnityEngine.Material AnimalFadeMaterial;
    public UnityEngine.Renderer AnimalRenderer;
    public UnityEngine.Rigidbody AnimalRigidbody;
    public bool AnimalIdle = true;
    public bool AnimalDying;
    public bool AnimalDead;
    public float XpAddValue;
    public int AnimalHitCount;
    public int AnimalHitCountDie = 3;
    /// <summary>
    /// Alpha for the fade material. Being private, it starts at 0, so the fade-in branch in Update
    /// runs on the first frames.
    /// </summary>
    private float AnimalFadeDead;
    public UnityEngine.GameObject HitParticles;
    private UnityEngine.Vector3 angles;
    private float x;
    private float y;
    private float z;
    public UnityEngine.AudioSource AnimalSfx;
    public UnityEngine.RaycastHit OurRayHit;
    public DinosaurMainLoop OurDinoMainLoop;
    public SceneController OurSceneController;
    public AIHumanCharacterControllerJS OurAIHumanCharacterController;
    public UnityEngine.CharacterController OurHumanCharacterController;
    public GunAimer OurGunAimer;

    public virtual void Awake()
    {
        Ranger = OurSceneController.RangerTransform;
        // This overwrites the inspector value of AnimalInRangeDistance, so the 70 default never
        // applies. OurSceneController and OurDinoMainLoop must already be assigned when Awake
        // runs.
        AnimalInRangeDistance = OurDinoMainLoop.FarClipPlaneMax + 10f;
    }

    public virtual void Update()
    {
        if (!AnimalOn || AnimalPause) return;
        RangerDistance = UnityEngine.Vector3.Distance(AnimalTransform.position, Ranger.position);
        RangerDead = OurAIHumanCharacterController.RangerDead;
        RangerReady = OurAIHumanCharacterController.RangerReady;

        if (RangerDistance < AnimalInRangeDistance)
        {
            if (!AnimalObj.activeSelf)
            {
                AnimalBodyObj.SetActive(true);
                AnimalObj.SetActive(true);
            }
        }
        else
        {
            if (AnimalObj.activeSelf)
            {
                AnimalBodyObj.SetActive(false);
                AnimalObj.SetActive(false);
            }
            // Leaving early here means that while the animal is out of range, the kill check and
            // the death and fade steps below are all paused.
            return;
        }

        // This check ignores AnimalDying and AnimalDead, so a ranger can still be killed during
        // the death fade.
        if (RangerDistance < AnimalKillDistance && RangerReady && !RangerDead)
            OurAIHumanCharacterController.OnDie();

        if (!AnimalDead && AnimalDying)
        {
            // Once the Die clip has finished, the fade material goes on the renderer at full
            // alpha.
            if (!AnimalAnimation.IsPlaying("Die"))
            {
                AnimalDead = true;
                AnimalDying = false;
                AnimalRenderer.material = AnimalFadeMaterial;
                AnimalFadeDead = 1f;
                float alpha0 = AnimalFadeDead;
                UnityEngine.Color fc0 = AnimalFadeMaterial.color;
                fc0.a = alpha0;
                AnimalFadeMaterial.color = fc0;
            }
        }

        if (AnimalDead)
        {
            if (AnimalRenderer.enabled)
            {
                // The fade is counted in frames, not time: from 1 in steps of 0.01 it takes about
                // 100 frames to reach zero.
                if (AnimalFadeDead > 0f) AnimalFadeDead -= 0.01f;
                float alpha1 = AnimalFadeDead;
                UnityEngine.Color fc1 = AnimalFadeMaterial.color;
                fc1.a = alpha1;
                AnimalFadeMaterial.color = fc1;

                if (AnimalFadeMaterial.color.a <= 0f)
                {
                    OurAIHumanCharacterController.TrapFadeOut();
                    AnimalOn = false;
                    AnimalDead = false;
                    AnimalBodyObj.SetActive(false);
                    AnimalObj.SetActive(false);
                }
            }
        }

        // The fade-in adds 0.05 per frame, so from 0 it takes about 20 frames before the renderer
        // gets AnimalMaterial back.
        if (!AnimalDead && !AnimalDying && AnimalFadeDead < 1f)
        {
            if (AnimalFadeDead < 1f) AnimalFadeDead += 0.05f;
            float alpha2 = AnimalFadeDead;
            UnityEngine.Color fc2 = AnimalFadeMaterial.color;
            fc2.a = alpha2;
            AnimalFadeMaterial.color = fc2;

            if (AnimalFadeMaterial.color.a >= 1f)
            {
                AnimalRenderer.material = AnimalMaterial;
            }
        }
    }

    public virtual void OnFire(UnityEngine.Vector3 HitPoint)
    {
        if (!AnimalOn) return;
        // A hit counts only if the main loop hasn't flagged the bullet as already hitting
        // something and the aimer's ray struck this animal's own rigidbody.
        if (!AnimalDead && !AnimalDying && !OurDinoMainLoop.BulletHitSomething && OurGunAimer.RayHitSomething.rigidbody == AnimalRigidbody)
        {
            UnityEngine.GameObject Hit = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(HitParticles, HitPoint, OurGunAimer.RayHitSomething.transform.rotation);
            // The particles are parented to the animal so they move with it.
            Hit.transform.parent = AnimalTransform;
            AnimalHitCount++;
            AnimalSfx.Play();
            if (AnimalHitCount >= AnimalHitCountDie)
            {
                // For example, an animal at (10, 0, 5) puts the bone start at (16, 3, 5) before
                // BoneReward is called.
                OurAIHumanCharacterController.BoneStartTransform.position = AnimalTransform.position;
                UnityEngine.Vector3 bonePosY = OurAIHumanCharacterController.BoneStartTransform.position;
                bonePosY.y = bonePosY.y + 3f;
                OurAIHumanCharacterController.BoneStartTransform.position = bonePosY;
                UnityEngine.Vector3 bonePosX = OurAIHumanCharacterController.BoneStartTransform.position;
                bonePosX.x = bonePosX.x + 6f;
                OurAIHumanCharacterController.BoneStartTransform.position = bonePosX;
                OurAIHumanCharacterController.BoneReward();
                AnimalAnimation.CrossFade("Die");
                AnimalIdle = true;
                AnimalDying = true;
                // AlwaysAnimate lets the Die clip keep playing when it is off-screen, because
                // Update waits on IsPlaying("Die") before it starts the fade.
                AnimalAnimation.cullingType = UnityEngine.AnimationCullingType.AlwaysAnimate;
                // AwardCalc is assigned just before ShotSomething runs, so the value is in place
                // for that call.
                OurDinoMainLoop.AwardCalc = XpAddValue;
                OurDinoMainLoop.ShotSomething();
            }
        }
    }
}
