/*
 * Canvas label that shows an energy orb's power value above the orb. SetInfo links the label and
 * its PowerInfo both ways, places the label over the orb, shows the value and adds the label to
 * PowerModel's shared list, which HideNum removes it from. HitPowerNumEffect runs a short chain of
 * scale tweens, from 1.25 down to 1.2. CurHitisEnd keeps a second chain from starting while one
 * runs. Every step snaps back to scale 1 once input is released, unless the EX prop is active.
 * ShowPowerEffect swaps the number for the effect, and HidePowerEffect swaps it back and returns
 * the label to BattleUI.
 */
using CultureUI;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PowerNumInfo : MonoBehaviour
{


    /// <summary>
    /// 显示的文本
    /// </summary>
    private Text Num;

    /// <summary>
    /// 界面脚本
    /// </summary>
    private BattleUI battleUI;

    /// <summary>
    /// rect
    /// </summary>
    private RectTransform rect;

    /// <summary>
    /// 是否初始化
    /// </summary>
    private bool IsInit;

    /// <summary>
    /// 将游戏物体转换为画面物体
    /// </summary>
    private Vector3 PowerScreenPos;

    /// <summary>
    /// 当前数值
    /// </summary>
    private float CurNum;

    /// <summary>
    /// 能量脚本
    /// </summary>
    public PowerInfo powerInfo;

    /// <summary>
    /// 能量特效
    /// </summary>
    private GameObject PowerEffect;

    /// <summary>
    /// 能量球背景
    /// </summary>
    private Image BG;

    /// <summary>
    /// True while no hit scale chain is running; cleared when a chain starts.
    /// </summary>
    private bool CurHitisEnd=true;

    /// <summary>
    /// 缩放的时间
    /// </summary>
    private float time = 0.05f;
    

    /// <summary>
    /// Looks up parts only once, so pooled labels keep their cached references; needs children
    /// named "PromptDesc" and "powerEffect".
    /// </summary>
    private void Init()
    {
        if(!IsInit)
        {
            BG = transform.GetComponent<Image>();
            Num = transform.Find("PromptDesc").GetComponent<Text>();
            rect = GetComponent<RectTransform>();
            PowerEffect = transform.Find("powerEffect").gameObject;
            IsInit = true;
        }
    }


    /// <summary>
    /// 设置信息
    /// </summary>
    /// <param name="battle"></param>
    /// <param name="info"></param>
    public void SetInfo(BattleUI battle, PowerInfo info)
    {
        Init();
        //当前能量物体
        powerInfo = info;
        //界面脚本
        battleUI = battle;
        //设置画面上显示的文本位置
        GetCanvasScreenPos();
        //显示数值
        ShowNum(info.Power.ToString());

        // PowerInfo keeps this reference so that its UpdateNum, HideNum and effect calls reach
        // this label.
        info.SetPowerNumInfo(this);
        SingtonTemplet<PowerModel>.Instance.PowerNumInfoList.Add(this);
    }

    /// <summary>
    /// 获取能量球上的位置
    /// </summary>
    private void GetCanvasScreenPos()
    {
        // Uses the orb's x and z with the target point's height, which GetPowerPointPos offsets by
        // CurCycleDir * 0.2.
        Vector3 pos =  new Vector3(powerInfo.transform.position.x, powerInfo.GetPowerPointPos().y, powerInfo.transform.position.z);
        Vector2 sizeDelta = SingtonTemplet<LevelModel>.Instance.levelManager.Canvas.GetComponent<RectTransform>().sizeDelta;
        Vector2 temp = Camera.main.WorldToScreenPoint(pos);
        Vector2 PowerScreenPos;

        // Moves the origin from the screen's bottom-left corner to its centre, matching a
        // centre-anchored rect.
        PowerScreenPos.x = temp.x - Screen.width / 2;
        PowerScreenPos.y = temp.y - Screen.height / 2;

        // Scales pixels to canvas units: on a 1080-pixel-wide screen with a 720-unit canvas, a
        // point at x 810 is 270 from the centre and becomes 180.
        temp.x = PowerScreenPos.x / Screen.width * sizeDelta.x;
        temp.y = PowerScreenPos.y / Screen.height * sizeDelta.y;
        rect.anchoredPosition = temp;
    }


    /// <summary>
    /// 显示数值
    /// </summary>
    /// <param name="num"></param>
    public void ShowNum(string num)
    {
        // float.Parse throws on text that is not a number.
        CurNum = float.Parse(num);
        // Values under 1000 are shown truncated to whole numbers, so 999.9 shows as 999; larger
        // ones use UIManager's formatting.
        if (CurNum<1000)
        {
            Num.text = ((int)CurNum).ToString();
        }
        else
        {
            Num.text = UIManager.Instance.GetNumberString(CurNum);
        }
        
    }

    /// <summary>
    /// 更新当前能量值
    /// </summary>
    /// <param name="total"></param>
    public void UpdateNum(string total)
    {
        CurNum = float.Parse(total);
        // Negative totals display as 0.
        if(CurNum<=0)
        {
            CurNum = 0;
        }
        if(CurNum < 1000)
        {
            Num.text = ((int)CurNum).ToString();
        }
        else
        {
            Num.text = UIManager.Instance.GetNumberString(CurNum);
        }
    }

    /// <summary>
    /// 隐藏数值
    /// </summary>
    public void HideNum()
    {
        // Remove on a missing item simply returns false, so calling HideNum twice is harmless.
        if(SingtonTemplet<PowerModel>.Instance.PowerNumInfoList.Count>0)
        {
            SingtonTemplet<PowerModel>.Instance.PowerNumInfoList.Remove(this);
        }
    }

    /// <summary>
    /// 初始化的时候出现一个缩放的动画
    /// </summary>
    public void ShowFirstColor()
    {
        //开始设置 缩放为0 
        transform.localScale = Vector3.zero;
        //显示出来
        gameObject.SetActive(true);
        //当前缩放的变化
        rect.DOScale(1, 0.2f);
    }

    public void ShowSecondColor()
    {
        transform.localScale = Vector3.zero;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 点击攻击的时候显示动画
    /// </summary>
    public void HitPowerNumEffect()
    {
        // Once input is no longer held and the EX prop is not active, the label snaps back to
        // scale 1 and no tween starts.
        if(!SingtonTemplet<LevelModel>.Instance.levelManager.IsInputDown && SingtonTemplet<PropManager>.Instance.CurPropType != PropType.EX)
        {
            InitPowerScale();
            return;
        }
        // A hit that arrives during a running chain is ignored rather than restarting it.
        if (!CurHitisEnd) return;
        CurHitisEnd = false;
        // Grows to 1.25 over 0.05 s, then chains to HitPowerNumEffectEnd.
        rect.DOScale(1.25f, time).onComplete = HitPowerNumEffectEnd;
    }
    private void HitPowerNumEffectEnd()
    {
        if (!SingtonTemplet<LevelModel>.Instance.levelManager.IsInputDown && SingtonTemplet<PropManager>.Instance.CurPropType != PropType.EX)
        {
            InitPowerScale();
            return;
        }
        // Settles at 1.2, not 1; the label returns to 1 only through InitPowerScale.
        rect.DOScale(1.2f, time).onComplete = InitEffect;
    }
    private void InitEffect()
    {
        // Cleared before the check so that the next hit can start a new chain on either path.
        CurHitisEnd = true;
        if (!SingtonTemplet<LevelModel>.Instance.levelManager.IsInputDown && SingtonTemplet<PropManager>.Instance.CurPropType != PropType.EX)
        {
            InitPowerScale();
            return;
        }
    }
    /// <summary>
    /// 能量球的缩放归零
    /// </summary>
    public void InitPowerScale()
    {
        // Also clears the busy flag, so a chain cut short here does not block later hits.
        CurHitisEnd = true;
        rect.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// 显示能量动画
    /// </summary>
    public void ShowPowerEffect()
    {
        PowerEffect.SetActive(true);
        BG.enabled = false;
        Num.enabled = false;
    }

    /// <summary>
    /// 隐藏能量动画
    /// </summary>
    public void HidePowerEffect()
    {
        // BG is set only by Init, so a label that never got SetInfo skips the restore.
        if(BG!=null)
        {
            BG.enabled = true;
            Num.enabled = true;
            PowerEffect.SetActive(false);
            // Hands the label back to BattleUI for reuse once the effect is hidden.
            battleUI.AddPowerObj(this);
        }
    }

    /// <summary>
    /// 是否更新的数值
    /// </summary>
    private bool IsNewHit;
}
