using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Rectangular highlight of a guide panel: the panel's overlay material leaves a hole around the
/// guided button, widened by _targetOffsetX/Y, shrinking onto it from the full panel when shown.
/// The welfare panel guides GuideConfig.GetImg, the cultivate panel GuideConfig.UpgradeImg.
/// </summary>
public class RectGuidanceController : MonoBehaviour
{
    public float _targetOffsetX = 180f;
    public float _targetOffsetY = 70f;
    private readonly string WelfarePanelName = "WelfareClickPanel";
    private readonly float ShrinkTime = 0.3f;
    private float shrinkTime;
    private Material material;
    private RectTransform rectTransform;
    private int centerXId;
    private int centerYId;
    private int sliderXId;
    private int sliderYId;

    private void Awake()
    {
        material = GetComponent<Image>().material;
        rectTransform = GetComponent<RectTransform>();
        centerXId = Shader.PropertyToID("_CenterX");
        centerYId = Shader.PropertyToID("_CenterY");
        sliderXId = Shader.PropertyToID("_SliderX");
        sliderYId = Shader.PropertyToID("_SliderY");
    }

    private void OnEnable()
    {
        shrinkTime = 0;
    }

    private void Update()
    {
        Image target = gameObject.name == WelfarePanelName ? GuideConfig.GetImg : GuideConfig.UpgradeImg;
        if (target == null)
        {
            return;
        }
        shrinkTime += Time.deltaTime;
        float t = Mathf.Clamp(shrinkTime / ShrinkTime, 0, 1);
        Vector3 center = transform.InverseTransformPoint(target.rectTransform.position);
        Rect panelRect = rectTransform.rect;
        Rect targetRect = target.rectTransform.rect;
        float startX = panelRect.width / 2;
        float startY = panelRect.height / 2;
        float endX = targetRect.width / 2 + _targetOffsetX;
        float endY = targetRect.height / 2 + _targetOffsetY;
        material.SetFloat(centerXId, center.x * t);
        material.SetFloat(centerYId, center.y * t);
        material.SetFloat(sliderXId, startX + (endX - startX) * t);
        material.SetFloat(sliderYId, startY + (endY - startY) * t);
    }
}
