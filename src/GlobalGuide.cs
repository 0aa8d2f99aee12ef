/*
 * Shows one-time tutorial overlays on chosen levels. Each Show method checks the total level id
 * and level index from LevelModel and a per-guide flag in GuideConfig. It then turns the overlay
 * on, records the flag at once, and starts a one-second coroutine that reveals either a fading
 * click prompt or a pointing hand with its button. Prompt guides close when their full panel is
 * clicked, but only after the prompt has appeared, because IsClick gates every dismiss handler;
 * they also raise and clear GuideConfig.IsGuide. The cultivate and welfare guides are chains:
 * their buttons forward to SynthesisUI or WelfareUI, and the public Close methods hide one step,
 * move the shared rect highlight and open the next step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using CultureUI;

public class GlobalGuide : MonoBehaviour
{
    /// <summary>
    /// Reassigned from UIManager on every cultivate click, so any inspector value is replaced
    /// before it is used.
    /// </summary>
    public SynthesisUI synthesisUI;
    /// <summary>
    /// Gap added above the highlight circle's radius for the guide text object; GetHeight adds it
    /// to the radius read from CircleGuidanceController.
    /// </summary>
    private readonly float PromptHeight = 294.4f;
    /// <summary>
    /// Same idea for the fading click prompt, which sits lower: with radius 100 it lands at 271.4,
    /// against 394.4 for the guide text.
    /// </summary>
    private readonly float ClickPromptHeigh = 171.4f;


    #region 界面组件
    [SerializeField] private GameObject BlackChangeSpeed;
    [SerializeField] private Button BlackChangeSpeedPanel;

    [SerializeField] private GameObject BlackChange;
    [SerializeField] private Button BlackChangePanel;

    [SerializeField] private GameObject BlackMoreLayer;
    [SerializeField] private Button BlackMoreLayerPanel;

    [SerializeField] private GameObject ShowWrite;
    [SerializeField] private Button ShowWritePanel;

    /// <summary>
    /// All three cultivate steps share CultivateClickPanel, whose RectGuidanceController offsets
    /// are rewritten between steps to point at the next target.
    /// </summary>
    [SerializeField] private GameObject CultivateClick1;
    [SerializeField] private GameObject CultivateClick2;
    [SerializeField] private GameObject CultivateClick3;
    [SerializeField] private Button CultivateClickPanel;
    [SerializeField] private GameObject CultivateClickPanelHand1;
    [SerializeField] private GameObject CultivateClickPanelHand2;
    [SerializeField] private GameObject CultivateClickPanelHand3;
    [SerializeField] private Button CultivateClickPanelBtn1;
    [SerializeField] private Button CultivateClickPanelBtn2;
    [SerializeField] private Button CultivateClickPanelBtn3;

    /// <summary>
    /// WelfareClick, WelfareHand and WelfareBtn1 make up step one, and WelfareClick1, WelfareHand1
    /// and WelfareBtn2 make up step two; both steps reuse WelfareClickPanel.
    /// </summary>
    [SerializeField] private GameObject WelfareClick;
    [SerializeField] private GameObject WelfareClick1;
    [SerializeField] private GameObject WelfareHand;
    [SerializeField] private GameObject WelfareHand1;
    [SerializeField] private Button WelfareBtn1;
    [SerializeField] private Button WelfareBtn2;
    [SerializeField] private GameObject WelfareClickPanel;

    [SerializeField] private GameObject OrangeDiamond;
    [SerializeField] private Button OrangeDiamondPanel;

    /// <summary>
    /// One Text serves all five prompt guides; GetHeight moves it to each guide's height before it
    /// is shown.
    /// </summary>
    [SerializeField] private Text ClickPrompt;
    #endregion
    /// <summary>
    /// Set only by ShowClickPrompt after the one-second delay and cleared by every dismiss handler;
    /// while it is false, clicks on a prompt panel are ignored.
    /// </summary>
    private bool IsClick;
    /// <summary>
    /// Listeners are added once here. The panel buttons close their own guide, while the cultivate
    /// and welfare buttons only forward to other UI forms.
    /// </summary>
    private void Awake()
    {
        BlackChangeSpeedPanel.onClick.AddListener(OnClickBlackChangeSpeedPanel);
        OrangeDiamondPanel.onClick.AddListener(OnClickOrangeDiamondPanel);
        ShowWritePanel.onClick.AddListener(OnClickShowWritePanel);
        BlackMoreLayerPanel.onClick.AddListener(OnClickBlackMoreLayerPanel);
        BlackChangePanel.onClick.AddListener(OnClickBlackChangePanel);

        CultivateClickPanelBtn1.onClick.AddListener(OnClickCultivateClickPanelBtn1);
        CultivateClickPanelBtn2.onClick.AddListener(OnClickCultivateClickPanelBtn2);
        CultivateClickPanelBtn3.onClick.AddListener(OnClickCultivateClickPanelBtn3);

        WelfareBtn1.onClick.AddListener(OnClickWelfareBtn1);
        WelfareBtn2.onClick.AddListener(OnClickWelfareBtn2);
    }
    //黑色数字速字引导
    private void OnClickBlackChangeSpeedPanel()
    {
        // Returns early during the one-second wait before the prompt shows, so neither a player
        // click nor GuideState closes the panel then.
        if (!IsClick)
        {
            return;
        }
        ClickPrompt.gameObject.SetActive(false);
        BlackChangeSpeed.SetActive(false);
        BlackChangeSpeedPanel.gameObject.SetActive(false);
        IsClick = false;
        // Clears the flag that ShowClickPrompt raised while this panel was up.
        GuideConfig.IsGuide = false;
    }
    //橙色钻石引导
    private void OnClickOrangeDiamondPanel()
    {
        if (!IsClick)
        {
            return;
        }
        // Same sequence as the speed guide: hide the prompt, overlay and panel, then reset both
        // flags.
        ClickPrompt.gameObject.SetActive(false);
        OrangeDiamond.SetActive(false);
        OrangeDiamondPanel.gameObject.SetActive(false);
        IsClick = false;
        GuideConfig.IsGuide = false;
    }
    //显示文字提示引导
    private void OnClickShowWritePanel()
    {
        if (!IsClick)
        {
            return;
        }
        ClickPrompt.gameObject.SetActive(false);
        ShowWrite.SetActive(false);
        ShowWritePanel.gameObject.SetActive(false);
        IsClick = false;
        GuideConfig.IsGuide = false;
    }
    //黑色数字显示多层引导
    private void OnClickBlackMoreLayerPanel()
    {
        if (!IsClick)
        {
            return;
        }
        ClickPrompt.gameObject.SetActive(false);
        BlackMoreLayer.SetActive(false);
        BlackMoreLayerPanel.gameObject.SetActive(false);
        IsClick = false;
        GuideConfig.IsGuide = false;
    }
    //黑色数字变化引导
    private void OnClickBlackChangePanel()
    {
        if (!IsClick)
        {
            return;
        }
        ClickPrompt.gameObject.SetActive(false);
        BlackChange.SetActive(false);
        BlackChangePanel.gameObject.SetActive(false);
        IsClick = false;
        GuideConfig.IsGuide = false;
    }

    //培养点击引导1
    private void OnClickCultivateClickPanelBtn1()
    {
        // The form is looked up from UIManager on each click rather than taken from the serialized
        // field.
        synthesisUI = UIManager.Instance.GetUIForm<SynthesisUI>((int)UIFormId.SynthesisUI);
        synthesisUI.OnClickAttributeBuyBtn();
    }
    //培养点击引导2
    private void OnClickCultivateClickPanelBtn2()
    {
        synthesisUI = UIManager.Instance.GetUIForm<SynthesisUI>((int)UIFormId.SynthesisUI);
        // Passes 1 to OnClickAttributeBtn, unlike the other two steps, which call the buy handler.
        synthesisUI.OnClickAttributeBtn(1);
    }
    //培养点击引导3
    private void OnClickCultivateClickPanelBtn3()
    {
        synthesisUI = UIManager.Instance.GetUIForm<SynthesisUI>((int)UIFormId.SynthesisUI);
        // SetWelfare runs before the buy call, so the buy handler runs after whatever SetWelfare
        // changes.
        synthesisUI.SetWelfare();
        synthesisUI.OnClickAttributeBuyBtn();
    }
    /// <summary>
    /// Each step closes only while it is up, its button showing for the player. Step 1 moves the
    /// shared rect highlight by (100, 80) for the next target before opening step 2, so the new
    /// offsets are in place when the panel reappears.
    /// </summary>
    public void CloseCultivatePanel1()
    {
        // The button becomes active only after ShowCultivateHand1's delay, so a call during the
        // first second does nothing.
        if(SingtonTemplet<LevelModel>.Instance.CurTotalLevelId == 7 && SingtonTemplet<LevelModel>.Instance.CurLevelIndex == 1 &&
        CultivateClickPanelBtn1.gameObject.activeSelf)
        {
            CultivateClick1.SetActive(false);
            CultivateClickPanel.gameObject.SetActive(false);
            CultivateClickPanelHand1.SetActive(false);
            CultivateClickPanelBtn1.gameObject.SetActive(false);
            CultivateClickPanel.GetComponent<RectGuidanceController>()._targetOffsetX = 100;
            CultivateClickPanel.GetComponent<RectGuidanceController>()._targetOffsetY = 80;
            // ShowCultivateClick2 checks its own GuideConfig flag, so if step 2 was already
            // recorded the panel stays hidden after this close.
            ShowCultivateClick2();
        }
    }
    /// <summary>
    /// Mirrors step 1 for the next target: the offsets become (180, 70) before step 3 opens.
    /// </summary>
    public void CloseCultivatePanel2()
    {
        if (SingtonTemplet<LevelModel>.Instance.CurTotalLevelId == 7 && SingtonTemplet<LevelModel>.Instance.CurLevelIndex == 1 &&
        CultivateClickPanelBtn2.gameObject.activeSelf)
        {
            CultivateClick2.SetActive(false);
            CultivateClickPanel.gameObject.SetActive(false);
            CultivateClickPanelHand2.SetActive(false);
            CultivateClickPanelBtn2.gameObject.SetActive(false);
            CultivateClickPanel.GetComponent<RectGuidanceController>()._targetOffsetX = 180;
            CultivateClickPanel.GetComponent<RectGuidanceController>()._targetOffsetY = 70;
            ShowCultivateClick3();
        }
    }
    /// <summary>
    /// Last cultivate step: it hides everything, opens nothing further and leaves the offsets at
    /// (180, 70).
    /// </summary>
    public void CloseCultivatePanel3()
    {
        if (SingtonTemplet<LevelModel>.Instance.CurTotalLevelId == 7 && SingtonTemplet<LevelModel>.Instance.CurLevelIndex == 1 &&
        CultivateClickPanelBtn3.gameObject.activeSelf)
        {
            CultivateClick3.SetActive(false);
            CultivateClickPanel.gameObject.SetActive(false);
            CultivateClickPanelHand3.SetActive(false);
            CultivateClickPanelBtn3.gameObject.SetActive(false);
        }
    }

    //福利点击引导1
    private void OnClickWelfareBtn1()
    {
        synthesisUI = UIManager.Instance.GetUIForm<SynthesisUI>((int)UIFormId.SynthesisUI);
        // Step one of the welfare chain forwards to SynthesisUI's welfare button handler.
        synthesisUI.OnClickWelfareBtn();
    }

    //福利点击引导2
    private void OnClickWelfareBtn2()
    {
        // Step two targets WelfareUI rather than SynthesisUI, fetched from UIManager the same way.
        WelfareUI welfareUI = UIManager.Instance.GetUIForm<WelfareUI>((int)UIFormId.WelfareUI);
        welfareUI.OnClickGetBtnGuide();
    }
    
    /// <summary>
    /// Unlike the cultivate chain, this is gated by the recorded GuideConfig flag, not by the
    /// button's visibility. That flag is set as soon as ShowWelfareClick runs, so the check passes
    /// even before the hand appears.
    /// </summary>
    public void CloseWelfarePanel()
    {
        if (SingtonTemplet<LevelModel>.Instance.CurTotalLevelId == 8 && SingtonTemplet<LevelModel>.Instance.CurLevelIndex == 1 &&
        GuideConfig.GetGuideState(GuideConfig.WelfareClick))
        {
            WelfareClick.SetActive(false);
            WelfareClickPanel.gameObject.SetActive(false);
            WelfareHand.SetActive(false);
            WelfareBtn1.gameObject.SetActive(false);
            // GetImg is set to GetImg2 before step two, so later readers of GuideConfig.GetImg get
            // the step-two value.
            GuideConfig.GetImg = GuideConfig.GetImg2;
            // Only the X offset changes, to 200; the Y offset keeps the value the panel already
            // had.
            WelfareClickPanel.GetComponent<RectGuidanceController>()._targetOffsetX = 200;
            ShowWelfareClick2();
        }
    }
    /// <summary>
    /// Closes the last welfare step; nothing further is chained.
    /// </summary>
    public void CloseWelfarePanel2()
    {
        if (SingtonTemplet<LevelModel>.Instance.CurTotalLevelId == 8 && SingtonTemplet<LevelModel>.Instance.CurLevelIndex == 1 &&
        GuideConfig.GetGuideState(GuideConfig.WelfareClick1))
        {
            WelfareClick1.SetActive(false);
            WelfareClickPanel.gameObject.SetActive(false);
            WelfareHand1.SetActive(false);
            WelfareBtn2.gameObject.SetActive(false);
        }
    }
    #region 公用方法
    //显示黑色数字速字引导
    public void ShowBlackChangeSpeed()
    {
        // Shown only on level 2, index 1, and only while its GuideConfig flag is unset.
        if(SingtonTemplet<LevelModel>.Instance.CurTotalLevelId == 2 && SingtonTemplet<LevelModel>.Instance.CurLevelIndex == 1 &&
        !GuideConfig.GetGuideState(GuideConfig.BlackChangeSpeed))
        {
            // Positions are set before activation, so the overlay does not appear at its old
            // height first.
            GetHeight(BlackChangeSpeedPanel.gameObject, BlackChangeSpeed, ClickPrompt.gameObject);
            BlackChangeSpeed.SetActive(true);
            BlackChangeSpeedPanel.gameObject.SetActive(true);
            StartCoroutine(WaitEffect(ShowClickPrompt));
            // The flag is recorded now, not when the prompt appears, so IsHaveShowBlackChangeSpeed
            // returns false at once and a second call during the wait does nothing.
            GuideConfig.SetGuideState(GuideConfig.BlackChangeSpeed);
        }            
    }
    //是否显示黑色数字速字引导
    public bool IsHaveShowBlackChangeSpeed()
    {
        // True only on level 2, index 1 while the guide is unrecorded; on level 2, index 2 it is
        // false whatever the flag says.
        if (SingtonTemplet<LevelModel>.Instance.CurTotalLevelId == 2 && SingtonTemplet<LevelModel>.Instance.CurLevelIndex == 1)
        {
            if (!GuideConfig.GetGuideState(GuideConfig.BlackChangeSpeed))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        return false;
    }
    //显示文字提示
    private void ShowClickPrompt()
    {
        ClickPrompt.gameObject.SetActive(true);
        // The fade loop of an earlier guide is dropped, so one loop sets the prompt's alpha.
        ClickPrompt.DOKill();
        ClickPromptFade();       
        IsClick = true;
        // IsGuide is raised if any prompt panel is still active when the delayed call runs; if all
        // five are hidden, the flag keeps its current value.
        if (BlackChangeSpeedPanel.gameObject.activeSelf)
        {
            GuideConfig.IsGuide = true;
        }
        if(BlackChangePanel.gameObject.activeSelf)
        {
            GuideConfig.IsGuide = true;
        }
        if(BlackMoreLayerPanel.gameObject.activeSelf)
        {
            GuideConfig.IsGuide = true;
        }
        if(ShowWritePanel.gameObject.activeSelf)
        {
            GuideConfig.IsGuide = true;
        }
        if(OrangeDiamondPanel.gameObject.activeSelf)
        {
            GuideConfig.IsGuide = true;
        }
        
    }

    /// <summary>
    /// Dismisses whichever prompt guides are active, clearing IsHaveGuide for each one found; the
    /// cultivate and welfare chains are untouched.
    /// </summary>
    public void GuideState()
    {
        if (BlackChangeSpeedPanel.gameObject.activeSelf)
        {
            GuideConfig.IsHaveGuide = false;
            OnClickBlackChangeSpeedPanel();
        }
        if (BlackChangePanel.gameObject.activeSelf)
        {
            GuideConfig.IsHaveGuide = false;
            OnClickBlackChangePanel();
        }
        if (BlackMoreLayerPanel.gameObject.activeSelf)
        {
            GuideConfig.IsHaveGuide = false;
            OnClickBlackMoreLayerPanel();
        }
        if (ShowWritePanel.gameObject.activeSelf)
        {
            GuideConfig.IsHaveGuide = false;
            OnClickShowWritePanel();
        }
        if (OrangeDiamondPanel.gameObject.activeSelf)
        {
            GuideConfig.IsHaveGuide = false;
            OnClickOrangeDiamondPanel();
        }
    }


    /// <summary>
    /// Runs one second after the overlay appears, so the clickable button and the hand come up
    /// together after the highlight.
    /// </summary>
    private void ShowCultivateHand1()
    {
        CultivateClickPanelBtn1.gameObject.SetActive(true);
        CultivateClickPanelHand1.SetActive(true);
    }
    private void ShowCultivateHand2()
    {
        CultivateClickPanelBtn2.gameObject.SetActive(true);
        CultivateClickPanelHand2.SetActive(true);
    }
    private void ShowCultivateHand3()
    {
        CultivateClickPanelBtn3.gameObject.SetActive(true);
        CultivateClickPanelHand3.SetActive(true);
    }
    private void ShowWelfareHand()
    {
        WelfareBtn1.gameObject.SetActive(true);
        WelfareHand.SetActive(true);
    }
    private void ShowWelfareHand2()
    {
        WelfareBtn2.gameObject.SetActive(true);
        WelfareHand1.SetActive(true);
    }
    #endregion

    #region 文字提示渐变
    //文字提示渐变
    private void ClickPromptFade()
    {
        // Fades the alpha to 0 over one second; ClickPromptInit then brings it back. Each tween
        // starts the other on completion, giving an endless pulse that only DOKill stops.
        ClickPrompt.DOFade(0f, 1f).OnComplete(ClickPromptInit);
    }

    private void ClickPromptInit()
    {
        // Fades back to 0.5, not 1, so the prompt never returns to full opacity once the loop has
        // started.
        ClickPrompt.DOFade(0.5f, 1f).OnComplete(ClickPromptFade);
    }
    #endregion

    #region 黑色数字变化
    public void ShowBlackChange()
    {
        // The only guide gated on index 2: level 5, second sub-level.
        if (SingtonTemplet<LevelModel>.Instance.CurTotalLevelId == 5 && SingtonTemplet<LevelModel>.Instance.CurLevelIndex == 2 && 
        !GuideConfig.GetGuideState(GuideConfig.BlackChange))
        {
            GetHeight(BlackChangePanel.gameObject, BlackChange, ClickPrompt.gameObject);
            BlackChange.SetActive(true);
            BlackChangePanel.gameObject.SetActive(true);
            StartCoroutine(WaitEffect(ShowClickPrompt));
            GuideConfig.SetGuideState(GuideConfig.BlackChange);
        }
    }
    //是否显示黑色数字变化引导
    public bool IsHaveShowBlackChange()
    {
        if (SingtonTemplet<LevelModel>.Instance.CurTotalLevelId == 5 && SingtonTemplet<LevelModel>.Instance.CurLevelIndex == 2)
        {
            if (!GuideConfig.GetGuideState(GuideConfig.BlackChange))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        return false;
    }
    #endregion

    #region 黑色数字显示多层
    public void ShowBlackMoreLayer()
    {
        // Uses the same level 7, index 1 gate as the cultivate chain; the two guides use separate
        // GuideConfig flags.
        if (SingtonTemplet<LevelModel>.Instance.CurTotalLevelId == 7 && SingtonTemplet<LevelModel>.Instance.CurLevelIndex == 1 &&
        !GuideConfig.GetGuideState(GuideConfig.BlackMoreLayer))
        {
            GetHeight(BlackMoreLayerPanel.gameObject, BlackMoreLayer, ClickPrompt.gameObject);
            BlackMoreLayer.SetActive(true);
            BlackMoreLayerPanel.gameObject.SetActive(true);
            StartCoroutine(WaitEffect(ShowClickPrompt));
            GuideConfig.SetGuideState(GuideConfig.BlackMoreLayer);
        }
    }
    //是否显示黑色数字显示多层引导
    public bool IsHaveShowBlackMoreLayer()
    {
        if (SingtonTemplet<LevelModel>.Instance.CurTotalLevelId == 7 && SingtonTemplet<LevelModel>.Instance.CurLevelIndex == 1)
        {
            if (!GuideConfig.GetGuideState(GuideConfig.BlackMoreLayer))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        return false;
    }
    #endregion

    #region 文字提示
    public void ShowWriteGuide()
    {
        // Shown on level 6, index 1; GetHeight lifts this guide's text and prompt an extra 150
        // because of its panel's name.
        if(SingtonTemplet<LevelModel>.Instance.CurTotalLevelId == 6 && SingtonTemplet<LevelModel>.Instance.CurLevelIndex == 1 &&
        !GuideConfig.GetGuideState(GuideConfig.ShowWrite))
        {
            GetHeight(ShowWritePanel.gameObject, ShowWrite, ClickPrompt.gameObject);
            ShowWrite.SetActive(true);
            ShowWritePanel.gameObject.SetActive(true);
            StartCoroutine(WaitEffect(ShowClickPrompt));
            GuideConfig.SetGuideState(GuideConfig.ShowWrite);
        }
    }
    //是否显示文字提示引导
    public bool IsHaveShowWriteGuide()
    {
        if (SingtonTemplet<LevelModel>.Instance.CurTotalLevelId == 6 && SingtonTemplet<LevelModel>.Instance.CurLevelIndex == 1)
        {
            if (!GuideConfig.GetGuideState(GuideConfig.ShowWrite))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        return false;
    }
    #endregion

    #region 培养点击引导
    /// <summary>
    /// First link of the cultivate chain; steps 2 and 3 are opened from CloseCultivatePanel1 and
    /// CloseCultivatePanel2.
    /// </summary>
    public void ShowCultivateClick1()
    {
        if (SingtonTemplet<LevelModel>.Instance.CurTotalLevelId == 7 && SingtonTemplet<LevelModel>.Instance.CurLevelIndex == 1 &&
        !GuideConfig.GetGuideState(GuideConfig.CultivateClick1))
        {
            // No GetHeight call here: the cultivate steps are placed by the rect highlight
            // offsets, not the circle radius.
            CultivateClick1.SetActive(true);
            CultivateClickPanel.gameObject.SetActive(true);
            StartCoroutine(WaitEffect(ShowCultivateHand1));
            GuideConfig.SetGuideState(GuideConfig.CultivateClick1);
        }
    }
    public void ShowCultivateClick2()
    {
        if (SingtonTemplet<LevelModel>.Instance.CurTotalLevelId == 7 && SingtonTemplet<LevelModel>.Instance.CurLevelIndex == 1 &&
        !GuideConfig.GetGuideState(GuideConfig.CultivateClick2))
        {
            CultivateClick2.SetActive(true);
            CultivateClickPanel.gameObject.SetActive(true);
            StartCoroutine(WaitEffect(ShowCultivateHand2));
            GuideConfig.SetGuideState(GuideConfig.CultivateClick2);
        }
    }
    public void ShowCultivateClick3()
    {
        if (SingtonTemplet<LevelModel>.Instance.CurTotalLevelId == 7 && SingtonTemplet<LevelModel>.Instance.CurLevelIndex == 1 &&
        !GuideConfig.GetGuideState(GuideConfig.CultivateClick3))
        {
            CultivateClick3.SetActive(true);
            CultivateClickPanel.gameObject.SetActive(true);
            StartCoroutine(WaitEffect(ShowCultivateHand3));
            GuideConfig.SetGuideState(GuideConfig.CultivateClick3);
        }
    }
    #endregion

    #region 福利点击引导
    /// <summary>
    /// Shown on level 8, index 1; step two is opened from CloseWelfarePanel.
    /// </summary>
    public void ShowWelfareClick()
    {
        if (SingtonTemplet<LevelModel>.Instance.CurTotalLevelId == 8 && SingtonTemplet<LevelModel>.Instance.CurLevelIndex == 1 &&
        !GuideConfig.GetGuideState(GuideConfig.WelfareClick))
        {
            WelfareClick.SetActive(true);
            WelfareClickPanel.gameObject.SetActive(true);
            StartCoroutine(WaitEffect(ShowWelfareHand));
            GuideConfig.SetGuideState(GuideConfig.WelfareClick);
        }
    }
    public void ShowWelfareClick2()
    {
        // The flag test sits inside the level test; the logged value is the state before it is set
        // below.
        if (SingtonTemplet<LevelModel>.Instance.CurTotalLevelId == 8 && SingtonTemplet<LevelModel>.Instance.CurLevelIndex == 1)
        {
            Debug.Log(GuideConfig.GetGuideState(GuideConfig.WelfareClick1));
            if (!GuideConfig.GetGuideState(GuideConfig.WelfareClick1))
            {
                WelfareClick1.SetActive(true);
                WelfareClickPanel.gameObject.SetActive(true);
                StartCoroutine(WaitEffect(ShowWelfareHand2));
                GuideConfig.SetGuideState(GuideConfig.WelfareClick1);
            }
        }
        
    }
    #endregion

    #region 橙色钻石引导
    public void ShowOrangeDiamond()
    {
        // Shown on level 3, index 1.
        if (SingtonTemplet<LevelModel>.Instance.CurTotalLevelId == 3 && SingtonTemplet<LevelModel>.Instance.CurLevelIndex == 1 &&
        !GuideConfig.GetGuideState(GuideConfig.OrangeDiamond))
        {
            GetHeight(OrangeDiamondPanel.gameObject, OrangeDiamond, ClickPrompt.gameObject);
            OrangeDiamond.SetActive(true);
            OrangeDiamondPanel.gameObject.SetActive(true);
            StartCoroutine(WaitEffect(ShowClickPrompt));
            GuideConfig.SetGuideState(GuideConfig.OrangeDiamond);
        }
    }
    //是否显示橙色钻石引导
    public bool IsHaveShowOrangeDiamond()
    {
        if (SingtonTemplet<LevelModel>.Instance.CurTotalLevelId == 3 && SingtonTemplet<LevelModel>.Instance.CurLevelIndex == 1)
        {
            if (!GuideConfig.GetGuideState(GuideConfig.OrangeDiamond))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        return false;
    }
    #endregion

    /// <summary>
    /// Waits one second of scaled game time, then runs the callback; with a null callback the wait
    /// simply ends.
    /// </summary>
    private IEnumerator WaitEffect(System.Action call = null)
    {
        yield return new WaitForSeconds(1f);
        call?.Invoke();
    }
    /// <summary>
    /// Places the guide text and the click prompt above the circular highlight, at heights tied to
    /// its radius. With radius 100, PromptObj goes to y 394.4 and the click prompt to 271.4. For
    /// the panel named ShowWritePanel both are raised by 150, to 544.4 and 421.4.
    /// </summary>
    private void GetHeight(GameObject panel,GameObject PromptObj,GameObject ClickPromptObj)
    {
        // The panel must carry a CircleGuidanceController; if it does not, GetComponent yields
        // null and reading _radius throws.
        float radius = panel.GetComponent<CircleGuidanceController>()._radius;
        // Matches on the GameObject's name in the scene, so renaming that panel drops the extra
        // 150.
        if(panel.name == "ShowWritePanel")
        {
            PromptObj.transform.localPosition = new Vector3(0, radius + PromptHeight + 150, 0);
            ClickPromptObj.transform.localPosition = new Vector3(0, radius + ClickPromptHeigh + 150, 0);
        }
        else
        {
            PromptObj.transform.localPosition = new Vector3(0, radius + PromptHeight, 0);
            ClickPromptObj.transform.localPosition = new Vector3(0, radius + ClickPromptHeigh, 0);
        }
        
    }
}
