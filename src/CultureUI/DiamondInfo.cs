/*
 * Drops a diamond onto its slot on a ring, chains the spawn of the next diamond, and flies it to
 * the gold counter once a ring knocks it away. UpdateData places it above its slot and tweens it
 * down. A few milliseconds later WaitMove asks the LevelManager for the diamond at the next index,
 * so diamonds appear one after another. When the tween ends the rigidbody turns dynamic, and a
 * "Cycle" trigger pushes the diamond out from the level centre. Update sends it to the counter
 * once it has moved 2 units, and OnDisable restores the pooled state and credits any gold not yet
 * counted.
 */
using DG.Tweening;
using UnityEngine;
namespace CultureUI
{
    public class DiamondInfo : MonoBehaviour
    {
        /// <summary>
        /// 待机特效
        /// </summary>
        private GameObject IdleEffect;
        /// <summary>
        /// Clip 0 plays on ring contact and clip 1 on the flight to the counter, so audioClip needs
        /// at least two entries.
        /// </summary>
        private AudioSource mAudioSouce;
        public AudioClip[] audioClip; 
        
        private readonly float dropHeight = 6f;
        private float r = 0f;
        private Vector3 targetPos;
        private LevelManager levelManager;

        private int diamondIndex = 0;
        private float waitMoveTime = 0.005f;
        private float moveTime = 0.35f;
        private readonly float rotateSpeed = 1.5f;

        private float CollisionMoveDis = 0f;
        private readonly float MoveDis = 2f;
        private bool IsCollision = false;
        private readonly float AddForce = 20f;
        private Vector3 InitScale;
        private Rigidbody rigi;
        private BoxCollider box;
        private RandomRotator randomRotator;
        /// <summary>
        /// Set by a trigger hit and cleared when the gold is credited, so each hit is counted once,
        /// by whichever of MoveToGoldEnd or OnDisable runs first.
        /// </summary>
        private bool IsAddGold = false;
        private void Awake()
        {
            IdleEffect = transform.Find("Model/Effect_04/idle").gameObject;
            mAudioSouce = GetComponent<AudioSource>();
            rigi = GetComponent<Rigidbody>();
            box = GetComponent<BoxCollider>();
            randomRotator = GetComponent<RandomRotator>();
            InitScale = transform.localScale;
        }
        private void OnEnable()
        {
            IdleEffect.SetActive(true);
        }
        private void OnDisable()
        {
            IdleEffect.SetActive(false);
            transform.localScale = InitScale;
            // Kinematic again so physics does not fight the next drop tween; MoveEnd releases it
            // when that tween completes.
            rigi.isKinematic = true;
            box.enabled = true;
            randomRotator.enabled = false;
            // A bounce still pending is dropped, so the next spawn falls before it flies.
            IsCollision = false;
            if (IsAddGold)
            {
                IsAddGold = false;
                SingtonTemplet<LevelModel>.Instance.levelManager.UpdateGold();
                transform.localScale = InitScale;
                transform.localPosition = Vector3.zero;
            }
        }
        void Update()
        {
            transform.Rotate(0f, 2f, 0f);
            if (IsCollision)
            {
                CollisionMoveDis = Vector3.Distance(transform.localPosition, targetPos);
                if (CollisionMoveDis >= MoveDis)
                {
                    IsCollision = false;
                    MoveToGold();
                }
            }
        }

        public void UpdateData(int index,int count,LevelManager level)
        {
            diamondIndex = index;
            levelManager = level;
            // Radius of ring index CycleNum - 1 from the level info; GetCyclePos uses it with
            // count and index to place this object on that ring.
            r = SingtonTemplet<LevelModel>.Instance.GetCurR(SingtonTemplet<LevelModel>.Instance.GetLevelInfo().CycleNum - 1);
            SingtonTemplet<LevelModel>.Instance.GetCyclePos(this.gameObject, r, count, index);
            // The resting point is 0.65 above the slot and the drop starts 6 above it, so for a
            // slot at local y 0 the diamond falls from 6 to 0.65.
            targetPos = new Vector3(transform.localPosition.x, transform.localPosition.y + 0.65f, transform.localPosition.z);
            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + dropHeight, transform.localPosition.z);
           
            MoveEffect();
        }
        private void OnTriggerEnter(Collider other)
        {
            if(other.tag == "Cycle")
            {
                randomRotator.enabled = true;
                randomRotator.SetAngularVelocity(10,20);
                // The force points from the level centre through the diamond and is 20 times that
                // offset, so diamonds further out are pushed harder.
                rigi.AddForce((transform.position - SingtonTemplet<LevelModel>.Instance.Center)*AddForce);
                IsCollision = true;
                mAudioSouce.clip = audioClip[0];
                if (SettingUI.IsMusic)
                {
                    mAudioSouce.Play();
                }
                IsAddGold = true;
            }
        }
        private void OnCollisionEnter(Collision collision)
        {
            if (collision.transform.tag == "Cycle")
            {
                // Unlike the trigger path, this does not set IsAddGold, which MoveToGoldEnd needs
                // before it credits gold and returns the diamond to the pool.
                IsCollision = true;
                mAudioSouce.clip = audioClip[0];
                if (SettingUI.IsMusic)
                {
                    mAudioSouce.Play();
                }
            }
        }

        System.Collections.IEnumerator WaitAudioTime()
        {
            yield return new WaitForSeconds(mAudioSouce.clip.length);
            SingtonTemplet<GameObjectPoolManager>.Instance.RemoveGameObject(PoolConfig.R_DiamondPool, this.gameObject);
        }
        private void MoveEffect()
        {
            // With OutQuart most of the 0.35 s drop happens early; physics is switched on only
            // once the tween completes.
            transform.DOMove(targetPos, moveTime).SetEase(Ease.OutQuart).onComplete = () =>
            {
                MoveEnd(); 
            };
            // Runs beside the tween, so the next diamond is requested after 0.005 s rather than
            // after this one lands.
            StartCoroutine(WaitMove());
        }
        private void MoveEnd()
        {
            rigi.isKinematic = false;
        }
        System.Collections.IEnumerator WaitMove()
        {
            yield return new WaitForSeconds(waitMoveTime);
            MoveNext();
        }
        void MoveNext()
        {
            diamondIndex++;
            levelManager.CreateDiamond(diamondIndex);
        }
        /// <summary>
        /// 移动到金币
        /// </summary>
        void MoveToGold()
        {
            transform.DOMove(levelManager.GetGoldPos(), 1.5f).onComplete = () =>
            {
                MoveToGoldEnd();
            };
            StartCoroutine(levelManager.GoldEffect(1f));
            
            mAudioSouce.clip = audioClip[1];
            if (SettingUI.IsMusic)
            {
                mAudioSouce.Play();
            }
           
        }
        void MoveToGoldEnd()
        {
            if (IsAddGold)
            {
                IsAddGold = false;
                SingtonTemplet<LevelModel>.Instance.levelManager.UpdateGold();
                transform.localScale = InitScale;
                transform.localPosition = Vector3.zero;
                SingtonTemplet<GameObjectPoolManager>.Instance.RemoveGameObject(PoolConfig.R_DiamondPool, this.gameObject);
            }
        }
    }
}
