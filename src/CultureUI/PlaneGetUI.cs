/*
 * Shows a popup for a newly obtained ship. It asks the SynthesisUI given as userData in OnInit for
 * the ship in use and loads that ship's model prefab from Resources. The model is parented under
 * the effect object as a spinning preview, the name, extra-money and power texts are filled, and
 * the panel scales from zero to full. OnRefresh repeats the same setup after destroying the
 * previous preview, and OnUpdate spins the preview each frame. The get button hands the stored
 * reward values to SynthesisUI and hides the popup.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


namespace CultureUI
{
    public class PlaneGetUI : UIForm
    {
        [SerializeField]
        private GameObject m_Effect;
        [SerializeField]
        private Text m_NameText;
        [SerializeField]
        private Text m_AttributeTxt;
        [SerializeField]
        private Text m_HuoLiText;
        [SerializeField]
        private GameObject m_Back;


        /// <summary>
        /// Supplies the ship data and receives the rewards. It is set once in OnInit and used by
        /// every later setup and by the get button.
        /// </summary>
        private SynthesisUI m_SynthesisUI;

        /// <summary>
        /// Reward values sent by OnClickGetBtn. InitData resets both to zero before each showing.
        /// </summary>
        private float m_AddMoney;
        private int m_AddShipId;
        private GameObject m_Plane;

        private RectTransform m_BackRectTransform;

        private Vector3 m_Position = new Vector3(0, 1, 0);


        public override void OnInit(int serialId, int depthInUI, object userData)
        {
            base.OnInit(serialId, depthInUI, userData);
            m_SynthesisUI = userData as SynthesisUI;

            m_BackRectTransform = m_Back.transform.GetComponent<RectTransform>();

            // Starts the panel at zero scale so that the tween at the end of InitData grows it to
            // full size.
            m_BackRectTransform.localScale = Vector3.zero;
            InitData();

        }

        public void InitData()
        {
            m_AddMoney = 0;
            m_AddShipId = 0;
            Renderer[] renderers = m_Effect.GetComponentsInChildren<Renderer>();
            foreach (Renderer item in renderers)
            {
                item.sortingOrder = 2;
            }
            // Destroys the previous preview so that repeated refreshes leave only one model under
            // the effect.
            if (m_Plane != null)
            {
                GameObject.Destroy(m_Plane);

            }
            ConfigModel.Spaceship ship = m_SynthesisUI.GetUsingSpaceShipData();

            // With no ship in use, setup stops here: the texts keep their old values and the panel
            // stays at zero scale.
            if (ship == null)
            {
                return;
            }

            GameObject obj = Resources.Load("Prefab/Weapon/" + ship.Model) as GameObject;


            m_Plane = GameObject.Instantiate(obj); //创建飞机  
                                                   //设置图层  
            foreach (var k in m_Plane.transform.GetComponentsInChildren<Transform>())
            {
                // Layer 5 is Unity's built-in UI layer. It is set on the model and on every child
                // so that the whole preview renders on that layer.
                k.gameObject.layer = 5;
            }

            m_Plane.transform.SetParent(m_Effect.transform);
            m_Plane.transform.localPosition = new Vector3(0, -0.3f, -2f);
            m_Plane.transform.localScale = new Vector3(0.14f, 0.14f, 0.14f);
            // Tilts the model by 45 degrees around x. OnUpdate then spins it about the up axis.
            m_Plane.transform.Rotate(new Vector3(-45, 0, 0));

            m_AttributeTxt.text = LanuageManager.Instance.GetLanguageDesc(114) + "+" + ship.Extramoney + "%";
            m_HuoLiText.text = LanuageManager.Instance.GetLanguageDesc(113) + ship.Power;
            // The ship's Name holds a numeric language key that is parsed here, so a name that is
            // not numeric throws.
            m_NameText.text = LanuageManager.Instance.GetLanguageDesc(int.Parse(ship.Name));
            
            m_BackRectTransform.DOScale(1, 0.3f).SetEase(Ease.InOutSine);
        }

        public override void OnOpen(object userData)
        {
            base.OnOpen(userData);
        }

        public override void OnRefresh(object userData)
        {
            base.OnRefresh(userData);
            m_BackRectTransform.localScale = Vector3.zero;
            InitData();
        }

        

        public void OnClickGetBtn()
        {
            if (m_SynthesisUI == null)
            {
                return;
            }
            Debug.Log("----发奖励------");
            
            // Money is credited first, then one of ship m_AddShipId is added, and then the popup
            // hides.
            m_SynthesisUI.RefreshMyMoney(m_AddMoney);
            
            m_SynthesisUI.RefreshShip(m_AddShipId, 1);
            OnHide();
        }

        

        public void SetOfflineTime()
        {

            
        }

        public override void OnClose()
        {
            base.OnClose();
            
        }

        public void OnHide()
        {
            
            gameObject.SetActive(false);
            AudioManager.PlayAudioEffectA(AudioConfig.UIClick);
        
        }

        public override void OnUpdate()
        {
            base.OnUpdate();
            if (m_Plane != null)
            {
                // Turns 1.2 degrees per update call, so the spin speed follows the frame rate.
                m_Plane.transform.Rotate(Vector3.up, 1.2f);
            }
        }

        public override void OnDepthChanged(int uiGroupDepth, int depthInUIGroup)
        {
            base.OnDepthChanged(uiGroupDepth, depthInUIGroup);
        }
    }
}
