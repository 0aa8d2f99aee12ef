/*
 * Pop-up prompt shown above a CircleInfo on the canvas. SetInfo places it and starts a chain of
 * scale tweens from 0.3 to 1.1, then to 0.95 and finally to 1, each step started by the previous
 * step's onComplete. When the chain ends, a coroutine waits half a second, shrinks the prompt to
 * zero and hands it back to BattleUI for reuse.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PromptInfo : MonoBehaviour
{
    /// <summary>
    /// 当前转换的Rect
    /// </summary>
    private RectTransform rect;


    /// <summary>
    /// 界面脚本
    /// </summary>
    private BattleUI battleUI;

    /// <summary>
    /// 暴击转换成的位置
    /// </summary>
    private Vector3 CritScreenPos;


    /// <summary>
    /// 位置差
    /// </summary>
    private float Angles;
    /// <summary>
    /// 缩放数值
    /// </summary>
    private readonly float ScaleValue=0.3f;
    

    private void Awake()
    {
        // Cached in Awake so that it is ready before SetInfo runs.
        rect = GetComponent<RectTransform>();
    }

    /// <summary>
    /// 设置信息
    /// </summary>
    /// <param name="battle"></param>
    /// <param name="critT"></param>
    public void SetInfo(BattleUI battle, CircleInfo critT)
    {
        //界面管理器
        battleUI = battle;
        //获取暴击的画面位置
        GetCanvasScreenPos(critT);
        //执行缩放动画
        ScaleEffect();
    }

    /// <summary>
    /// 获取 当前CritT 的画面位置
    /// </summary>
    /// <param name="critT"></param>
    private void GetCanvasScreenPos(CircleInfo critT)
    {
        // Canvas size in its own units, used to scale screen pixels the same way PowerNumInfo
        // does.
        Vector2 sizeDelta = SingtonTemplet<LevelModel>.Instance.levelManager.Canvas.GetComponent<RectTransform>().sizeDelta;
        Vector2 temp=Camera.main.WorldToScreenPoint(critT.transform.position);
        Vector2 CritScreenPos;
        // Moves the origin to the screen centre to suit a centre-anchored rect.
        CritScreenPos.x = temp.x - Screen.width / 2;
        CritScreenPos.y = temp.y - Screen.height / 2;
        temp.x = CritScreenPos.x / Screen.width * sizeDelta.x;
        // Lifts the prompt 80 canvas units above the circle; with a 1920-pixel-high screen and a
        // 1280-unit canvas, a point 300 pixels above centre lands at 200 + 80 = 280.
        temp.y = CritScreenPos.y / Screen.height * sizeDelta.y+80;
        rect.anchoredPosition = temp;
    }

    /// <summary>
    /// 完成后等待
    /// </summary>
    private void PromptDescEnd()
    {
        StartCoroutine(WaitPromptDesc());
    }

    IEnumerator WaitPromptDesc()
    {
        // The prompt stays at full size for 0.5 s before it is hidden.
        yield return new WaitForSeconds(0.5f);
        // Hidden by scaling to zero rather than deactivating, so the object stays active for the
        // next SetInfo.
        transform.localScale = Vector3.zero;
        battleUI.AddPromptObj(this);
    }


    /// <summary>
    /// 执行动画
    /// </summary>
    private void ScaleEffect()
    {
        // Each prompt starts small at 0.3, so a reused prompt pops in again instead of keeping its
        // last scale.
        rect.localScale = new Vector3(ScaleValue, ScaleValue, ScaleValue);
        // Overshoots to 1.1 in 0.1 s; the whole chain takes 0.17 s.
        rect.DOScale(1.1f, 0.1f).SetEase(Ease.InOutSine).onComplete = ScaleRollBack;
    }

    /// <summary>
    /// 尺寸归位
    /// </summary>
    private void ScaleRollBack()
    {
        // Dips below full size to 0.95 in 0.05 s for a bounce.
        rect.DOScale(0.95f, 0.05f).SetEase(Ease.InOutSine).onComplete=ScaleRollBackInit;
    }

    /// <summary>
    /// 尺寸恢复
    /// </summary>
    private void ScaleRollBackInit()
    {
        // Settles back at full size in 0.02 s, then starts the wait.
        rect.DOScale(1f, 0.02f).SetEase(Ease.InOutSine).onComplete=ScaleEnd;
    }

    /// <summary>
    /// 动画结束
    /// </summary>
    private void ScaleEnd()
    {
        PromptDescEnd();
    }


    /// <summary>
    /// 获取和当前
    /// </summary>
    /// <param name="critT"></param>
    private void GetAngles(CircleInfo critT)
    {
        if(critT.angle>0 && critT.angle <= 90)
        {
            Angles = (critT.angle / 90) * 20 * SingtonTemplet<LevelModel>.Instance.CurCycleDir*-1;
        }
        else if(critT.angle>90 &&critT.angle <= 180)
        {
            Angles = (critT.angle / 180 ) * 20 *-1+20;
        }
        else if(critT.angle > 180 && critT.angle <= 270)
        {
            Angles = (critT.angle / 270) * 20 * SingtonTemplet<LevelModel>.Instance.CurCycleDir;
        }
        else if(critT.angle > 270 && critT.angle <= 360)
        {
            Angles = (critT.angle / 360) * 20 -20;
        }
    }

}
