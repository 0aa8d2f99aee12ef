/*
 * Drives a strip of level-number badges pooled from the children of LevelEffectObj. ShowLevel
 * resets the pool and lays out the numbers around the given level. ShowLevelEffect advances
 * LevelNum, shifts every shown badge one slot left and spawns the next number at the right edge.
 * Badges come back through AddLevelEffectObj when they leave. MoveAndScale wraps an advance in a
 * zoom of the whole strip and then calls an optional callback.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class LevelEffectManager : MonoBehaviour
{
    public GameObject LevelEffectObj;
    private RectTransform rect;

    /// <summary>
    /// This is a world-space y taken at Start, matching the world-space DOMoveY tweens that use it.
    /// </summary>
    private float InitRectY;

    private Queue<LevelEffectInfo> LevelEffectQueue = new Queue<LevelEffectInfo>();
    public int LevelNum;

    private System.Action CallBack;

    public readonly Vector3 LeftPos = new Vector3(-140, 0, 0);
    public readonly Vector3 CenterPos = new Vector3(0, 0, 0);
    public readonly Vector3 RightPos = new Vector3(140, 0, 0);
    public readonly Vector3 CreatePos = new Vector3(170, 0, 0);
    public readonly Vector3 DestroyPos = new Vector3(-170, 0, 0);

    public readonly Vector3 LeftRightScale = new Vector3(0.5f, 0.5f, 0.5f);
    public readonly Vector3 CreateDestroySclae = new Vector3(0.2f, 0.2f, 0.2f);

    List<LevelEffectInfo> TempShowLevelEffectList = new List<LevelEffectInfo>();

    void Start()
    {
        rect = LevelEffectObj.GetComponent<RectTransform>();
        InitRectY = rect.transform.position.y;

        InitLevelEffectPool();
    }

    /// <summary>
    /// Deactivates and queues every child, which also drops any badges that were showing.
    /// </summary>
    void InitLevelEffectPool()
    {
        LevelEffectQueue.Clear();
        TempShowLevelEffectList.Clear();

        int count = LevelEffectObj.transform.childCount;
        for (int i = 0; i < count; i++)
        {
            Transform tr = LevelEffectObj.transform.GetChild(i);
            tr.gameObject.SetActive(false);
            LevelEffectQueue.Enqueue(tr.GetComponent<LevelEffectInfo>());
        }
    }

    LevelEffectInfo GetLevelEffectObj(Vector3 pos, Vector3 scale, LevelPos levelPos, int levelNum)
    {
        // Queue.Dequeue throws when every child is in use. An advance from three shown badges
        // needs a fourth child.
        LevelEffectInfo levelEffectInfo = LevelEffectQueue.Dequeue();
        levelEffectInfo.transform.localPosition = pos;
        levelEffectInfo.transform.localScale = scale;
        levelEffectInfo.SetInfo(levelPos, levelNum, this);
        levelEffectInfo.gameObject.SetActive(true);
        TempShowLevelEffectList.Add(levelEffectInfo);
        return levelEffectInfo;
    }

    public void AddLevelEffectObj(LevelEffectInfo levelEffectInfo)
    {
        levelEffectInfo.transform.localPosition = Vector3.zero;
        levelEffectInfo.transform.localScale = Vector3.one;
        // Slot None makes Move ignore the badge until it is dequeued and given a slot again.
        levelEffectInfo.SetInfo(LevelPos.None, 0, this);
        levelEffectInfo.gameObject.SetActive(false);

        TempShowLevelEffectList.Remove(levelEffectInfo);
        LevelEffectQueue.Enqueue(levelEffectInfo);
    }

    public void ShowLevel(int level)
    {
        InitLevelEffectPool();

        LevelNum = level;
        // For level 5 this shows 4, 5 and 6. For level 1 or below there is no left badge, only the
        // level and the one after it.
        if (level > 1)
        {
            GetLevelEffectObj(LeftPos, LeftRightScale, LevelPos.Left, LevelNum - 1);
            GetLevelEffectObj(CenterPos, Vector3.one, LevelPos.Center, LevelNum);
            GetLevelEffectObj(RightPos, LeftRightScale, LevelPos.Right, LevelNum + 1);
        }
        else
        {
            GetLevelEffectObj(CenterPos, Vector3.one, LevelPos.Center, LevelNum);
            GetLevelEffectObj(RightPos, LeftRightScale, LevelPos.Right, LevelNum + 1);
        }
    }

    public void ShowLevelEffect()
    {
        LevelNum++;

        // While LevelNum stays at 1 or below, existing badges stay put and only the new badge
        // enters.
        if (LevelNum > 1)
        {
            for (int i = 0; i < TempShowLevelEffectList.Count; i++)
            {
                TempShowLevelEffectList[i].Move();
            }
        }

        // The new badge shows LevelNum + 1, so after advancing to 5 the entering right-hand number
        // is 6. GetLevelEffectObj has already listed it.
        GetLevelEffectObj(CreatePos, CreateDestroySclae, LevelPos.Create, LevelNum + 1).Move();
    }

    public void MoveAndScale(System.Action call = null)
    {
        CallBack = call;

        rect.DOLocalMoveY(300, 0.5f);
        rect.DOScale(2.5f, 0.5f);
        StartCoroutine(WaitMoveAndScaleEnd());
    }

    public void SmallMoveAndScale()
    {
        rect.DOMoveY(InitRectY - 5, 0.3f);
        rect.DOScale(2f, 0.3f);
    }

    public void ResetMoveAndScale()
    {
        rect.DOMoveY(InitRectY, 0.5f);
        rect.DOScale(1.5f, 0.5f);
    }

    /// <summary>
    /// Waits out the 0.5 s zoom and then advances. The 1 s pause covers the badges' 0.7 s tweens
    /// before the strip shrinks over 0.3 s and the callback runs.
    /// </summary>
    private IEnumerator WaitMoveAndScaleEnd()
    {
        yield return new WaitForSeconds(0.5f);

        ShowLevelEffect();

        yield return new WaitForSeconds(1f);

        SmallMoveAndScale();

        yield return new WaitForSeconds(0.3f);

        CallBack?.Invoke();
    }
}
