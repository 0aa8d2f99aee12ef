/*
 * Provides shared UI tweens through a static Instance set by the first Awake: a pop-in scale from
 * 0.3 through 1.1 and 0.95 to 1, a sideways shake through x -50, 20 and 0, a canvas-group fade-in
 * and a gold counter. The counter keeps one sequence, text and callback in fields, so a new count
 * replaces the running one. After counting, it formats the final number and calls back 0.3 seconds
 * later.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

/// <summary>
/// Each step of a scale or move chain is handed its own rect and callback, so chains on different
/// rects can run at the same time.
/// </summary>
public class UIEffectManager : MonoBehaviour
{
    /// <summary>
    /// Null until an instance has run Awake.
    /// </summary>
    public static UIEffectManager Instance { get => instance; }

    static UIEffectManager instance;

    private readonly float ScaleValue = 0.3f;

    public void ScaleEffect(RectTransform rect,Action call=null)
    {
        rect.localScale = new Vector3(ScaleValue, ScaleValue, ScaleValue);
        rect.DOScale(1.1f, 0.1f).SetEase(Ease.InOutSine).onComplete += () => ScaleRollBack(rect, call);
    }

    void ScaleRollBack(RectTransform rect, Action call)
    {
        rect.DOScale(0.95f, 0.05f).SetEase(Ease.InOutSine).onComplete += () => ScaleRollBackInit(rect, call);
    }

    void ScaleRollBackInit(RectTransform rect, Action call)
    {
        rect.DOScale(1, 0.02f).SetEase(Ease.InOutSine).onComplete += () => ScaleEnd(call);
    }

    void ScaleEnd(Action call)
    {
        call?.Invoke();
    }

    void Awake()
    {
         // A later instance leaves the first one as the shared Instance.
         if (UIEffectManager.instance == null)
         {
             instance = this;
         }        
    }

    public void CanvasGroupColor(CanvasGroup group)
    {
        // Fades to full alpha over half a second, starting from whatever alpha the group already
        // has.
        group.DOFade(1,0.5f);
    }
    public void LeftRightMove(RectTransform rect,Action call=null)
    {
        rect.DOLocalMoveX(-50,0.2f).SetEase(Ease.InOutSine).onComplete+=() => LeftRightMoveBack(rect, call);
    }
    void LeftRightMoveBack(RectTransform rect, Action call)
    {
        rect.DOLocalMoveX(20, 0.1f).SetEase(Ease.InOutSine).onComplete += () => LeftRightMoveBackInit(rect, call);
    }
    void LeftRightMoveBackInit(RectTransform rect, Action call)
    {
        rect.DOLocalMoveX(0, 0.05f).SetEase(Ease.InOutSine).onComplete += () => LeftRightMoveBackInitEnd(call);
    }
    void LeftRightMoveBackInitEnd(Action call)
    {
        call?.Invoke();
    }

    Sequence mScoreSequence;

    int mOldGold = 0;
    int mNewGold;
    Action GoldCallBack;
    Text textNum;
    public void GoldEffect(Text text,int oldGold,int newGold,Action call=null)
    {
        textNum = text;
        this.GoldCallBack = call;
        this.mOldGold = oldGold;
        mNewGold = newGold;
        // The previous count, kept after it completed, is dropped before a new one starts.
        if (mScoreSequence != null)
        {
            mScoreSequence.Kill();
        }
        mScoreSequence = DOTween.Sequence();
        mScoreSequence.SetAutoKill(false);
        mScoreSequence.Append(DOTween.To((value) =>
        {
            // Flooring keeps the text whole during the count: 41.7 shows as 41.
            double val = System.Math.Floor(value);
            text.text = val.ToString();
            textNum.text = text.text;
        }, mOldGold, mNewGold, 1)).onComplete += GoldEffectEnd;
        mOldGold = mNewGold;
    }
    void GoldEffectEnd()
    {
        // The final text is parsed back and reformatted: a count ending at 1234 passes 1234 to
        // GetNumberString.
        textNum.text = CultureUI.UIManager.Instance.GetNumberString(float.Parse(textNum.text));
        StartCoroutine(WaitAddGoldEnd());
    }

    IEnumerator WaitAddGoldEnd()
    {
        yield return new WaitForSeconds(0.3f);
        GoldCallBack?.Invoke();
    }
}
