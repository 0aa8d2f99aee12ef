/*
 * Fills a UI Text from the language manager by Id and registers itself so the manager can refresh
 * it later through UpdateLanguage, which needs Start to have run first.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CultureUI
{
    public class LanguageInfo : MonoBehaviour
    {
        private Text text;
        public int Id;
        void Start()
        {
            text = GetComponent<Text>();
            text.text = SingtonTemplet<LanuageManager>.Instance.GetLanguageDesc(Id);
            // A font size of zero or less keeps the size already set on the Text component.
            if (SingtonTemplet<LanuageManager>.Instance.GetLanguageFontSize(Id) > 0)
            {
                text.fontSize = SingtonTemplet<LanuageManager>.Instance.GetLanguageFontSize(Id);
            }
            SingtonTemplet<LanuageManager>.Instance.LanguageInfoList.Add(this);
        }

        public void UpdateLanguage() 
        {
            text.text = SingtonTemplet<LanuageManager>.Instance.GetLanguageDesc(Id);
            if (SingtonTemplet<LanuageManager>.Instance.GetLanguageFontSize(Id) > 0)
            {
                text.fontSize = SingtonTemplet<LanuageManager>.Instance.GetLanguageFontSize(Id);
            }
        }
    }
}
