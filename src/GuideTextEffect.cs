/*
 * Moves a guide text onto the canvas spot of a point 70% of the way along z from the level centre
 * to the current weapon, then fades the text in.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class GuideTextEffect : MonoBehaviour
{
    private RectTransform parent;
    private RectTransform rect;
    private Vector3 InitPos;

    private Vector3 Center;
    // Start is called before the first frame update
    void Start()
    {
        parent = transform.parent.GetComponent<RectTransform>();
        rect = transform.GetComponent<RectTransform>();
        InitPos = rect.transform.localPosition;

         Center = new Vector3(SingtonTemplet<LevelModel>.Instance.Center.x, SingtonTemplet<LevelModel>.Instance.Center.y, SingtonTemplet<LevelModel>.Instance.Center.z - ((SingtonTemplet<LevelModel>.Instance.Center.z - SingtonTemplet<WeaponModel>.Instance.CurWeapon.transform.position.z) / 10) * 7);
         
        GetCanvasScreenPos(Center);

        // DOFade tweens the Text colour alpha from its current value to 1 over 0.5 seconds, so a
        // text left transparent appears gradually.
        gameObject.GetComponent<Text>().DOFade(1,0.5f);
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
        ResolutionScale.x = (tempCenter.x / Screen.width) * size.x;
        ResolutionScale.y = (tempCenter.y / Screen.height) * size.y;
        // Unlike the pointer scripts, this positions the text's own RectTransform, not its
        // parent's.
        rect.anchoredPosition = ResolutionScale;

    }
}
