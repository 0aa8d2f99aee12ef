/*
 * Holds the current language and switches registered UI texts and fonts to it. SetLanguageType
 * stores the type and calls UpdateLanguage. That refreshes each LanguageInfo entry, then every
 * Text in the dictionary from JsonManager rows by id, then each FontInfo entry. IsChineseLanguage
 * checks the device's system language separately.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using CultureUI;

public class LanuageManager : SingtonTemplet<LanuageManager>
{
    /// <summary>
    /// 语言表
    /// </summary>
    public Dictionary<Text, int> LanguageInfoDic = new Dictionary<Text, int>();
    public List<LanguageInfo> LanguageInfoList = new List<LanguageInfo>();

    public  List<FontInfo> LanguageFontInfoList = new List<FontInfo>();

    public LanguageType CurLanguageType = LanguageType.English;

    public void SetLanguageType(LanguageType type)
    {
        CurLanguageType = type;
        UpdateLanguage();
    }

    public string GetLanguageDesc(int id)
    {
        // Only Chinese and English are looked up; any other type returns null, and
        // GetLanguageFontSize returns 0.
        if(CurLanguageType == LanguageType.Chinese)
        {
            return JsonManager.Instance.GetLanguageData(id).Chinese_Name;
        }
        else if(CurLanguageType == LanguageType.English)
        {
            return JsonManager.Instance.GetLanguageData(id).English_Name;
        }
        return null;
    }

    public int GetLanguageFontSize(int id)
    {
        if (CurLanguageType == LanguageType.Chinese)
        {
            return JsonManager.Instance.GetLanguageData(id).CH_FontSize;
        }
        else if (CurLanguageType == LanguageType.English)
        {
            return JsonManager.Instance.GetLanguageData(id).ENG_FontSize;
        }
        return 0;
    }

    public void UpdateLanguage()
    {
        for (int i = 0;i< LanguageInfoList.Count;i++)
        {
            LanguageInfoList[i].UpdateLanguage();
        }

        UpdateLanguageDic();

        for (int i = 0; i < LanguageFontInfoList.Count; i++)
        {
            LanguageFontInfoList[i].UpdateFont();
        }
    }

    public void AddLanguageDic(Text text,int id)
    {
        // A Text registered again keeps only the newest id, so each Text maps to one row.
        if (LanguageInfoDic.ContainsKey(text))
        {
            LanguageInfoDic[text] = id;
            return;
        }
        LanguageInfoDic.Add(text, id);
    }

    private void UpdateLanguageDic()
    {
        // Texts are matched by reference, and each one's text is replaced with the description for
        // the current language.
        foreach (var item in LanguageInfoDic)
        {
            item.Key.text = GetLanguageDesc(item.Value);
        }
    }
    

    public bool IsChineseLanguage()
    {
        bool isChiness = false;
        string name = Application.systemLanguage.ToString();
        // The enum name of Application.systemLanguage is compared exactly against the three
        // Chinese values; every other language gives false.
        if (string.Compare(name, "ChineseSimplified", StringComparison.Ordinal) == 0 || string.Compare(name, "ChineseTraditional", StringComparison.Ordinal) == 0 || string.Compare(name, "Chinese", StringComparison.Ordinal) == 0)
        {
            isChiness = true;
        }
        else
        {
            isChiness = false;
        }
        return isChiness;
    }
}
