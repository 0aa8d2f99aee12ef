/*
 * Shows floating text messages. Each call to InitData takes a pooled copy of the hidden template
 * Text, or clones a new one. It sets the message, tweens the copy upward by 200 while fading alpha
 * to 0.7 over one second, and starts a coroutine that returns the copy to the pool 0.1 seconds
 * after the tween ends. OnOpen and OnRefresh both pass userData as a string into InitData, so a
 * payload that is not a string gives a null message. m_TotalNum counts the messages on screen, and
 * the queue holds hidden copies ready for reuse.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;

namespace CultureUI
{
    public class MessageBoxUI : UIForm
    {
        [SerializeField]
        private Text m_MessageText;

        /// <summary>
        /// Pool of hidden message copies waiting to be reused. Only RemoveText adds to it.
        /// </summary>
        private Queue myQueue;

        /// <summary>
        /// Number of messages started and not yet finished. InitData raises it, and the coroutine
        /// lowers it after its wait.
        /// </summary>
        private int m_TotalNum;

        private RectTransform m_MessageTextRectTransform;
        

        public override void OnInit(int serialId, int depthInUI, object userData)
        {
            base.OnInit(serialId, depthInUI, userData);

            // The template stays hidden and is only cloned, so every shown message is a copy.
            m_MessageText.gameObject.SetActive(false);

            myQueue = new Queue();

            m_MessageTextRectTransform = m_MessageText.transform.GetComponent<RectTransform>();

        }

        public override void OnOpen(object userData)
        {
            base.OnOpen(userData);
            InitData(userData as string);
        }

        public override void OnRefresh(object userData)
        {
            base.OnRefresh(userData);
            InitData(userData as string);
        }

        public void InitData(string message)
        {
            float myTime = 1.0f;
            Ease myEase = Ease.InOutSine;
            GameObject obj;
            // A pooled copy is reused only when the pool holds more items than there are messages
            // on screen. After one message finishes, the pool has 1 and the count is 0, so the
            // copy is reused. With two messages showing and one pooled, 1 > 2 fails and a new
            // clone is made.
            if (myQueue.Count > m_TotalNum)
            {
                obj = (GameObject)myQueue.Dequeue();
            }else
            {
                obj = GameObject.Instantiate(m_MessageText.gameObject);
                obj.transform.SetParent(transform);
                // Both anchored positions are copied from the template so that the clone starts
                // where the template sits.
                obj.transform.GetComponent<RectTransform>().anchoredPosition = m_MessageTextRectTransform.anchoredPosition;
                obj.transform.GetComponent<RectTransform>().anchoredPosition3D = m_MessageTextRectTransform.anchoredPosition3D;
            }
            m_TotalNum++;


            obj.SetActive(true);
            Text text = obj.GetComponent<Text>();
            text.text = message;
            // Alpha is reset to full because a reused copy keeps the 0.7 alpha from its last fade.
            text.color = new Color(1, 1, 1, 1);
            obj.transform.DOLocalMoveY(m_MessageTextRectTransform.anchoredPosition.y + 200, myTime).SetEase(myEase); ;

            text.DOFade(0.7f, myTime).SetEase(Ease.Linear);

            StartCoroutine(onComplete(obj, myTime));
            
        }

        
        public IEnumerator<WaitForSeconds> onComplete(GameObject obj, float time)
        {
            // Waits 0.1 seconds past the tween length so that the move and fade finish before the
            // copy is hidden.
            yield return new WaitForSeconds(time + 0.1f);
            RemoveText(obj);
            m_TotalNum--;
        }

        public void RemoveText(GameObject obj)
        {
            // Stops the same object from being queued twice, which would let two messages share
            // one copy.
            if (myQueue.Contains(obj))
            {
                return;
            }
            myQueue.Enqueue(obj);
            obj.SetActive(false);
            // The position is reset so the next reuse starts at the template's spot and not at the
            // raised height.
            obj.transform.GetComponent<RectTransform>().anchoredPosition = m_MessageTextRectTransform.anchoredPosition;
            obj.transform.GetComponent<RectTransform>().anchoredPosition3D = m_MessageTextRectTransform.anchoredPosition3D;
        }

        public override void OnClose()
        {
            base.OnClose();

        }

        public void OnHide()
        {
            gameObject.SetActive(false);
        
        }

        public override void OnUpdate()
        {
            base.OnUpdate();
        }

        public override void OnDepthChanged(int uiGroupDepth, int depthInUIGroup)
        {
            base.OnDepthChanged(uiGroupDepth, depthInUIGroup);
        }
    }
}
