/*
 * Serves as the base component for screens kept by UIManager. OnInit stores the serial id, depth
 * and user data when the manager builds the screen. UIManager then calls OnOpen on creation,
 * OnRefresh when an open id is opened again, OnUpdate on every FixedUpdate and OnClose when the
 * manager is destroyed. All other hooks here are empty, so a subclass overrides only the ones it
 * needs.
 */
using UnityEngine;

namespace CultureUI
{
    public class UIForm : MonoBehaviour, IUIForm
    {
        private int m_SerialId;
        private int m_DepthInUI;
        private object m_UserData;

        public int SerialId
        {
            get
            {
                return m_SerialId;
            }
        }

        /// <summary>
        /// Returns the GameObject that carries this form, which is the object UIManager activates,
        /// hides and destroys.
        /// </summary>
        public object Handle
        {
            get
            {
                return gameObject;
            }
        }

        /// <summary>
        /// 获取界面所在层级类型。
        /// </summary>
        public int DepthInUI
        {
            get
            {
                return m_DepthInUI;
            }
        }

        /// <summary>
        /// UIManager passes the serial id as both the id and the depth. A subclass override must
        /// call this base method, or SerialId and DepthInUI stay at 0.
        /// </summary>
        public virtual void OnInit(int serialId, int depthInUI, object userData)
        {
            m_SerialId = serialId;
            m_DepthInUI = depthInUI;
            m_UserData = userData;
        }

        public virtual void OnRecycle()
        {

        }

        /// <summary>
        /// 界面打开。
        /// </summary>
        /// <param name="userData">用户自定义数据。</param>
        public virtual void OnOpen(object userData)
        {

        }

        /// <summary>
        /// 界面关闭。
        /// </summary>
        public virtual void OnClose()
        {

        }

        /// <summary>
        /// 界面暂停。
        /// </summary>
        public virtual void OnPause()
        {

        }

        /// <summary>
        /// 界面暂停恢复。
        /// </summary>
        public virtual void OnResume()
        {

        }

        /// <summary>
        /// 界面轮询。
        /// </summary>
        public virtual void OnUpdate()
        {

        }

        /// <summary>
        /// 界面刷新。
        /// </summary>
        /// <param name="userData">用户自定义数据。</param>
        public virtual void OnRefresh(object userData)
        {

        }

        /// <summary>
        /// 界面深度改变。
        /// </summary>
        /// <param name="uiGroupDepth">界面组深度。</param>
        /// <param name="depthInUIGroup">界面在界面组中的深度。</param>
        public virtual void OnDepthChanged(int uiGroupDepth, int depthInUIGroup)
        {

        }

    }

}
