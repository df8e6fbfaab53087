/*
 * Loads a single text table through ExternalText and serves its strings by set index and key,
 * filling placeholders on the way out. A caller queues values with SetTextPrams and then calls
 * GetString. ParseText swaps each %P or %p for the oldest queued value and consumes that value.
 * Values left over carry into the next call until CleanTextparams empties the queue. ParseText
 * also pulls out an %Align marker, whose letter GetTextSetting returns until the next string is
 * parsed.
 */
using UnityEngine;
using System.Collections.Generic;

public class ExternalTextManager
{
    /// <summary>
    /// Indexed by the setID that GetString takes; LoadBaseTextSet leaves exactly one entry, so only
    /// set 0 resolves.
    /// </summary>
    private List<ExternalText> allTextSet;
    private List<string> allTextSetName;

    private int mLanguage;

    public ExternalTextManager()
    {
        allTextSet = new List<ExternalText>();
        parseObjs = new List<System.Object>();
        allTextSetName = new List<string>();

        allTextSetName.Add("TextIndex.xml");

        InitTextSettings();
    }

    private static ExternalTextManager _manager = null;
    public static ExternalTextManager GetSingleton()
    {
        if (_manager == null)
        {
            _manager = new ExternalTextManager();
        }

        return _manager;
    }

    public void LoadBaseTextSet(int lang, bool fromAssetBundle = false)
    {
        // Drops any earlier sets, so after this call set 0 is TextIndex.xml loaded for lang.
        allTextSet.Clear();

        ExternalText textLoader = new ExternalText();

        textLoader.LoadStringIndex(allTextSetName[0], lang, fromAssetBundle);

        allTextSet.Add(textLoader);
    }

    private void FreeTextSet(int index)
    {
        if (index < allTextSet.Count)
        {

        }
    }

    public string GetString(int setID, int key, int language = -1)
    {
        if (setID < 0 || setID >= allTextSet.Count)
        {
            // Unknown sets give a visible placeholder: setID 3 with key 42 returns "Text[3][42]".
            return string.Format("Text[{0}][{1}]",setID,key);
        }

        ExternalText textSet = allTextSet[setID];

        int lang = textSet.GetCurrentLanguage();
        if (language != -1)
        {
            lang = language;
        }

        string Text = textSet.GetStringByArrayIndex(key);
        if (!string.IsNullOrEmpty(Text))
        {
            this.ParseText(ref Text);
        }
        else
        {
            // Empty or missing entries are not parsed, so queued values stay for the next string.
            Text = string.Format("Text[{0}][{1}]", setID, key);
        }
        
        return Text;
    }
    
    private List<System.Object> parseObjs;
    public void SetTextPrams(System.Object obj)
    {
        this.parseObjs.Add(obj);
    }
    public void CleanTextparams()
    {
        this.parseObjs.Clear();
    }

    private void ParseText(ref string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            Debug.LogError("text not exist!");
            return;
        }

        // Reset on every parse, so GetTextSetting reports the alignment of the latest string only.
        textSettings[ExternalSetting.ExternalSetting_Align] = null;

        int index = -1;

        // %P is looked for before %p; "Win %P gold" with 50 queued becomes "Win 50 gold", and once
        // the queue is empty the remaining markers stay as written.
        while ((index = text.IndexOf("%P")) >= 0 || (index = text.IndexOf("%p")) >= 0)
        {
            if (this.parseObjs.Count < 1)
            {
                break;
            }

            string pEnd = text.Substring(index + 2);

            text = text.Substring(0, index) + parseObjs[0].ToString() + pEnd;

            parseObjs.RemoveAt(0);
        }

        index = -1;

        while ((index = text.IndexOf("%Align")) >= 0)
        {
            // Skips the six-character marker plus one separator: "x%Align:C Hi" stores "C" and
            // leaves " Hi", dropping everything before the marker; at least two characters must
            // follow the marker.
            string align = text.Substring(index + 7,1);

            textSettings[ExternalSetting.ExternalSetting_Align] = align;

            text = text.Substring(index + 8);

            break;
        }
    }

    private Dictionary<ExternalSetting, string> textSettings;
    private void InitTextSettings()
    {
        textSettings = new Dictionary<ExternalSetting, string>();

        textSettings.Add(ExternalSetting.ExternalSetting_Align, null);
    }

    public string GetTextSetting(ExternalSetting setting)
    {
        if (!textSettings.ContainsKey(setting))
        {
            return null;
        }

        return textSettings[setting];
    }

    public bool Ready
    {
        get
        {
            return allTextSet.Count > 0;
        }
    }
}
