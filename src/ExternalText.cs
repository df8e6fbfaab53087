using System;
using System.IO;
using System.Xml;
using UnityEngine;

/// <summary>
/// One text set read from Resources/Text: rows of an ID (a TEXT_DEFINES.ID name) and the text in
/// each language, one element per language; a language missing from a row falls back to English.
/// Texts are kept by their id's number.
/// </summary>
public class ExternalText
{
    public const string TEXT_PATH = "Text/";

    // LanguageManager.GetLanguageIndex values
    public const int LANGUAGE_ENGLISH = 1;

    private static readonly string[] LanguageNames = { "Chinese", "English", "ChineseTraditional", "Indonesian", "Thai", "Korean" };

    private string[] mTexts = new string[0];
    private int mLanguage = LANGUAGE_ENGLISH;

    /// <summary>
    /// fileName is the set's file ("TextIndex.xml"); the texts ship in Resources, so
    /// fromAssetBundle changes nothing.
    /// </summary>
    public void LoadStringIndex(string fileName, int lang, bool fromAssetBundle = false)
    {
        mLanguage = lang;
        string language = (lang >= 0 && lang < LanguageNames.Length) ? LanguageNames[lang] : LanguageNames[LANGUAGE_ENGLISH];

        int size = 0;
        foreach (int value in Enum.GetValues(typeof(TEXT_DEFINES.ID)))
        {
            size = Math.Max(size, value + 1);
        }
        mTexts = new string[size];

        TextAsset asset = Resources.Load<TextAsset>(TEXT_PATH + Path.GetFileNameWithoutExtension(fileName));
        if (asset == null)
        {
            Debug.LogError("text set not found: " + fileName);
            return;
        }

        XmlDocument doc = new XmlDocument();
        doc.LoadXml(asset.text);
        foreach (XmlNode row in doc.DocumentElement.ChildNodes)
        {
            if (row.NodeType != XmlNodeType.Element || row["ID"] == null)
            {
                continue;
            }
            TEXT_DEFINES.ID id;
            if (!Enum.IsDefined(typeof(TEXT_DEFINES.ID), row["ID"].InnerText))
            {
                Debug.LogWarning("unknown text id: " + row["ID"].InnerText);
                continue;
            }
            id = (TEXT_DEFINES.ID)Enum.Parse(typeof(TEXT_DEFINES.ID), row["ID"].InnerText);
            XmlElement text = row[language] ?? row[LanguageNames[LANGUAGE_ENGLISH]];
            if (text != null)
            {
                mTexts[(int)id] = text.InnerText;
            }
        }
    }

    public int GetCurrentLanguage()
    {
        return mLanguage;
    }

    /// <summary>
    /// Null for an index with no text.
    /// </summary>
    public string GetStringByArrayIndex(int index)
    {
        if (index < 0 || index >= mTexts.Length)
        {
            return null;
        }
        return mTexts[index];
    }
}
