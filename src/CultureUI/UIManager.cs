/*
 * Acts as a singleton that builds, caches, shows, hides and destroys screens keyed by integer id.
 * It loads their prefabs from Resources and stretches them over the scene object named Canvas. It
 * ticks every cached form from FixedUpdate. It writes an online timestamp to PlayerPrefs once a
 * minute and again when it is destroyed. Its helpers format large numbers with k, M, B and T
 * suffixes and turn PlayerPrefs timestamps into elapsed minutes or seconds, which WelfareUI uses
 * to time its ship cooldown and bonus reset.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Text;
using System;

namespace CultureUI
{
    public class UIManager : MonoBehaviour, IUIManager
    {
        public static UIManager Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// The first UIManager to wake becomes the instance. A later one leaves it in place but
        /// still builds its own map.
        /// </summary>
        private static UIManager instance;

        private Dictionary<int, UIForm> m_UIFormMap;
        private GameObject m_Canvas;

        private float m_ElapseSeconds = 0;

        /// <summary>
        /// Must run before any OpenUIForm call, because the form map and the canvas reference are
        /// only created here.
        /// </summary>
        public void Awake()
        {
            if (instance == null)
            {
                instance = this;
            }
            m_UIFormMap = new Dictionary<int, UIForm>();

            m_Canvas = GameObject.Find("Canvas");

        }

        public void OpenUIForm<T>(int serialId, string prefabName, object userData = null) where T : UIForm
        {
            // An id opens a new instance only once. A later open of the same id refreshes the
            // cached form and reactivates it, even if it was hidden.
            if (!m_UIFormMap.ContainsKey(serialId))
            {
                GameObject formObject = Instantiate(Resources.Load("Prefab/UIPrefab/" + prefabName)) as GameObject;
                T form = formObject.GetComponent<T>();
                // If the prefab lacks a T component, one is added, so the caller still gets a
                // working form.
                if (!form)
                {
                    Debug.LogWarning("GetComponent<T> null  T.Name = " + typeof(T).Name);
                    form = formObject.AddComponent<T>();
                }
                form.OnInit(serialId, serialId, userData);
                form.OnOpen(userData);

                // The form is registered before the ADManager check, so ADManager is tracked and
                // ticked like any form but is left without a parent.
                m_UIFormMap[serialId] = form;

                //生成ADManager这个特殊预制体（因为这个要动态变化父物体，如果放在Canvas里，UIform里不做挂载）
                if (serialId == (int)UIFormId.ADManager)
                {
                    return;
                }

                RectTransform oTransform = formObject.GetComponent<RectTransform>();

                //父物体设置为canvas，方便显示
                formObject.transform.SetParent(m_Canvas.transform);
                //重置锚点
                oTransform.offsetMin = Vector2.zero;
                oTransform.offsetMax = Vector2.zero;
                oTransform.anchorMin = Vector2.zero;
                oTransform.anchorMax = new Vector2(1, 1);
                oTransform.anchoredPosition = Vector2.zero;
                oTransform.anchoredPosition3D = Vector3.zero;

                formObject.transform.localScale = new Vector3(1f, 1f, 1f);


            }
            else
            {
                (m_UIFormMap[serialId] as T).OnRefresh(userData);
                m_UIFormMap[serialId].gameObject.SetActive(true);
            }


        }

        public void CloseUIForm(int serialId)
        {
            if (m_UIFormMap.ContainsKey(serialId))
            {
                // The whole screen is destroyed and its id forgotten, so HasUIForm reports false
                // and the next OpenUIForm builds it again.
                Destroy(m_UIFormMap[serialId].gameObject);
                m_UIFormMap.Remove(serialId);
            }
        }

        /// <summary>
        /// Hiding keeps the object and its map entry, so ShowUIForm or OpenUIForm brings it back
        /// with its state intact.
        /// </summary>
        public void HideUIForm(int serialId)
        {
            if (m_UIFormMap.ContainsKey(serialId))
            {
                m_UIFormMap[serialId].gameObject.SetActive(false);
            }

        }

        public void ShowUIForm(int serialId)
        {
            if (m_UIFormMap.ContainsKey(serialId))
            {
                m_UIFormMap[serialId].gameObject.SetActive(true);
            }

        }

        /// <summary>
        /// 判断Ui界面是否存在
        /// </summary>
        /// <param name="serialId"></param>
        /// <returns></returns>
        public bool HasUIForm(int serialId)
        {
            return m_UIFormMap.ContainsKey(serialId);
        }

        public T GetUIForm<T>(int serialId) where T : UIForm
        {
            if (m_UIFormMap.ContainsKey(serialId))
            {
                // Returns null if no form is stored for the id or if the stored form is not a T.
                return m_UIFormMap[serialId].GetComponent<UIForm>() as T;
            }

            return null;
        }

        /// <summary>
        /// Time.deltaTime inside FixedUpdate equals the fixed step. Subtracting 60 instead of
        /// zeroing keeps the overshoot, so the stamp is written every 60 seconds of accumulated
        /// time.
        /// </summary>
        public void FixedUpdate()
        {
            m_ElapseSeconds += Time.deltaTime;
            if (m_ElapseSeconds >= 60)
            {
                m_ElapseSeconds -= 60;
                SetOfflineTime();
            }

            if (m_UIFormMap == null)
            {
                return;
            }

            foreach (KeyValuePair<int, UIForm> ui in m_UIFormMap)
            {
                // A destroyed form compares as false here and is skipped. Inactive forms still get
                // OnUpdate, so their timers keep running while hidden.
                if (ui.Value)
                {
                    ui.Value.OnUpdate();
                }
            }

        }

        /// <summary>
        /// The timestamp is saved before the forms close, so the last online time is recorded even
        /// when the scene is torn down.
        /// </summary>
        public void OnDestroy()
        {
            SetOfflineTime();
            if (m_UIFormMap == null)
            {
                return;
            }

            foreach (KeyValuePair<int, UIForm> ui in m_UIFormMap)
            {
                if (ui.Value)
                {
                    ui.Value.OnClose();
                }
            }

            m_UIFormMap.Clear();
        }

        //将具体的金钱数转化为xx.xk,xx,xM的样式
        public string GetNumberString(float num)
        {
            // Negative input is clamped to 0. Each band scales the number down and keeps one
            // decimal: 1500 gives "1.5k" and 2.5e6 gives "2.5M". Values below 1000 get no
            // decimals, so 999.6 gives "1000". Only the T band can reach 1000 after scaling, so
            // 2.5e15 gives "2500T". The decimal separator follows the current culture.
            float realNum = 0f;
            string suffix = "";
            string numString = "";
            StringBuilder sb = new StringBuilder();

            if (num < 0)
            {
                num = 0;
            }

            // For example, 1.5e12 shows as "1.5T".
            if (num >= Mathf.Pow(10, 12))
            {
                suffix = "T";
                realNum = num * Mathf.Pow(10, -12);
                if (realNum >= 1000)
                {
                    numString = String.Format("{0:f0}", realNum);
                }
                else
                {
                    numString = String.Format("{0:f1}", realNum);
                }
            }
            else if (num >= Mathf.Pow(10, 9))
            {
                suffix = "B";
                // For example, 5e9 shows as "5.0B", and 5e11 shows as "500.0B".
                realNum = num * Mathf.Pow(10, -9);
                if (realNum >= 1000)
                {
                    numString = String.Format("{0:f0}", realNum);
                }
                else
                {
                    numString = String.Format("{0:f1}", realNum);
                }
            }
            else if (num >= Mathf.Pow(10, 6))
            {
                suffix = "M";
                realNum = num * Mathf.Pow(10, -6);
                if (realNum >= 1000)
                {
                    numString = String.Format("{0:f0}", realNum);
                }
                else
                {
                    numString = String.Format("{0:f1}", realNum);
                }
            }
            else if (num >= Mathf.Pow(10, 3))
            {
                suffix = "k";
                realNum = num * Mathf.Pow(10, -3);
                if (realNum >= 1000)
                {
                    numString = String.Format("{0:f0}", realNum);
                }
                else
                {
                    numString = String.Format("{0:f1}", realNum);
                }
            }
            else
            {

                realNum = num;
                numString = String.Format("{0:f0}", realNum);

            }

            return sb.Append(numString).Append(suffix).ToString();
        }

        //记录当前在线时间
        public void SetOfflineTime()
        {
            // The stored value is minutes since the Unix epoch, not seconds. It is the same stamp
            // that GetOfflineTime reads.
            DateTime now = DateTime.Now;
            long timeStamp = DateTimeToStamp(now);

            PlayerPrefs.SetString("OnlineTimeStamp", timeStamp.ToString());
        }

        //获取离线时间
        public long GetOfflineTime()
        {
            // Returns the whole minutes since the last SetOfflineTime. If no stamp exists, it
            // stores now and returns 0. A stored string that is not numeric makes long.Parse
            // throw.
            DateTime now = DateTime.Now;
            long nowTime = DateTimeToStamp(now);

            long lastTime = nowTime;
            string key = "OnlineTimeStamp";
            if (PlayerPrefs.HasKey(key))
            {
                lastTime = long.Parse(PlayerPrefs.GetString(key, lastTime.ToString()));
                PlayerPrefs.SetString(key, lastTime.ToString());
            }
            else
            {
                PlayerPrefs.SetString(key, lastTime.ToString());
            }

            return nowTime - lastTime;
        }
        //获取加成到当前时间的时长
        public long GetJiachengTime()
        {
            // Returns the seconds since WelfareUI last wrote ReceiveJiachengTimeStamp, or 0 if it
            // was never written. For example, a stamp of 1000 with now at 1600 gives 600. That
            // meets WelfareUI's 600-second window, so the bonus is reset.
            DateTime now = DateTime.Now;
            long nowTime = DateTimeToStampByS(now);

            long lastTime = nowTime;
            string key = "ReceiveJiachengTimeStamp";
            if (PlayerPrefs.HasKey(key))
            {
                lastTime = long.Parse(PlayerPrefs.GetString(key, lastTime.ToString()));
                PlayerPrefs.SetString(key, lastTime.ToString());
            }
            return nowTime - lastTime;
        }
        //接受时间
        public long GetReceiveTime()
        {
            // Returns the seconds since the last ship claim stamped ReceiveTimeStamp, or 0 before
            // any claim. WelfareUI compares this with its 900-second cooldown.
            DateTime now = DateTime.Now;
            long nowTime = DateTimeToStampByS(now);

            long lastTime = nowTime;
            string key = "ReceiveTimeStamp";
            if (PlayerPrefs.HasKey(key))
            {
                lastTime = long.Parse(PlayerPrefs.GetString(key, lastTime.ToString()));
                PlayerPrefs.SetString(key, lastTime.ToString());
            }
            return nowTime - lastTime;
        }
        //翻倍
        public long GetDoubleTime()
        {
            // Uses the same pattern as the other getters for the DoubleTimeStamp key: seconds
            // since that stamp, or 0 when it is absent.
            DateTime now = DateTime.Now;
            long nowTime = DateTimeToStampByS(now);

            long lastTime = nowTime;
            string key = "DoubleTimeStamp";
            if (PlayerPrefs.HasKey(key))
            {
                lastTime = long.Parse(PlayerPrefs.GetString(key, lastTime.ToString()));
                PlayerPrefs.SetString(key, lastTime.ToString());
            }
            return nowTime - lastTime;
        }

        public long DateTimeToStamp(DateTime now)
        {
            // The epoch is shifted into local time so that subtracting it from local DateTime.Now
            // gives the elapsed Unix time. The cast truncates any partial minute.
            DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
            return (long)((now - startTime).TotalMinutes);
        }

        public long DateTimeToStampByS(DateTime now)
        {
            DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
            // Uses the same epoch as DateTimeToStamp but counts whole seconds. Every seconds-based
            // PlayerPrefs stamp in WelfareUI uses this form.
            return (long)((now - startTime).TotalSeconds);
        }
    }
}
