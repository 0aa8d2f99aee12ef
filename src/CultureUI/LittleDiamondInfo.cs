/*
 * Animates a small diamond that bursts out near a centre, drifts outward, then flies to the gold
 * counter, where it adds gold and returns to its pool. SetPos starts the chain, and each tween's
 * completion or coroutine triggers the next stage. IsFloat gates the drift in Update.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;

namespace CultureUI
{
    public class LittleDiamondInfo : MonoBehaviour
    {
        float angle;
        float hudu;
        float R;
        float x;
        float y;
        Vector3 TargetPos;
        private bool IsFloat = false;
        private Vector3 Center;
        public void SetPos(int curposNum, int totalcount, Vector3 center, float r = 1f, float spreadtime = 0.15f, float floattime = 0.5f, float movegoldtime = 1f)
        {
            // r replaces the default spread radius of 4.
            rang = r;
            Center = center;
            // Starts 1.5 above and 1 behind the centre before spreading.
            transform.position = new Vector3(center.x, center.y + 1.5f, center.z - 1f);
            SpreadEffect();
        }
        void Update()
        {
            if (!IsFloat)
            {
                return;
            }
            // Each frame adds 1% of the offset from Center, so the offset grows by a factor of
            // 1.01 per frame during the 0.5 s of floating.
            transform.position += (transform.position - Center) * 0.01f;
        }
        //展开效果
        void SpreadEffect()
        {
            transform.DOMove(GetCycleRandomPoint(), 0.15f).onComplete = () =>
            {
                SpreadEffectEnd();
            };
        }
        void SpreadEffectEnd()
        {
            IsFloat = true;
            StartCoroutine(WaitFloat());
        }
        IEnumerator WaitFloat()
        {
            yield return new WaitForSeconds(0.5f);
            IsFloat = false;
            WaitTime();
        }
        void WaitTime()
        {
            transform.DOMove(SingtonTemplet<LevelModel>.Instance.levelManager.GetGoldPos(), 1f).onComplete = () =>
            {
                MoveEnd();
            };
            
        }
        void MoveEnd()
        {
            SingtonTemplet<LevelModel>.Instance.levelManager.UpdateGold();
            SingtonTemplet<GameObjectPoolManager>.Instance.RemoveGameObject(PoolConfig.R_LittleDiamondPool, gameObject);
        }
        void CurPos(Vector3 center)
        {
            hudu = angle / 180 * Mathf.PI;
            x = center.x + R * Mathf.Sin(hudu);
            y = center.z + R * Mathf.Cos(hudu * -1);
            TargetPos = new Vector3(x, center.y ,  y);
        }
        float rang = 4f;
        Vector3 GetCycleRandomPoint()
        {
            // insideUnitCircle has a z of 0, so the spread lies in the X-Y plane around the
            // current position, up to rang away.
            Vector3 point = Random.insideUnitCircle;
            point = point * rang + this.transform.position;
            // A point within rang/2 of Center is pushed by rang/2 on each axis; with rang 3 that
            // adds 1.5 to x, y and z.
            if (Vector3.Distance(point, Center) <= rang / 2f)
            {
                point = new Vector3(point.x + rang / 2f, point.y + rang / 2f, point.z + rang / 2f);
            }
            return point;
        }
    }
}
