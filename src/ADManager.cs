using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CultureUI;

/// <summary>
/// On the scene object "ADManager": the front the screens use for rewarded ads. It hands them on
/// to the scene's GoogleMobileAdsManager, which shows the ad and pays the reward by its key, and
/// keeps the registered reward buttons clickable only while an ad is loaded.
/// </summary>
public class ADManager : MonoBehaviour
{
    /// <summary>
    /// Language id of the "no video ready" tip.
    /// </summary>
    private readonly int NoAdTipId = 2;
    private GoogleMobileAdsManager m_GoogleMobileAdsManager;
    private List<GameObject> m_BtnList = new List<GameObject>();
    private bool m_IsLoaded;

    private void Awake()
    {
        m_GoogleMobileAdsManager = GameObject.Find("GoogleMobileAdsManager").GetComponent<GoogleMobileAdsManager>();
    }

    private void Update()
    {
        if (m_GoogleMobileAdsManager.IsLoaded() != m_IsLoaded)
        {
            RefreshBtnList();
        }
    }

    public void AddBtnList(GameObject btn)
    {
        if (!m_BtnList.Contains(btn))
        {
            m_BtnList.Add(btn);
        }
        RefreshBtnList();
    }

    public void RefreshBtnList()
    {
        m_IsLoaded = m_GoogleMobileAdsManager.IsLoaded();
        for (int i = 0; i < m_BtnList.Count; i++)
        {
            Button button = m_BtnList[i].GetComponent<Button>();
            if (button != null)
            {
                button.interactable = m_IsLoaded;
            }
        }
    }

    public void LoadRewardAd()
    {
        m_GoogleMobileAdsManager.LoadRewardAd();
    }

    /// <summary>
    /// param names the reward method GoogleMobileAdsManager.RewardVideoVerify calls once the ad
    /// has been watched.
    /// </summary>
    public void ShowRewardVideoAd(string param)
    {
        if (!m_GoogleMobileAdsManager.IsLoaded())
        {
            ShowMessageTips(NoAdTipId);
        }
        m_GoogleMobileAdsManager.ShowRewardVideoAd(param);
    }

    /// <summary>
    /// Floats the Language text of id up the screen through MessageBoxUI.
    /// </summary>
    public void ShowMessageTips(int id)
    {
        UIManager.Instance.OpenUIForm<MessageBoxUI>(10005, "MessageBoxUI", SingtonTemplet<LanuageManager>.Instance.GetLanguageDesc(id));
    }
}
