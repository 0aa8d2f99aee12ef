using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sets its Text's font for the current language on start and registers itself, so
/// LanuageManager.UpdateLanguage switches the font with the language.
/// </summary>
public class FontInfo : MonoBehaviour
{
    public Font ChineseFont;
    public Font EnglishFont;
    private Text text;

    void Start()
    {
        text = GetComponent<Text>();
        UpdateFont();
        SingtonTemplet<LanuageManager>.Instance.LanguageFontInfoList.Add(this);
    }

    public void UpdateFont()
    {
        if (SingtonTemplet<LanuageManager>.Instance.CurLanguageType == LanguageType.Chinese)
        {
            text.font = ChineseFont;
        }
        else
        {
            text.font = EnglishFont;
        }
    }
}
