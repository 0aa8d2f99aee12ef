using System;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// On the main camera. Enabled before each use; shakes the camera's rotation, then restores it,
/// runs the callback and disables itself.
/// </summary>
public class CameraShake : MonoBehaviour
{
    /// <summary>
    /// Length in seconds and strength in degrees per type: 0 default, 1 EX start, 2 black-hole
    /// blast.
    /// </summary>
    private readonly float[] ShakeTime = { 0.2f, 0.5f, 0.8f };
    private readonly float[] ShakeAngle = { 0.5f, 1.5f, 2.5f };
    private Action CallBack;
    private float leftTime;
    private float angle;
    private Quaternion initRotation;
    private bool IsShake;

    /// <summary>
    /// A shake asked for while one runs extends it; both callbacks run when it ends.
    /// </summary>
    public void SetEffectInfo(Action call, int type)
    {
        if (!IsShake)
        {
            initRotation = transform.localRotation;
            leftTime = 0;
            angle = 0;
        }
        IsShake = true;
        CallBack += call;
        leftTime = Mathf.Max(leftTime, ShakeTime[type]);
        angle = Mathf.Max(angle, ShakeAngle[type]);
    }

    private void Update()
    {
        if (!IsShake)
        {
            return;
        }
        leftTime -= Time.deltaTime;
        transform.localRotation = initRotation;
        if (leftTime > 0)
        {
            transform.Rotate(Random.insideUnitSphere * angle);
            return;
        }
        IsShake = false;
        enabled = false;
        Action call = CallBack;
        CallBack = null;
        call?.Invoke();
    }
}
