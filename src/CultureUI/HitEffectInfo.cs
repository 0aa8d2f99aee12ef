/*
 * Shows the hit burst sized for the ring that was struck, then returns it to its pool and reports
 * the level as failed. SetInfo looks up the particle child once, places and stretches it from a
 * per-ring table and tints it with the current bullet colour. It then starts a wait as long as the
 * particle system lasts, after which WaitEnd runs.
 */
using UnityEngine;
namespace CultureUI
{
    public class HitEffectInfo : MonoBehaviour
    {
        private ParticleSystem ParticleObj;
        private float ParticlePosZ;
        private float ParticleShapeScaleY;
        private bool IsInit = false;
        void Init()
        {
            if (IsInit == false)
            {
                ParticleObj = transform.Find("Particle").GetComponent<ParticleSystem>();
                IsInit = true;
            }
        }
        public void SetInfo(int cycleNum)
        {
            Init();
            //粒子效果大小
            SetEffectSize(cycleNum);
            //粒子颜色
            ParticleManager.ParticleSystemColor(transform, SingtonTemplet<LevelModel>.Instance.CurBulletColor);
            SingtonTemplet<LevelModel>.Instance.levelManager.GetWeaponPos();

            StartCoroutine(WaitEnd());
        }
        System.Collections.IEnumerator WaitEnd()
        {
            yield return new WaitForSeconds(ParticleManager.ParticleSystemLength(this.transform));
            SingtonTemplet<GameObjectPoolManager>.Instance.RemoveGameObject(PoolConfig.R_HitEffectPool, this.gameObject);
            // Failure is raised only after the effect has finished and been handed back to the
            // pool.
            SingtonTemplet<LevelModel>.Instance.levelManager.Fail();
        }
        void SetEffectSize(int cycleNum)
        {
            // Only rings 1 to 4 are in the table; any other number keeps the previous call's
            // values, or zero on first use.
            if (cycleNum == 1)
            {
                ParticlePosZ = -2.32f;
                ParticleShapeScaleY = 7.31f;
            }
            else if (cycleNum == 2)
            {
                ParticlePosZ = -2.86f;
                ParticleShapeScaleY = 6.25f;
            }
            else if (cycleNum == 3)
            {
                ParticlePosZ = -3.28f;
                ParticleShapeScaleY = 5.44f;
            }
            else if (cycleNum == 4)
            {
                ParticlePosZ = -4.21f;
                ParticleShapeScaleY = 3.99f;
            }
            ParticleObj.transform.localPosition = new Vector3(SingtonTemplet<LevelModel>.Instance.Center.x, 0f, ParticlePosZ);
            // ShapeModule is a struct view onto the system, so writing to the copy still changes
            // the particle shape; only the Y scale is replaced.
            ParticleSystem.ShapeModule shape = ParticleObj.shape;
            shape.scale = new Vector3(ParticleObj.shape.scale.x, ParticleShapeScaleY, ParticleObj.shape.scale.z);
        }
    }
}
