using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Round highlight of a guide panel: the panel's overlay material leaves a hole of _radius at the
/// panel's centre, shrinking onto it from the full panel when shown. GlobalGuide places the guide
/// text above it by the radius.
/// </summary>
public class CircleGuidanceController : MonoBehaviour
{
    public float _radius = 100f;
    private readonly float ShrinkTime = 0.3f;
    private float shrinkTime;
    private Material material;
    private RectTransform rectTransform;
    private int sliderId;

    private void Awake()
    {
        material = GetComponent<Image>().material;
        rectTransform = GetComponent<RectTransform>();
        sliderId = Shader.PropertyToID("_Slider");
    }

    private void OnEnable()
    {
        shrinkTime = 0;
    }

    private void Update()
    {
        shrinkTime += Time.deltaTime;
        float t = Mathf.Clamp(shrinkTime / ShrinkTime, 0, 1);
        float start = Mathf.Max(rectTransform.rect.width, rectTransform.rect.height);
        material.SetFloat(sliderId, start + (_radius - start) * t);
    }
}
