/*
 * Drives a welfare button that drops from above the top edge of its canvas to below the bottom. On
 * its first click it glides toward a fixed corner and opens the welfare panel through SynthesisUI.
 * StartFlow must run first, because it computes every position and the speed from the parent
 * canvas size. Update then moves this object's transform each frame according to the flowing and
 * shrinking flags. Receive starts a countdown that redraws the time text once a second through
 * Invoke and hides the button when it reaches zero.
 */
using UnityEngine;
using UnityEngine.UI;
namespace CultureUI
{
    public class TimeLimitedFlowWelfareUI : MonoBehaviour
    {
        [SerializeField]
        private Button m_WelfareRootView;
        [SerializeField]
        private Text m_TimeTextView;
        [SerializeField]
        private GameObject m_ParentView;

        //时间限定流动福利UI
        private const float m_Speed = 0.004f;
        /// <summary>
        /// Unused; the shrink movement below uses a fixed lerp factor of 0.1.
        /// </summary>
        private const float m_ShrikingSpeed = 0.8f;

        private Vector3 m_InitPosition = new Vector3(-900, 0, 0);
        private Vector3 m_EndPosition = new Vector3(-900, 0, 0);
        private Vector3 m_FixedPosition = new Vector3(0, 0, 0);
        private Vector3 m_FlowVelocity = new Vector3(0, 0, 0);

        private bool m_IsFlowing = false;
        private bool m_IsShriking = false;
        private bool m_OpenPanelMode = false;
        private bool m_HasReceived = false;
        private RectTransform m_RectTransform;

        /// <summary>
        /// Countdown length in seconds. The value is decremented before it is drawn, so the first
        /// text shown is 4:59, and minutes and seconds are not zero-padded, so 65 shows as 1:5.
        /// </summary>
        private int m_TimeCount = 300;

        public SynthesisUI synthesisUI;

        // Start is called before the first frame update
        void Start()
        {
            // This is null while the SynthesisUI screen is not open, because GetUIForm returns
            // null for an id it has not registered.
            synthesisUI = UIManager.Instance.GetUIForm<SynthesisUI>((int)UIFormId.SynthesisUI);
        }

        //流动的方式呈现
        void Update()
        {
            if (m_WelfareRootView)
            {
                // The object moves by m_FlowVelocity each frame until its y drops below
                // m_EndPosition.y. After that it stays where it is unless a click has switched on
                // shrinking.
                if (m_IsFlowing && transform.localPosition.y >= m_EndPosition.y)
                {
                    transform.localPosition += m_FlowVelocity;
                }
                else if (m_IsShriking)
                {
                    // Each frame covers 10% of the remaining distance, so the object eases in and
                    // only approaches the corner; the speed depends on frame rate.
                    transform.localPosition = Vector3.Lerp(transform.localPosition, m_FixedPosition, 0.1f);
                }
            }
            else
            {
                return;
            }
        }



        //开始流动
        public void StartFlow(float x)
        {
            if(m_WelfareRootView)
            {
                Debug.Log("m_WelfareRootView StartFlow");
                m_TimeTextView.text = "";
                m_RectTransform = m_WelfareRootView.GetComponent<RectTransform>();
                m_WelfareRootView.gameObject.SetActive(true);
                Canvas Touming = m_WelfareRootView.GetComponentInParent<Canvas>();

                float Canvas_hight = Touming.GetComponent<RectTransform>().sizeDelta.y;
                float Canvas_width = Touming.GetComponent<RectTransform>().sizeDelta.x;
                float Image_Size = m_WelfareRootView.GetComponent<RectTransform>().sizeDelta.y;

                //起始位置
                m_InitPosition.x = x;
                // For a canvas 1920 high with a 200-high image, the start y is 1060, just above
                // the top edge, and the end y is -1060. The step per frame is -7.68, so the fall
                // takes about 276 frames.
                m_InitPosition.y = Canvas_hight / 2 + Image_Size / 2;

                //包头停止的位置
                m_EndPosition.x = m_InitPosition.x;
                m_EndPosition.y = -Canvas_hight / 2 - Image_Size / 2;

                //包头收缩结束位置
                m_FixedPosition.x = Canvas_width / 2 - Image_Size;
                m_FixedPosition.y = Canvas_hight / 2 - Image_Size - 200;

                //速度
                m_FlowVelocity.y = -Canvas_hight * m_Speed;

                m_WelfareRootView.transform.localPosition = m_InitPosition;
                m_WelfareRootView.transform.localScale = new Vector3(1f, 1f, 1f);
                m_IsFlowing = true;
            }


        }

        //点击事件
        public void OnClickTimeLimitedFlow()
        {
            Debug.Log("m_WelfareRootView click");
            // The first click switches from flowing to shrinking toward the corner and opens the
            // panel. Every later click opens the panel and hides this button.
            if (m_OpenPanelMode)
            {
                synthesisUI.ShowTimeLimitedWelfarePanel();
                //隐藏时间限定福利流动按钮
                synthesisUI.HideTimeLimitedWelfareFlowBtn();

            }
            else
            {
                m_OpenPanelMode = true;
                m_IsFlowing = false;
                m_IsShriking = true;

                synthesisUI.ShowTimeLimitedWelfarePanel();
            }
        }


        public void Receive()
        {
            m_HasReceived = true;
            StartTimerUpdate();
        }

        private void StartTimerUpdate()
        {
            m_TimeCount--;
            m_TimeTextView.text = m_TimeCount / 60 + ":" + m_TimeCount % 60;
            if (m_TimeCount > 0)
            {
                Invoke("StartTimerUpdate", 1f);
            }
            else
            {
                m_WelfareRootView.gameObject.SetActive(false);
            }
        }
    }

}
