/*
 * Controls one weapon model. It finds its child effects once, then, while planeIsMove is set,
 * slides the weapon out to local z -50 or in from -25 to 0 each Update. Arriving at 0, or calling
 * Reset, runs EnterEnd, which restores the prop effect, marks the plane ready and pools the
 * objects from GetLastLevelObj and GetLastBallObj. WeaponLaunc and WeaponLauncEnd pair up: the
 * first pulls the weapon back to z -2 and sets IsLaunc, and the second, only after a launch,
 * either returns it to 0 or hides the line and EX effects. The remaining methods toggle input,
 * idle/fire, shake and upgrade effects, and colour the cube mesh.
 */
using DG.Tweening;
using System.Collections;
using Newtonsoft.Json;
using System.Collections.Generic;
using UnityEngine;


public class WeaponManger : MonoBehaviour
{
    public GameObject plane;
    public GameObject Head;
    private GameObject EffectLine;
    private GameObject InputEffect;
    private GameObject ExIdleEffect;
    private GameObject ExLanuchEffect;

    public bool planeIsMove;
    private bool IsLaunc;
    private int moveNum;

    public bool IsShowInputEffect;

    private Animator animator;
    private GameObject IdleEffect;
    private GameObject FireEffect;


    private SkinnedMeshRenderer CubeMesh;

    private Vector3 InitWeaponPos;

    private GameObject CameraShakeEffect;

    private SkinnedMeshRenderer SmallCubeMesh;

    private bool IsInitSmallCubeMesh = false;
    private GameObject UpgradeEffect;
    /// <summary>
    /// At speed 50 units per second, moving out from 0 to -50 takes about one second and moving in
    /// from -25 takes half a second.
    /// </summary>
    readonly float outPoint = -50f;
    readonly float enterPoint = -25f;
    readonly float speed = 50f;
    readonly float lineHeight = 0.5f;
    /// <summary>
    /// The pull-back lasts 0.01/3 s and the return 0.01 s, so both are nearly instant.
    /// </summary>
    readonly float LauncSpeed = 0.01f;
    void Awake()
    {
        plane = transform.Find("Weapon").gameObject;
        animator = plane.GetComponent<Animator>();
        EffectLine = transform.Find("Effect_01").gameObject;
        InputEffect = transform.Find("Effect_08").gameObject;
        ExIdleEffect = plane.transform.Find("Effect_06").gameObject;
        ExLanuchEffect = plane.transform.Find("Effect_07").gameObject;
        IdleEffect = plane.transform.Find("Weapon_idle").gameObject;
        FireEffect = plane.transform.Find("Weapon_Fire").gameObject;
        CubeMesh = plane.transform.Find("cube").GetComponent<SkinnedMeshRenderer>();
        UpgradeEffect = plane.transform.Find("shengji").gameObject;
        InitSmallMesh();
        CameraShakeEffect = plane.transform.Find("Effect_14").gameObject;
        // Stored so Reset can put the weapon back at its starting local position.
        InitWeaponPos = plane.transform.localPosition;
    }

    private void InitSmallMesh()
    {
        // Box22 is looked up once and only on Weapon5; on other weapons SmallCubeMesh stays
        // unassigned, and every use is behind the same name check.
        if (!IsInitSmallCubeMesh && GetWeaponName())
        {
            SmallCubeMesh = plane.transform.Find("Box22").GetComponent<SkinnedMeshRenderer>();
            IsInitSmallCubeMesh = true;
        }
    }

    public void UpdateLine()
    {
        // FiveBezier shows the aim line; EX instead shows the EX idle effect, which hides the line
        // itself.
        if (PropManager.Instance.CurPropType == PropType.FiveBezier)
        {

            EffectLine.SetActive(true);
        }

        if (PropManager.Instance.CurPropType == PropType.EX)
        {
            ShowExIdleEffect();
        }
    }

    public void Update()
    {
        if (!planeIsMove)
        {
            return;
        }
        PlaneMove();
    }

    public void PlaneMoveOut()
    {
        EffectLine.SetActive(false);
        if (PropManager.Instance.CurPropType == PropType.EX)
        {
            HideExIdleEffect();
        }
        // moveNum 0 means moving out and 1 means moving in.
        moveNum = 0;
        planeIsMove = true;
    }

    public void PlaneMoveEnter()
    {
        moveNum = 1;
        // The entry always starts from -25, wherever the outward move stopped.
        plane.transform.localPosition = new Vector3(plane.transform.localPosition.x, plane.transform.localPosition.y, enterPoint);
        plane.SetActive(true);
        planeIsMove = true;
    }

    private void PlaneMove()
    {
        if (moveNum == 0)
        {
            SetPlaneMove(-1);
            // The position is not clamped, so it can end up to one frame's step past -50.
            if (plane.transform.localPosition.z <= outPoint)
            {
                planeIsMove = false;
            }
        }
        else
        {
            SetPlaneMove(1);
            if (plane.transform.localPosition.z >= 0)
            {
                planeIsMove = false;
                // EnterEnd runs only at the end of the inward move.
                EnterEnd();
            }
        }
    }

    private void SetPlaneMove(float dir)
    {

        // HideEX runs only for exactly -1 and ShowEX for any other direction, once per frame for
        // the whole move.
        if ((int)dir == -1)
        {
            EffectLine.SetActive(false);
            SingtonTemplet<LevelModel>.Instance.levelManager.HideEX();
        }
        else
        {
            SingtonTemplet<LevelModel>.Instance.levelManager.ShowEX();
        }
        // Step = deltaTime × 50 × dir; at 60 fps that is about 0.83 units per frame.
        plane.transform.localPosition = new Vector3(plane.transform.localPosition.x, plane.transform.localPosition.y, plane.transform.localPosition.z + Time.deltaTime * speed * dir);
    }

    private void EnterEnd()
    {
        UpdateLine();
        SingtonTemplet<LevelModel>.Instance.PlaneIsReady = true;
        // The last level object and ball are pooled only when tempLevelObjList is not empty.
        if (SingtonTemplet<LevelModel>.Instance.tempLevelObjList.Count > 0)
        {
            SingtonTemplet<GameObjectPoolManager>.Instance.RemoveGameObject(PoolConfig.R_LevelObjPool,
            SingtonTemplet<LevelModel>.Instance.GetLastLevelObj());
            SingtonTemplet<GameObjectPoolManager>.Instance.RemoveGameObject(PoolConfig.R_BallPool,
            SingtonTemplet<LevelModel>.Instance.GetLastBallObj());
        }
        SingtonTemplet<LevelModel>.Instance.levelManager.SetExIsInit(true);
    }

    /// <summary>
    /// Skips the slide: it jumps to the starting position and runs the same arrival steps.
    /// </summary>
    public void Reset()
    {
        planeIsMove = false;
        plane.transform.localPosition = InitWeaponPos;
        plane.SetActive(true);
        EnterEnd();
    }

    private void HandleEaseFunction(float time, float duration, float overshootOrAmplitude, float period)
    {

    }
    public void WeaponLaunc()
    {
        IsLaunc = true;
        // UpdateLine runs when the pull-back completes, so the line or EX effect comes back.
        plane.transform.DOLocalMoveZ(-2f, LauncSpeed / 3).SetEase(Ease.Linear).onComplete += UpdateLine;

    }

    public void WeaponLauncEnd(bool isend)
    {
        // Nothing happens unless WeaponLaunc ran since the last end, so repeated ends do nothing.
        if (!IsLaunc)
        {
            return;
        }
        // With isend false the weapon returns to z 0 and its effects are restored; with true it
        // stays put and the line and EX effects are hidden.
        if (!isend)
        {


            IsLaunc = false;
            plane.transform.DOLocalMoveZ(0, LauncSpeed).SetEase(Ease.Linear).onComplete += UpdateLine;
        }
        else
        {
            EffectLine.SetActive(false);
            if (PropManager.Instance.CurPropType == PropType.EX)
            {
                HideExIdleEffect();
            }
            IsLaunc = false;
        }
    }

    public void ShowInputEffect()
    {
        if (GuideConfig.IsHaveGuide)
        {
            return;
        }
        // The flag blocks re-showing until HideInputEffect clears it; HideInputEffectObj hides the
        // object but keeps the flag, so this method stays blocked.
        if (IsShowInputEffect)
        {
            return;
        }
        IsShowInputEffect = true;
        InputEffect.SetActive(true);
    }

    public void HideInputEffect()
    {
        InputEffect.SetActive(false);
        IsShowInputEffect = false;
    }

    public void HideInputEffectObj()
    {
        InputEffect.SetActive(false);
    }

    public void ShowExIdleEffect()
    {
        EffectLine.SetActive(false);
        ExIdleEffect.SetActive(true);
    }

    public void HideExIdleEffect()
    {
        ExIdleEffect.SetActive(false);
        HideExLanuchEffect();
    }

    public void ShowExLanuchEffect()
    {
        EffectLine.SetActive(false);
        ExLanuchEffect.SetActive(true);
    }

    public void HideExLanuchEffect()
    {
        ExLanuchEffect.SetActive(false);
    }

    public void ShowIdleAnimator()
    {
        FireEffect.SetActive(false);
        IdleEffect.SetActive(true);
        animator.SetTrigger("Idle");
    }
    public void ShowFireAnimator()
    {
        IdleEffect.SetActive(false);
        FireEffect.SetActive(true);
        animator.SetTrigger("Fire");
    }

    public void UpdateCubeMeshColor()
    {
        if (SingtonTemplet<LevelTypeManager>.Instance.CurLevelType == LevelType.Special)
        {
            // Config RGB values in 0–255 are divided by 255; e.g. 128 gives about 0.502.
            ConfigModel.LevelColor LevelColor = SingtonTemplet<JsonManager>.Instance.GetLevelColorData(SingtonTemplet<JsonManager>.Instance.GetSpecialLevelColorId(SingtonTemplet<LevelModel>.Instance.CurTotalLevelId));
            CubeMesh.material.color = new UnityEngine.Color(LevelColor.ColorR / 255f, LevelColor.ColorG / 255f, LevelColor.ColorB / 255f);
            if (GetWeaponName())
            {
                InitSmallMesh();
                // The small mesh copies the cube colour after the cube's own colour is set.
                SmallCubeMesh.material.color = CubeMesh.material.color;
            }
        }
        else
        {
            SingtonTemplet<LevelModel>.Instance.SetColorToObj(CubeMesh);
            if (GetWeaponName())
            {
                InitSmallMesh();
                SmallCubeMesh.material.color = CubeMesh.material.color;
            }
        }

    }

    public void ShowCameraShakeEffect()
    {
        CameraShakeEffect.SetActive(true);
        // The hide delay is the particle length read when the effect is shown.
        StartCoroutine(WaitShakeEffectEnd(ParticleManager.ParticleSystemLength(CameraShakeEffect.transform)));
    }

    IEnumerator WaitShakeEffectEnd(float time)
    {
        yield return new UnityEngine.WaitForSeconds(time);
        CameraShakeEffect.SetActive(false);

    }

    private bool GetWeaponName()
    {
        // WeaponModel names each instance after its prefab, so this check follows which prefab was
        // loaded.
        if (gameObject.name == "Weapon5")
        {
            return true;
        }
        return false;
    }

    public void ShowUpgradeEffect()
    {
        UpgradeEffect.SetActive(true);
        StartCoroutine(WaitUpgradeEnd());
    }

    IEnumerator WaitUpgradeEnd()
    {
        // Hides the upgrade effect once its particle length has passed.
        yield return new WaitForSeconds(ParticleManager.ParticleSystemLength(UpgradeEffect.transform));
        UpgradeEffect.SetActive(false);
    }
}
