/*
 * Runs the EX charge meter button. ExAdd grows the top Image's fillAmount by EXSingle/160 once the
 * level reaches EXUnLockLevel, and a full meter pulses and shows an effect until it is clicked. A
 * click disables input and starts a camera shake whose callback enters EX mode. From then on
 * Update drains the fill by elapsed real time over EXTotalUseTime and reports the remaining
 * seconds to BattleUI, and an empty meter stops the EX effects and resets. On the unlock level
 * itself a lock graphic first wobbles, then bursts away; SetInfo must supply BattleUI before a
 * click or a full meter reaches it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using ConfigModel;

public class EXUI : MonoBehaviour
{
    /// <summary>
    /// Divisor for each charge step: with EXSingle of 16, ten ExAdd calls reach a full meter.
    /// </summary>
    private readonly float Total = 160f;
    private bool IsEXStart = false;
    private float EXStartTime;
    public Image EXSlider;
    private GameObject EXIcon;
    private Button Use;
    private RectTransform rect;
    private Vector3 InitPos;
    private BattleUI battleUI;
    private float CurUseTime;
    private GameObject FullEffect;
    public GameObject EXTitle;
    private Transform ProcessEffect;
    /// <summary>
    /// The progress effect sits at y = -90 + (fill - 0.1) * 220, so fill 0.1 puts it at -90 and
    /// fill 0.6 at 20.
    /// </summary>
    private readonly float InitEXEffectHeigh = -90;
    private readonly float ChangeEXEffectHeigh = 220;
    private float InitEXSliderHeigh;
    private RectTransform Rect;
    private bool IsScale;
    private GameObject EXSock;
    private Vector3 RightRotateValue = new Vector3(0, 0, -20);
    private Vector3 LeftRotateValue = new Vector3(0, 0, 20);
    public Image EXSliderEffectBG;
    public GameObject EXUnlockEffect;
    private bool IsEXGuide = false;
    /// <summary>
    /// Counts wobble swings; LeftRotate ends the wobble once this reaches 7, which gives four right
    /// and three left swings.
    /// </summary>
    private int index = 0;
    /// <summary>
    /// Seconds Update waits, once the wobble is armed, before the first swing.
    /// </summary>
    private float TotalStartTime = 0.5f;
    private bool IsStartEXEffectTime = false;
    private readonly float time = 0.05f;
    private float InitStartTime;
    private void Awake()
    {
        EXSlider = transform.Find("top").GetComponent<Image>();
        EXIcon = transform.Find("ExIcon").gameObject;
        Use = transform.GetComponent<Button>();
        rect = transform.GetComponent<RectTransform>();
        Use.onClick.AddListener(OnClickUse);
        InitPos = transform.localPosition;
        FullEffect = transform.Find("Effect_22").gameObject;
        ProcessEffect = transform.Find("Effect_23");
        InitEXSliderHeigh = EXSlider.GetComponent<RectTransform>().sizeDelta.y;
        Rect = GetComponent<RectTransform>();
        EXSock = transform.Find("BGSock").gameObject;
        EXTitle = transform.Find("Text").gameObject;
        // ExReset puts the meter at its start position before the lock state is chosen from the
        // current level.
        ExReset();
        ShowEXSockState();
    }

    public void SetInfo(BattleUI battle)
    {
        battleUI = battle;
    }
    public void ExReset()
    {
        ShowEXUIEnd();
        // A full meter keeps its charge, and the early return also leaves position, IsEXStart and
        // the progress effect as they are.
        if (EXSlider != null && EXSlider.fillAmount >= 1) return;
        // The fill is cleared only while the EX prop type is set, so a partial charge survives
        // other resets.
        if (SingtonTemplet<PropManager>.Instance.CurPropType == PropType.EX)
        {
            EXSlider.fillAmount = 0;
        }
        IsEXStart = false;
        transform.localPosition = InitPos;
        // Coroutines cannot start on an inactive object, so the delayed prop reset is skipped when
        // this or its parent is hidden.
        if (gameObject.activeSelf && transform.parent.gameObject.activeSelf)
        {
            StartCoroutine(WaitEXTime());
        }
        if (ProcessEffect != null)
        {
            ProcessEffect.gameObject.SetActive(false);
        }
    }
    public void PauseReturnGameReset()
    {
        transform.localPosition = InitPos;
        transform.gameObject.SetActive(true);
    }
    IEnumerator WaitEXTime()
    {
        // After one second the prop type drops back to None, ending the EX prop state set on
        // click.
        yield return new WaitForSeconds(1);
        SingtonTemplet<PropManager>.Instance.SetPropType(PropType.None);
    }
    void ExInit()
    {
        // Guarded so a second call while running neither restarts the clock nor zeroes the
        // countdown.
        if (!IsEXStart)
        {
            EXStartTime = UnityEngine.Time.realtimeSinceStartup;
            CurUseTime = 0;
            IsEXStart = true;
        }
    }
    /// <summary>
    /// 增加EX
    /// </summary>
    public void ExAdd()
    {
        // No charge before the unlock level or while the power state is on.
        if (SingtonTemplet<LevelModel>.Instance.CurTotalLevelId < SingtonTemplet<LevelModel>.Instance.EXUnLockLevel) return;
        if(SingtonTemplet<PowerModel>.Instance.IsPower) return;
        EXSlider.fillAmount += (SingtonTemplet<LevelModel>.Instance.EXSingle / Total);
        if (EXSlider.fillAmount >= 1)
        {
            EXSlider.fillAmount = 1;
            // The first time the meter fills, the guide shows and IsEXGuide lets ShowEXUIEnd bring
            // it back after the meter slides in again.
            if (!GuideConfig.GetGuideState(GuideConfig.EXFirstAchieve))
            {
                IsEXGuide = true;
                battleUI.ShowEXGuide();
            }
        } 
        UpdatePorcessEffectPos();
    }
    void ExUse(float curusetime)
    {
        // Subtracts only the real time since the previous call, then moves the mark to now; with
        // EXTotalUseTime 10, a 0.02-second frame removes 0.002 of fill.
        EXSlider.fillAmount -= (curusetime / SingtonTemplet<LevelModel>.Instance.EXTotalUseTime);
        EXStartTime = UnityEngine.Time.realtimeSinceStartup;
        if (EXSlider.fillAmount <= 0)
        {
            EXSlider.fillAmount = 0;
            // 技能结束音效
            AudioManager.StopAudioEffectC();
            SingtonTemplet<LevelModel>.Instance.levelManager.ExStop = true;
            SingtonTemplet<LevelModel>.Instance.levelManager.HideWeaponEffect();
            SingtonTemplet<LevelModel>.Instance.levelManager.HideExIdleEffect();
            ExReset();
            battleUI.HideEXTime();
        }
    }
    /// <summary>
    /// 设置EX是否开始
    /// </summary>
    /// <param name="isStart"></param>
    public void SetEXIsStart(bool isStart)
    {
        // Restarting moves the mark to now so the time spent stopped is not drained.
        if (isStart)
        {
            EXStartTime = UnityEngine.Time.realtimeSinceStartup;
        }
        IsEXStart = isStart;
    }
    void OnClickUse()
    {
        if (SingtonTemplet<LevelModel>.Instance.IsFail) return;
        // Before the unlock level a prompt shows, but the click still goes on to the fill check.
        if (SingtonTemplet<LevelModel>.Instance.CurTotalLevelId < SingtonTemplet<LevelModel>.Instance.EXUnLockLevel)
        {
            battleUI.ShowEXSockPrompt();
        }
        if (EXSlider.fillAmount < 1) return;
        // 技能开启音效
        AudioManager.PlayAudioEffectB(AudioConfig.UseEX);
        battleUI.HideEXGuide();
        // Clearing IsScale ends the pulse loop at its next step, which snaps the scale back to
        // one.
        IsScale = false;
        FullEffect.gameObject.SetActive(false);
        SingtonTemplet<PropManager>.Instance.SetPropType(PropType.EX);
        // Input stays off through the shake; EX mode begins only in CameraShakeEnd.
        SingtonTemplet<LevelModel>.Instance.levelManager.EventSystemState(false);
        SingtonTemplet<LevelModel>.Instance.levelManager.ShowCameraShake(CameraShakeEnd, 1);
    }
    void CameraShakeEnd()
    {
        SingtonTemplet<LevelModel>.Instance.IsEnterEXState = true;
        SingtonTemplet<LevelModel>.Instance.levelManager.ExStop = false;
        SingtonTemplet<LevelModel>.Instance.levelManager.ShowExIdleEffect();
        battleUI.ShowEXTime(SingtonTemplet<LevelModel>.Instance.EXTotalUseTime);
        // ExInit starts the drain clock that Update consumes each frame.
        ExInit();
        StartCoroutine(SingtonTemplet<LevelModel>.Instance.levelManager.ShowEXHit(0f));
    }
    // Update is called once per frame
    void Update()
    {
        // Counts scaled time up to the wobble start, then fires RightRotate once and disarms.
        if (IsStartEXEffectTime)
        {
            InitStartTime += Time.deltaTime;
            if (InitStartTime >= TotalStartTime)
            {
                InitStartTime = 0;
                IsStartEXEffectTime = false;
                RightRotate();
            }
        }
        if (!IsEXStart) return;
        ExUse(UnityEngine.Time.realtimeSinceStartup - EXStartTime);
        CurUseTime += Time.deltaTime;
        // Remaining seconds are EXTotalUseTime minus accumulated frame time: with 10 and 3.5 used,
        // 6.5 is shown.
        battleUI.UpdateEXTime(SingtonTemplet<LevelModel>.Instance.EXTotalUseTime - CurUseTime);
    }
    /// <summary>
    /// 显示EXUI
    /// </summary>
    public void ShowEXUI()
    {
        // Slides to x 0 over 1.5 seconds, then ShowEXUIEnd may reshow a pending first-fill guide.
        rect.DOLocalMoveX(0, 1.5f).onComplete += ShowEXUIEnd;
    }
    void ShowEXUIEnd()
    {
        // Reshows only when this meter raised the guide, it is not yet recorded as done and the
        // level is not Special.
        if (IsEXGuide == true && !GuideConfig.GetGuideState(GuideConfig.EXFirstAchieve) && SingtonTemplet<LevelTypeManager>.Instance.CurLevelType != LevelType.Special)
        {
            battleUI.TempShowEXGuide();
        }
    }
    // 隐藏EXUI
    public void HideEXUI()
    {
        // The guide is hidden first, then the meter slides out to x 300 over 1.5 seconds.
        battleUI.TempHideEXGuide();
        rect.DOLocalMoveX(300, 1.5f);
    }
    void UpdatePorcessEffectPos()
    {
        // The progress effect shows only for fill in [0.1, 1).
        if (EXSlider.fillAmount >= 0.1f && EXSlider.fillAmount<1)
        {
            Debug.Log(InitEXEffectHeigh + (EXSlider.fillAmount - 0.1f) * ChangeEXEffectHeigh);
            ProcessEffect.transform.localPosition = new Vector3(0, InitEXEffectHeigh + (EXSlider.fillAmount-0.1f)*ChangeEXEffectHeigh, 0);
            // Width peaks at 1.0 at half fill: fill 0.3 gives 0.8, and fill 0.8 gives 2 - 1.3 =
            // 0.7.
            if (EXSlider.fillAmount <= 0.5)
            {
                ProcessEffect.transform.localScale = new Vector3(0.5f+EXSlider.fillAmount, 1, 1);
            }
            else
            {
                ProcessEffect.transform.localScale = new Vector3(2 - (0.5f + EXSlider.fillAmount), 1, 1);
            }
            ProcessEffect.gameObject.SetActive(true);
        }
        else
        {
            ProcessEffect.gameObject.SetActive(false);
        }
        if (EXSlider.fillAmount >= 1)
        {
            IsScale = true;
            FullEffect.gameObject.SetActive(true);
            ScaleBig();
        }
    }
    /// <summary>
    /// ScaleBig and ScaleSmall call each other through tween callbacks, growing to 1.1 and back to
    /// 1 in half-second tweens while IsScale holds.
    /// </summary>
    void ScaleBig()
    {
        if (IsScale)
        {
            Rect.DOScale(1.1f, 0.5f).SetEase(Ease.InOutSine).onComplete += ScaleSmall;
        }
        else
        {
            Rect.transform.localScale = Vector3.one;
        }
    }
    void ScaleSmall()
    {
        if (IsScale)
        {
            Rect.DOScale(1, 0.5f).SetEase(Ease.InOutSine).onComplete += ScaleBig;
        }
        else
        {
            Rect.transform.localScale = Vector3.one;
        }
    }
    public void ShowEXSockState()
    {
        if (EXSlider != null && EXSock != null)
        {
            if (SingtonTemplet<LevelModel>.Instance.CurTotalLevelId >= SingtonTemplet<LevelModel>.Instance.EXUnLockLevel)
            {
                // 第一次解锁EX条的条件
                if (SingtonTemplet<LevelModel>.Instance.CurTotalLevelId == SingtonTemplet<LevelModel>.Instance.EXUnLockLevel && !SingtonTemplet<LevelModel>.Instance.EXIsInitScok)
                {
                    // Armed only once: IsStartEXEffectTime starts the wobble, and EXIsInitScok
                    // sends later visits to this level down the unlocked branch.
                    EXSock.SetActive(true);
                    EXTitle.SetActive(false);
                    EXIcon.SetActive(false);
                    IsStartEXEffectTime = true;
                    SingtonTemplet<LevelModel>.Instance.EXIsInitScok = true;
                }
                else
                {
                    EXSock.SetActive(false);
                    EXTitle.SetActive(true);
                    EXIcon.SetActive(true); 
                }
            }
            else
            {
                // Below the unlock level the lock covers the title and icon.
                EXSock.SetActive(true);
                EXTitle.SetActive(false);
                EXIcon.SetActive(false);
            }
        }
    }
    void EXSliderEffect()
    {
        EXSliderEffectBG.gameObject.SetActive(true);
        EXUnlockEffect.SetActive(true);
        EXSock.SetActive(false);
        // The background doubles in size and fades out over one second; EXSliderEffectEnd then
        // restores it.
        EXSliderEffectBG.transform.DOScale(2, 1).onComplete+= EXSliderEffectEnd;
        EXSliderEffectBG.DOFade(0, 1);
    }

    void EXSliderEffectEnd()
    {
        EXSock.SetActive(false);
        EXTitle.SetActive(true);
        EXIcon.SetActive(true);
        EXSliderEffectBG.gameObject.SetActive(false);
        // Alpha 0.39 and unit scale are put back so the burst can run again from the same start.
        EXSliderEffectBG.DOFade(0.39f, 0.1f);
        EXSliderEffectBG.transform.localScale = Vector3.one;
        EXUnlockEffect.SetActive(false);
    }
    void RightRotate()
    {
        index++;
        Rect.transform.DORotate(RightRotateValue,time).onComplete += LeftRotate;
        // Each of the seven swings grows the lock by about 0.0714, about 0.5 in all.
        EXSock.transform.DOScale(EXSock.transform.localScale.x +0.0714285749f, time);
    }
    void LeftRotate()
    {
        if (index < 7)
        {
            index++;
            Rect.transform.DORotate(LeftRotateValue, time).onComplete += RightRotate;
            EXSock.transform.DOScale(EXSock.transform.localScale.x + 0.0714285749f, time);
        }
        else
        {
            index = 0;
            // The rotation is zeroed before the burst so the meter ends upright.
            Rect.GetComponent<RectTransform>().eulerAngles= Vector3.zero;
            EXSliderEffect();
        }
    }
}
