/*
 * A one-shot hit effect. SetInfo sets its local rotation and starts a coroutine that waits for the
 * estimated play time of its particles. The coroutine then deactivates the object and hands it
 * back to the power-hit pool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PowHitInfo : MonoBehaviour
{


    /// <summary>
    /// 设置信息
    /// </summary>
    /// <param name="q"></param>
    public void SetInfo(Quaternion q)
    {
        gameObject.transform.localRotation = q;
        //等待动画播放完毕
        StartCoroutine(WaitEnd());
    }

    /// <summary>
    /// 等待动画完成
    /// </summary>
    /// <returns></returns>
    IEnumerator WaitEnd()
    {

        yield return new WaitForSeconds(ParticleManager.ParticleSystemLength(transform));
        gameObject.SetActive(false);
        SingtonTemplet<GameObjectPoolManager>.Instance.RemoveGameObject(PoolConfig.R_PowerHitPool, gameObject);
    }
}
