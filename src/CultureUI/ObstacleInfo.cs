/*
 * Moves one obstacle brick or gold piece around a ring centred on the level centre, and handles
 * its explosion, gold shattering and flight to the gold counter. UpdateData parses the ring and
 * speed settings and places the obstacle at its slot. FixedUpdate then advances its angle each
 * physics step, and CurPos turns that angle into a position facing the centre. The speed either
 * stays fixed or swings between the two given speeds. ShowEXHitEffect, HideObstacleGold and
 * MoveToGold each end by returning the object to its ring's pool, and OnDisable resets the flags
 * so a pooled obstacle can be reused.
 */
using DG.Tweening;
using UnityEngine;

namespace CultureUI
{
    public class ObstacleInfo : MonoBehaviour
    {
        /// <summary>
        /// 障碍物所在圆环层数
        /// </summary>
        public int cycleNum;
        /// <summary>
        /// 所在圆环顺逆时针的速度
        /// </summary>
        float speed1;
        /// <summary>
        /// 和speed1相反的速度
        /// </summary>
        float speed2;
        /// <summary>
        /// 在同一层圆环，当前障碍物运动速度 speed = speed1
        /// </summary>
        float speed;
        /// <summary>
        /// 当前圆环总个数
        /// </summary>
        int count;
        /// <summary>
        /// 角度的变换
        /// </summary>
        float changeAngle;
        /// <summary>
        /// 弧度
        /// </summary>
        float hudu;
        /// <summary>
        /// x轴坐标
        /// </summary>
        float x;
        /// <summary>
        /// z轴坐标
        /// </summary>
        float y;

        //角度
        float angle;
        //半径
        float r;
        //障碍物材质
        MeshRenderer mesh;
        //障碍物爆炸特效
        GameObject HitEffect;
        //是否ch再当前圆环中，会有速度变化
        bool IsSpeedChange = false;
        //判断是否为顺逆
        bool IsResetStart = false;
        //执行特效时间
        float time = 0f;
        /// <summary>
        /// Change in speed per physics step while speed swings between speed1 and speed2.
        /// </summary>
        private readonly float SpeedStep = 1f;
        //移动距离，超出该距离执行收集金币特效
        private  readonly float MoveDis = 2f;
        //运动时间
        private float SpeedTime = 0.02f;
        private readonly int littleDiamondCount = 5;
        //双重bug时失败复活之后的速度倍率
        private readonly float FailAliveSpeed = 0.5f;
        /// <summary>
        /// 是否含有金币
        /// </summary>
        private bool IsGold = false;
        private GameObject Gold;
        private GameObject GoldFracture;
        //金币爆炸效果
        private GameObject GoldBlast;
        private Vector3 InitScale;
        private Rigidbody rigi;
        private bool IsCollision = false;
        private float CollisionMoveDis = 0f;
        private Vector3 InitPos;
        private Vector3 InitGoldPos;
        private bool IsMove = false;
        private BoxCollider goldBox;
        //障碍物所在单元位置
        private int PosNum = -1;

        /// <summary>
        /// Set by HideObstacleGold; FixedUpdate then skips all movement until OnDisable clears it.
        /// </summary>
        private bool GoldIsHit = false;
        private void Awake()
        {
            mesh = transform.Find("zhuan").GetComponent<MeshRenderer>();
            // Reading material gives this renderer its own copy, so the fixed brick colour applies
            // to this obstacle alone.
            mesh.material.color = new Color(60 / 255f, 80 / 255f, 90 / 255f);
            Gold = transform.Find("Gold").gameObject;
            goldBox = Gold.transform.GetComponent<BoxCollider>();
            GoldBlast = Gold.transform.Find("Model/Effect_04/blast").gameObject;
            GoldFracture = transform.Find("Effect_16").gameObject;
            HitEffect = transform.Find("Effect_12").gameObject;
            rigi = Gold.GetComponent<Rigidbody>();
            InitScale = Gold.transform.localScale;
            // Resting local position of the gold piece, restored in UpdateData and OnDisable after
            // MoveToGoldEnd zeroes it.
            InitGoldPos = new Vector3(0f,0.65f,0f);
        }
        /// <summary>
        /// 更新障碍物参数
        /// </summary>
        /// <param name="data">其实层数，数量位置，移动速度</param>
        /// <param name="posNum"></param>
        public void UpdateData(string data, int posNum, bool isGold = false)
        {
            IsGold = isGold;
            if (isGold)
            {
                mesh.gameObject.SetActive(false);
                Gold.SetActive(true);
            }
            else
            {
                mesh.gameObject.SetActive(true);
            }
            angle = 0f;
            // data must hold at least three comma-separated numbers with the ring number first;
            // missing or unparsable fields throw.
            string[] fields = data.Split(',');
            //目标圆环层数
            cycleNum = int.Parse(fields[0]);
            //圆环顺逆时针速度
            speed1 = float.Parse(fields[1]);
            speed2 = float.Parse(fields[2]);
            // Ring numbers start at 1, so cycleNum - 1 is the index for slot count and radius;
            // count must be above zero for the angle step to be finite.
            count = SingtonTemplet<LevelModel>.Instance.GetCurCount(cycleNum - 1);
            // Speeds are compared by their printed form, so "1,30,30" gives a fixed speed and
            // "1,20,60" a swinging one.
            if(speed1.ToString() == speed2.ToString())
            {
                IsSpeedChange = false;
            }
            else
            {
                IsSpeedChange = true;
            }
            // Movement always starts at the smaller of the two speeds.
            if(speed1 < speed2)
            {
                speed = speed1;
            }
            else
            {
                speed = speed2;
            }
            IsResetStart = false;
            r = SingtonTemplet<LevelModel>.Instance.GetCurR(cycleNum - 1);
            // With 7 slots the step is 51.43 degrees, so the slots are spaced evenly.
            changeAngle = 360f / count;
            // Slot posNum sits posNum steps from angle 0; with 4 slots, slot 3 starts at 270
            // degrees.
            angle += changeAngle * posNum;
            CurPos();
            // InitPos is the reference point for the distance check in FixedUpdate.
            InitPos = transform.localPosition;
            Gold.transform.localPosition = InitGoldPos;
            PosNum = posNum;
        }
        /// <summary>
        /// 播放爆炸
        /// </summary>
        public void ShowEXHitEffect()
        {
            if (mesh != null)
            {
                if (mesh.enabled)
                {
                    mesh.enabled = false;
                }
            }
            if(HitEffect != null)
            {
                HitEffect.SetActive(true);
            }
            AudioManager.PlayAudioEffectB(AudioConfig.Fragmentation);

            // A coroutine cannot start on an inactive object, so the wait before pooling is
            // skipped when the obstacle is hidden.
            if (gameObject.activeSelf)
            {
                StartCoroutine(WaitEffectEnd());
            }
        }
        System.Collections.IEnumerator WaitEffectEnd()
        {
            yield return new WaitForSeconds(0.5f);
            // The pool is chosen by ring number, so cycleNum must still hold the value set by
            // UpdateData.
            SingtonTemplet<GameObjectPoolManager>.Instance.RemoveGameObject(PoolConfig.GetObstaclePool(cycleNum), this.gameObject);
        }
        /// <summary>
        /// 隐藏障碍物
        /// </summary>
        public void HideObstacleGold()
        {
            // Raised first so FixedUpdate stops moving the obstacle while the gold breaks.
            GoldIsHit = true;
            goldBox.enabled = false;
            Gold.SetActive(false);
            ShowGoldFracture();
            // Spawns ten small diamonds at the obstacle's world position; the obstacle goes back
            // to its pool right after, without waiting for the fracture effect.
            SingtonTemplet<LevelModel>.Instance.levelManager.CreateLittleDiamond(10, transform.position, 3f, 0.15f, 0.2f, 1.5f);
            SingtonTemplet<GameObjectPoolManager>.Instance.RemoveGameObject(PoolConfig.GetObstaclePool(cycleNum), this.gameObject);
        }
        void MoveToGold()
        {
            // Freezes the orbit in FixedUpdate while the gold grows to scale 2 and flies to the
            // counter over the same 2 s.
            IsMove = true;
            Gold.transform.DOScale(2f,2f);
            Gold.transform.DOMove(SingtonTemplet<LevelModel>.Instance.levelManager.GetGoldPos(), 2f).onComplete = () =>
            {
                MoveToGoldEnd();
            };
            StartCoroutine(SingtonTemplet<LevelModel>.Instance.levelManager.GoldEffect(1f));
            // Gold is credited 1 s into the 2 s flight, before the piece arrives.
            StartCoroutine(WaitAddGold());
        }
        System.Collections.IEnumerator WaitAddGold() 
        {
            yield return new WaitForSeconds(1f);
            SingtonTemplet<LevelModel>.Instance.levelManager.UpdateObstaleGold(5);
        }
        void MoveToGoldEnd()
        {
            Gold.transform.localScale = InitScale;
            Gold.transform.localPosition = Vector3.zero;
            SingtonTemplet<GameObjectPoolManager>.Instance.RemoveGameObject(PoolConfig.GetObstaclePool(cycleNum), this.gameObject);
        }
        private void OnDisable()
        {
            HitEffect.SetActive(false);
            mesh.enabled = true;
            mesh.gameObject.SetActive(true);
            Gold.SetActive(false);
            IsGold = false;
            Gold.transform.localPosition = InitGoldPos;
            IsMove = false;
            goldBox.enabled = true;
            // World position and rotation are cleared too, because CurPos sets them directly.
            transform.rotation = Quaternion.identity;
            transform.position = Vector3.zero;
            IsCollision = false;
            IsSpeedChange = false;
            angle = 0f;
            speed = 0f;
            GoldIsHit = false;
            GoldFracture.SetActive(false);
        }
        private void FixedUpdate()
        {
            if (GoldIsHit)
            {
                return;
            }
            // Nothing moves while the EX prop is active, while the level has obstacle movement
            // off, or after the gold is hit.
            if(SingtonTemplet<PropManager>.Instance.CurPropType == PropType.EX)
            {
                return;
            }
            if (!SingtonTemplet<LevelModel>.Instance.IsMoveObstacle)
            {
                return;
            }
            // Once flagged, the obstacle starts its gold flight when it is 2 units or more from
            // where UpdateData placed it; the flag is then cleared so the flight starts once.
            if (IsCollision)
            {
                CollisionMoveDis = Vector3.Distance(transform.localPosition, InitPos);
                if (CollisionMoveDis >= MoveDis)
                {
                    if (IsCollision)
                    {
                        MoveToGold();
                        IsCollision = false;
                    }
                }
            }
            // The angle stays frozen during the gold flight and after failure.
            if (IsMove)
            {
                return;
            }
            if (SingtonTemplet<LevelModel>.Instance.IsFail)
            {
                return;
            }
            //角度增量
            if (!IsSpeedChange)
            {
                // In FixedUpdate Time.deltaTime is the fixed step, so speed is in degrees per
                // second; after a revive it is halved, so 40 becomes 20.
                if (SingtonTemplet<LevelModel>.Instance.IsFailResurrecte)
                {
                    angle += Time.deltaTime * speed * FailAliveSpeed;
                }
                else
                {
                    angle += Time.deltaTime * speed;
                }
                CurPos();
            }
            else
            {
                if (SingtonTemplet<LevelModel>.Instance.IsFailResurrecte)
                {
                    angle += Time.deltaTime * speed * FailAliveSpeed;
                }
                else
                {
                    angle += Time.deltaTime * speed;
                }
                CurPos();
                // Speed climbs 1 per step up to speed2, then falls back to speed1. With 20 and 60
                // that is 40 steps each way, or 0.8 s at a 0.02 s step. A bound can be passed by
                // less than 1 when the gap is not a whole number.
                if (speed1 < speed2)
                {
                    if (!IsResetStart)
                    {
                        speed += SpeedStep;
                        if (speed >= speed2)
                        {
                            IsResetStart = true;
                        }
                    }
                    else
                    {
                        speed -= SpeedStep;
                        if (speed <= speed1)
                        {
                            IsResetStart = false;
                        }
                    }
                }
                else if (speed1 > speed2)
                {
                    if (!IsResetStart)
                    {
                        speed -= SpeedStep;
                        if (speed <= speed2)
                        {
                            IsResetStart = true;
                        }
                    }
                    else
                    {
                        speed += SpeedStep;
                        if (speed >= speed1)
                        {
                            IsResetStart = false;
                        }
                    }
                }
            }
        }

        void CurPos()
        {
            //弧度
            hudu = angle / 180 * Mathf.PI;
            x = SingtonTemplet<LevelModel>.Instance.Center.x + r * Mathf.Sin(hudu);
            y = SingtonTemplet<LevelModel>.Instance.Center.z + r * Mathf.Cos(hudu * -1);
            transform.position = new Vector3(x, SingtonTemplet<LevelModel>.Instance.Center.y, y);
            // Turns the obstacle's forward axis toward the centre so it stays aligned with the
            // ring as it moves.
            transform.LookAt(SingtonTemplet<LevelModel>.Instance.Center);
        }
        /// <summary>
        /// 改变运动方向
        /// </summary>
        void ChangeSpeed()
        {

        }
        void UpdateSpeed()
        {
            Debug.Log("1");
            angle += speed * SpeedTime;
            CurPos();
        }

        #region 金币碎裂效果
        public void ShowGoldFracture()
        {
            GoldFracture.SetActive(true);
            if (gameObject.activeSelf)
            {
                StartCoroutine(GoldFractureEnd());
            }
        }
        System.Collections.IEnumerator GoldFractureEnd()
        {
            yield return new WaitForSeconds(ParticleManager.ParticleSystemLength(GoldFracture.transform));
            GoldFracture.SetActive(false);
        }
        #endregion
    }
}
