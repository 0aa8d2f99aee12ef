using System;
using ConfigModel;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// The ball a cleared planet turns into. It takes the colour of the planet's last ring, is
/// recorded for the big level's result, grows in while spinning, then calls back.
/// </summary>
public class BallRotate : MonoBehaviour
{
    /// <summary>
    /// Degrees per second.
    /// </summary>
    private readonly float rotateSpeed = 30f;
    private readonly float formTime = 0.5f;
    /// <summary>
    /// Each ring adds this much to the ball's size, as with the planet's bottom in LevelInfo.
    /// </summary>
    private readonly float cycleScale = 0.2f;
    private Vector3 initScale;

    private void Awake()
    {
        initScale = transform.localScale;
    }

    public void SetInfo(int cycleNum, Action callBack, string starModel)
    {
        LevelColor levelColor = SingtonTemplet<LevelModel>.Instance.GetLastColor();
        Color color = new Color(levelColor.ColorR / 255f, levelColor.ColorG / 255f, levelColor.ColorB / 255f);
        MeshRenderer[] meshes = GetComponentsInChildren<MeshRenderer>();
        for (int i = 0; i < meshes.Length; i++)
        {
            meshes[i].material.color = color;
        }
        SingtonTemplet<UIBallManager>.Instance.AddCurLevelBallInfo(starModel, color);

        transform.localScale = Vector3.zero;
        transform.DOScale(initScale * (1 + (cycleNum + 1) * cycleScale), formTime).onComplete = () =>
        {
            callBack?.Invoke();
        };
    }

    private void Update()
    {
        transform.Rotate(Vector3.up * rotateSpeed * Time.deltaTime);
    }
}
