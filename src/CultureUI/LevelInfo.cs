/*
 * Sets up a level's board: it shows ring pieces for the ring count, grows the base and its
 * background particles with that count, colours the base and centre piece, and plays per-ring
 * effects with an optional callback. Awake caches the child objects and their starting scale,
 * height and colour. OnDisable puts all of these back so a pooled board starts clean. UpdateData
 * prepares the board, YuanXinDown drops the centre piece, and ShowEffect plays the effect for one
 * ring.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections;
namespace CultureUI
{
    public class LevelInfo : MonoBehaviour
    {
        private readonly float bottomScale = 0.2f;
        private readonly float InitParticleSize  = 15f;
        /// <summary>
        /// Holds the callback of the latest ShowEffect call; a wait still running from an earlier
        /// call invokes this one.
        /// </summary>
        private Action CallBack;
        private GameObject ring;
        private GameObject bottom;
        private Color initMeshColor;
        private MeshRenderer bottomMash;
        private GameObject yuanxin;
        private GameObject EffectObj;
        private MeshRenderer yuanxinMesh;
        private float initBottomY;
        private float inityuanxinY;
        private float initBottomScale;
        private ParticleSystem BottomEffectBG;
        private GameObject curEffect;
        private void Awake()
        {
            ring = transform.Find("ring").gameObject;
            bottom = transform.Find("bottom").gameObject;
            yuanxin = transform.Find("yuanxin").gameObject;
            yuanxinMesh = yuanxin.GetComponent<MeshRenderer>();
            bottomMash = bottom.GetComponent<MeshRenderer>();
            EffectObj = transform.Find("Effect_03").gameObject;
            BottomEffectBG = bottom.transform.Find("Effect_BG/Effect/Particle").GetComponent<ParticleSystem>();
            initBottomY = bottom.transform.localPosition.y;
            initBottomScale = bottom.transform.localScale.x;
            inityuanxinY = yuanxin.transform.localPosition.y;
            // Reading material gives each renderer its own instance, so colour changes here stay
            // on this board.
            initMeshColor = bottomMash.material.color;
        }
        private void OnDisable()
        {
            InitEffect();
            // The centre piece goes back up, hidden, so the next use drops it again.
            InitYuanXin();
            GetRing(ring.transform.childCount, false);
            bottom.transform.localScale = new Vector3(initBottomScale, initBottomScale, initBottomScale);
            bottom.transform.localPosition = new Vector3(bottom.transform.localPosition.x, initBottomY, bottom.transform.localPosition.z);
            bottomMash.material.color = initMeshColor;
        }
        void InitYuanXin()
        {
            yuanxin.SetActive(false);
            yuanxin.transform.localPosition = new Vector3(0f, inityuanxinY, 0f);
        }
        public void UpdateData(int cycleNum)
        {
            ShowRing(cycleNum);
            GetBottomSize(cycleNum);
            SetparticleSize(cycleNum);

            // Colours arrive as 0 to 255 components and are divided by 255; for example 255, 128,
            // 0 becomes 1, 0.5, 0.
            bottomMash.material.color = new Color(SingtonTemplet< LevelModel >.Instance.GetLastColor().ColorR / 255f, SingtonTemplet<LevelModel>.Instance.GetLastColor().ColorG / 255f, SingtonTemplet< LevelModel >.Instance.GetLastColor().ColorB / 255f);
            yuanxinMesh.material.color = new Color(SingtonTemplet<LevelModel>.Instance.GetCycleCenterColor().ColorR / 255f, SingtonTemplet<LevelModel>.Instance.GetCycleCenterColor().ColorG / 255f, SingtonTemplet<LevelModel>.Instance.GetCycleCenterColor().ColorB / 255f);
        }
        void ShowRing(int cycleNum)
        {
            int count = cycleNum + 1;
            // Ring children are shown by index from zero, so cycleNum 2 shows the first three; a
            // count past the child count shows none and logs an error.
            if (count <= ring.transform.childCount)
            {
                GetRing(count, true);
            }
            else
            {
                Debug.LogError("超出环数预设值！");
            }
        }
        void GetRing(int count, bool active)
        {
            // Switches only the first count children and leaves the rest as they are, which is why
            // OnDisable and HideRing pass the full child count.
            for (int i = 0; i < count; i++)
            {
                ring.transform.GetChild(i).gameObject.SetActive(active);
            }
        }
        public void HideRing()
        {
            GetRing(ring.transform.childCount, false);
        }
        void GetBottomSize(int cyclenum)
        {
            // The base scale grows 0.2 per ring plus one: starting at 1 with cycleNum 2 gives 1 +
            // 3 × 0.2 = 1.6 on every axis.
            float size = initBottomScale + (cyclenum + 1) * bottomScale;
            bottom.transform.localScale = new Vector3(size, size, size);
        }
        public void YuanXinDown()
        {
            yuanxin.SetActive(true);
            // Moves to local height 0 over 0.5 s; InitYuanXin restores the starting height when
            // the board is disabled.
            yuanxin.transform.DOLocalMoveY(0f, 0.5f);
        }
        public void ShowEffect(int curCycle,Action call = null)
        {
            CallBack = call;
            InitEffect();
            // An index past the last effect child plays nothing, and the callback is then never
            // invoked.
            if(curCycle < EffectObj.transform.childCount)
            {
                Transform t = EffectObj.transform.GetChild(curCycle);
                curEffect = t.gameObject;
                t.gameObject.SetActive(true);
                StartCoroutine(WaitEffectEnd(t));
            }
        }
        /// <summary>
        /// 等待播放动画
        /// </summary>
        /// <returns></returns>
        IEnumerator WaitEffectEnd(Transform t)
        {
            yield return new WaitForSeconds(ParticleManager.ParticleSystemLength(t));
            // Hides curEffect, the effect of the latest call, which need not be t.
            curEffect.SetActive(false);
            CallBack?.Invoke();
        }
        void InitEffect()
        {
            int count = EffectObj.transform.childCount;
            for (int i = 0; i < count; i++)
            {
                EffectObj.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
        void SetparticleSize(int cyclenum)
        {
            // The background particle start size is 15 plus 10 per ring, so cycleNum 2 gives 35.
            BottomEffectBG.startSize = InitParticleSize + cyclenum * 10;
        }
    }
}
