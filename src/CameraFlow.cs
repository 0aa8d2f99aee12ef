using System;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// On the main camera. While enabled (from the end of the battle's pull-back until Reset) it
/// follows the current weapon, keeping the offset it had when enabled. CameraNearView glides the
/// weapon, and with it the camera, to the next planet.
/// </summary>
public class CameraFlow : MonoBehaviour
{
    /// <summary>
    /// How far the camera sits behind the weapon on z in the menu.
    /// </summary>
    public float PlaneCameraDisZ = 10f;
    private readonly float FollowSpeed = 5f;
    private readonly float NearViewTime = 1f;
    private Transform target;
    private Vector3 offset;
    private bool IsFastView;

    private void OnEnable()
    {
        if (target != null)
        {
            offset = transform.position - target.position;
        }
    }

    private void LateUpdate()
    {
        if (target == null)
        {
            return;
        }
        Vector3 pos = target.position + offset;
        if (IsFastView)
        {
            transform.position = pos;
        }
        else
        {
            transform.position = Vector3.Lerp(transform.position, pos, FollowSpeed * Time.deltaTime);
        }
    }

    public void UpdateTarget()
    {
        target = SingtonTemplet<WeaponModel>.Instance.CurWeapon.transform;
    }

    /// <summary>
    /// Stops following and any glide still under way, its callback unrun, and puts the camera
    /// back at its menu place behind the weapon.
    /// </summary>
    public void Reset()
    {
        SingtonTemplet<WeaponModel>.Instance.CurWeapon.transform.DOKill();
        enabled = false;
        IsFastView = false;
        transform.localPosition = new Vector3(target.localPosition.x, transform.localPosition.y, target.localPosition.z - PlaneCameraDisZ);
    }

    /// <summary>
    /// The ship slides out, the weapon glides to pos while the camera follows, then the ship
    /// slides back in and the callback runs.
    /// </summary>
    public void CameraNearView(Vector3 pos, Action callBack)
    {
        WeaponManger weapon = SingtonTemplet<WeaponModel>.Instance.CurWeapon;
        weapon.PlaneMoveOut();
        weapon.transform.DOMove(pos, NearViewTime).SetEase(Ease.InOutSine).onComplete = () =>
        {
            weapon.PlaneMoveEnter();
            callBack?.Invoke();
        };
    }

    /// <summary>
    /// Fast view follows the weapon exactly instead of easing after it.
    /// </summary>
    public void CameraFastView(bool isFast)
    {
        IsFastView = isFast;
    }
}
