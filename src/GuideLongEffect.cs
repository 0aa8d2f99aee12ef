/*
 * Pulses a guide pointer over a point in the level, pausing between pulses when IsLong is set.
 * Start places the parent on the canvas only if IsPosChange is on. Then the tween callbacks of
 * BigScale and SmallScale hand control back and forth, going through SmallScaleEnd and WaitTime in
 * the long mode.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GuideLongEffect : MonoBehaviour
{
    public bool IsPosChange = true;

    public bool IsLong = true;

    private RectTransform parent;
    private RectTransform rect;

    private Vector3 InitPos;

    private Vector3 Center;

    public bool IsUsePos = false;

    void Start()
    {
        parent = transform.parent.GetComponent<RectTransform>();
        rect = transform.GetComponent<RectTransform>();
        InitPos = rect.transform.localPosition;


        if (IsPosChange)
        {
            // The default targets 70% of the z distance from the level centre to the weapon, and
            // IsUsePos targets 80%; with centre z 20 and weapon z 10, that gives 13 or 12.
            if (!IsUsePos)
            {
                Center = new Vector3(SingtonTemplet<LevelModel>.Instance.Center.x, SingtonTemplet<LevelModel>.Instance.Center.y, SingtonTemplet<LevelModel>.Instance.Center.z - ((SingtonTemplet<LevelModel>.Instance.Center.z - SingtonTemplet<WeaponModel>.Instance.CurWeapon.transform.position.z) / 10) * 7);

            }
            else
            {
                Center = new Vector3(SingtonTemplet<LevelModel>.Instance.Center.x, SingtonTemplet<LevelModel>.Instance.Center.y, SingtonTemplet<LevelModel>.Instance.Center.z - ((SingtonTemplet<LevelModel>.Instance.Center.z - SingtonTemplet<WeaponModel>.Instance.CurWeapon.transform.position.z) / 10) * 8);
            }
            GetCanvasScreenPos(Center);
        }
       
        BigScale();

    }

    void BigScale()
    {
        rect.DOScale(1, 0.5f).onComplete = SmallScale;
        rect.DOLocalMove(new Vector3(InitPos.x + 50, InitPos.y + 50, 0), 0.5f);
    }

    void SmallScale()
    {
        if (IsLong)
        {
            // Both branches shrink over 0.5 seconds. The long one then sits still for 0.8 seconds
            // before the next grow, making a cycle of 1.8 seconds instead of 1.
            rect.DOScale(0.7f, 0.5f).onComplete = SmallScaleEnd;
        }
        else
        {
            rect.DOScale(0.7f, 0.5f).onComplete = BigScale;
        }
        rect.DOLocalMove(InitPos, 0.5f);
    }

    void SmallScaleEnd()
    {
        // 在此处启动协程
        if (gameObject.activeInHierarchy)
        {
            // Only while the pointer is active in the hierarchy, since StartCoroutine fails on
            // inactive objects; the pulse then stops for good.
            StartCoroutine(WaitTime());
        }
    }

    private IEnumerator WaitTime()
    {
        yield return new WaitForSeconds(0.8f);
        BigScale();
    }
    void GetCanvasScreenPos(Vector3 worldPos)
    {
        //世界坐标
        Vector3 t = worldPos;
        //将世界坐标转换为屏幕坐标
        //从屏幕居中坐标转屏幕坐标
        //减去屏幕的一半，就得到了屏幕中心点的坐标

        Vector2 size = SingtonTemplet<LevelModel>.Instance.levelManager.Canvas.GetComponent<RectTransform>().sizeDelta;
        // WorldToScreenPoint gives pixels from the bottom-left corner, so half the screen is
        // subtracted to measure from the centre before scaling by the canvas size.
        Vector2 screenPos = Camera.main.WorldToScreenPoint(t);
        Vector2 tempCenter;
        tempCenter.x = screenPos.x - Screen.width / 2;
        tempCenter.y = screenPos.y - Screen.height / 2;

        Vector2 ResolutionScale;
        ResolutionScale.x = (tempCenter.x / Screen.width) * size.x;
        ResolutionScale.y = (tempCenter.y / Screen.height) * size.y;
        parent.anchoredPosition = ResolutionScale;

    }

}
