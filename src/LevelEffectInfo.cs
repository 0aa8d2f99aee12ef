/*
 * Animates one pooled level-number badge through a row of slots. SetInfo assigns the badge's slot,
 * number and owning manager. Each Move call tweens the badge one slot leftward over 0.7 seconds.
 * The tween's completion callback then records the new slot, so a Move made before the tween
 * finishes still acts on the old slot.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public enum LevelPos
{
    None,
    Left,
    Center,
    Right,
    Create
}

public class LevelEffectInfo : MonoBehaviour
{
    private LevelEffectManager levelEffectManager;
    private LevelPos levelPos;
    private RectTransform rect;

    private Image rectImg;
    private Text level;

    private bool IsInit = false;

    private readonly float moveTime = 0.7f;

    /// <summary>
    /// Caches the RectTransform, Image and the Text component of the child named Text, once only,
    /// so reused badges skip the lookups.
    /// </summary>
    private void Init()
    {
        if (IsInit == false)
        {
            rect = transform.GetComponent<RectTransform>();
            rectImg = transform.GetComponent<Image>();
            level = transform.Find("Text").GetComponent<Text>();
            IsInit = true;
        }
    }

    public void SetInfo(LevelPos pos, int levelNum, LevelEffectManager manager)
    {
        Init();

        levelPos = pos;
        levelEffectManager = manager;
        level.text = levelNum.ToString();
    }

    /// <summary>
    /// Create goes to Right, Right goes to Center at scale 1.2, Center goes to Left, and Left goes
    /// off to DestroyPos. None matches no branch, so nothing happens.
    /// </summary>
    public void Move()
    {
        if (levelPos == LevelPos.Left)
        {
            level.DOFade(0, moveTime);
            rectImg.DOFade(0, moveTime);
            rect.DOScale(levelEffectManager.CreateDestroySclae, moveTime);
            rect.DOLocalMove(levelEffectManager.DestroyPos, moveTime).onComplete = LeftMoveEnd;
        }
        else if (levelPos == LevelPos.Center)
        {
            rect.DOScale(levelEffectManager.LeftRightScale, moveTime);
            rect.DOLocalMove(levelEffectManager.LeftPos, moveTime).onComplete = CenterMoveEnd;
        }
        else if (levelPos == LevelPos.Right)
        {
            rect.DOScale(1.2f, moveTime);
            rect.DOLocalMove(levelEffectManager.CenterPos, moveTime).onComplete = RightMoveEnd;
        }
        else if (levelPos == LevelPos.Create)
        {
            level.DOFade(1, moveTime);
            rectImg.DOFade(1, moveTime);
            rect.DOScale(levelEffectManager.LeftRightScale, moveTime);
            rect.DOLocalMove(levelEffectManager.RightPos, moveTime).onComplete = CreateMoveEnd;
        }


    }

    private void LeftMoveEnd()
    {
        // The slot is cleared before the badge goes back to the pool. Alpha is restored over 0.1 s
        // so the badge is opaque when reused.
        if (levelPos == LevelPos.Left)
        {
            levelPos = LevelPos.None;
            levelEffectManager.AddLevelEffectObj(this);

            rectImg.DOFade(1, 0.1f);
            level.DOFade(1, 0.1f);
        }
    }

    private void CenterMoveEnd()
    {
        levelPos = LevelPos.Left;
    }

    private void RightMoveEnd()
    {
        levelPos = LevelPos.Center;
    }

    private void CreateMoveEnd()
    {
        levelPos = LevelPos.Right;
    }
}
