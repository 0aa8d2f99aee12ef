/*
 * Static helpers for particle effects under a transform. They estimate how long the enabled
 * systems play and tint the renderers' materials. They also set or tween the uniform scale of each
 * system's transform, pause its tweens, and read back the scale of the first child.
 */
using DG.Tweening;
using UnityEngine;

public class ParticleManager : MonoBehaviour
{
    /// <summary>
    /// 获取粒子系统的播放时长
    /// </summary>
    /// <param name="transform"></param>
    /// <returns></returns>
    public static float ParticleSystemLength(Transform transform)
    {
        // The default overload skips inactive children, so systems on disabled objects add nothing
        // to the length.
        ParticleSystem[] particels =  transform.GetComponentsInChildren<ParticleSystem>();
        float findLength = 0;
        foreach(var particle in particels)
        {
            if(particle.emission.enabled)
            {
                if(particle.main.loop)
                {
                    // A looping system with emission on has no end, so the method gives -1 at once
                    // and ignores the remaining systems.
                    return -1;
                }
                float length = 0;
                // With no rate, the length is the start delay plus one lifetime; otherwise it is
                // the delay plus the longer of duration and lifetime. For example, delay 0.5,
                // duration 2, lifetime 1 and rate 10 give 2.5.
                if(particle.emissionRate<=0)
                {
                    length = particle.startDelay + particle.startLifetime;
                }
                else
                {
                    length = particle.startDelay + Mathf.Max(particle.duration, particle.startLifetime);
                }
                if(length > findLength)
                {
                    findLength = length;
                }
            }
        }
        // The longest of all enabled systems, or 0 when none has emission enabled.
        return findLength;
    }


    /// <summary>
    /// 设置韵律器颜色
    /// </summary>
    /// <param name="transform"></param>
    /// <param name="color"></param>
    public static void ParticleSystemColor(Transform transform, Color color)
    {
        foreach (var particle in transform.GetComponentsInChildren<ParticleSystemRenderer>())
        {
            particle.material.color = color;
        }
    }

    /// <summary>
    /// 设置物体的缩放大小
    /// </summary>
    /// <param name="transform"></param>
    /// <param name="scale"></param>
    public static void ParticleSystemScale(Transform transform, float scale)
    {
        foreach (var particle in transform.GetComponentsInChildren<ParticleSystem>())
        {
            // Sets the scale outright rather than multiplying it, so calling it twice with the
            // same value changes nothing.
            particle.transform.localScale = new Vector3(scale, scale, scale);
        }
    }

    public static void ParticleSystemDOScale(Transform transform, float scale, float costTime)
    {
        foreach (var particle in transform.GetComponentsInChildren<ParticleSystem>())
        {
            particle.transform.DOScale(new Vector3(scale, scale, scale), costTime);
        }
    }

    /// <summary>
    /// 暂停粒子
    /// </summary>
    /// <param name="transform"></param>
    public static void ParticleSystemDOPause(Transform transform)
    {
        foreach (var particle in transform.GetComponentsInChildren<ParticleSystem>())
        {
            // DOPause stops DOTween tweens whose target is the transform, such as those from
            // ParticleSystemDOScale; the particle simulation itself keeps running.
            particle.transform.DOPause();
        }
    }

    /// <summary>
    /// 获取弹性动画的大小
    /// </summary>
    /// <param name="transform"></param>
    /// <returns></returns>
    public static float ParticleSystemScale(Transform transform)
    {
        // Needs at least one child and reads only x, assuming the scale is uniform.
        return transform.GetChild(0).transform.localScale.x;
    }

}
