/*
 * Places a pulsing guide pointer over a point in the level. Start moves the parent onto that point
 * on the canvas, then BigScale and SmallScale call each other through tween callbacks to grow,
 * shrink and shift the pointer without end.
 */
using DG.Tweening;
using UnityEngine;

public class GuideEffect : MonoBehaviour
{

    private RectTransform parent;
    private RectTransform  rect;

    private Vector3 InitPos;

    private Vector3 Center;

    void Start()
    {
        parent = transform.parent.GetComponent<RectTransform>();
        rect = transform.GetComponent<RectTransform>();
        InitPos = rect.transform.localPosition;
        // The z lies 80% of the way from the level centre toward the current weapon; with centre z
        // 10 and weapon z 0 it is 10 - 1 * 8 = 2.
        Center = new Vector3(SingtonTemplet<LevelModel>.Instance.Center.x,SingtonTemplet<LevelModel>.Instance.Center.y, SingtonTemplet<LevelModel>.Instance.Center.z-((SingtonTemplet<LevelModel>.Instance.Center.z - SingtonTemplet<WeaponModel>.Instance.CurWeapon.transform.position.z) / 10) * 8 );
        GetCanvasScreenPos(Center);
        BigScale();
        
    }

    void BigScale()
    {
        rect.DOScale(1, 0.5f).onComplete = SmallScale;
        rect.DOLocalMove(new Vector3(InitPos.x + 50,InitPos.y + 50, 0),0.5f);
    }
    void SmallScale()
    {
        rect.DOScale(0.7f, 0.5f).onComplete = BigScale;
        rect.DOLocalMove(InitPos, 0.5f);
    }

    void GetCanvasScreenPos(Vector3 worldPos)
    {
        //世界坐标
        Vector3 t = worldPos;
        //将世界坐标转换为屏幕坐标
        //从屏幕居中坐标转屏幕坐标
        //减去屏幕的一半，就得到了屏幕中心点的坐标

        Vector2 size = SingtonTemplet<LevelModel>.Instance.levelManager.Canvas.GetComponent<RectTransform>().sizeDelta;
        Vector2 screenPos = Camera.main.WorldToScreenPoint(t);
        Vector2 tempCenter;
        tempCenter.x = screenPos.x - Screen.width / 2;
        tempCenter.y = screenPos.y - Screen.height / 2;

        Vector2 ResolutionScale;
        // The offset from the screen centre is scaled to canvas units: with width 1080, canvas 720
        // and x 810, it gives 270 / 1080 * 720 = 180.
        ResolutionScale.x = (tempCenter.x / Screen.width) * size.x;
        ResolutionScale.y = (tempCenter.y / Screen.height) * size.y;
        parent.anchoredPosition = ResolutionScale;

    }

}
