/*
 * Resolves the active display language, either from the device or from the
 * GameDefine.TestMultiLanguage override. It maps that language to per-language layout offsets and
 * to a language table index. Every query calls GetSystemLanguage afresh, so a change to the
 * override takes effect on the next call. The singleton is set in Awake, and IsInitialized reports
 * whether that has happened.
 */
using UnityEngine;

public class LanguageManager : MonoBehaviour {

    #region Singleton
    private static LanguageManager _instance;
    public static LanguageManager GetSingleton()
    {
        return _instance;
    }

    public static bool IsInitialized()
    {
        return (_instance != null);
    }
    #endregion
    private static SystemLanguage CurrentLanguage;

    #region MonoBehaviour API
    void Awake()
    {
        _instance = this;
    }
    #endregion

    /// <summary>
    /// Gets the system language spacing offset.当前语言的隔字符数
    /// </summary>
    /// <returns>The system language spacing offset.</returns>
    public int GetSpaceingOffset( int value )
    {
        // For Chinese, values below 7 become 7 and all others become 0, so 3 gives 7 while 7 or 10
        // gives 0. Thai does the same with a threshold of 2, and every other language returns 0.
        SystemLanguage language = GetSystemLanguage();
        switch (language)
        {
            case SystemLanguage.ChineseSimplified:
            case SystemLanguage.ChineseTraditional:
            case SystemLanguage.Chinese:
                if (value < 7)
                {
                    value = 7;
                } else
                {
                    value = 0;
                }
                return value;
            case SystemLanguage.English:
                return 0;
            case SystemLanguage.Indonesian:
                return 0;
            case SystemLanguage.Thai:
                if (value < 2)
                {
                    value = 2;
                }
                else
                {
                    value = 0;
                }
                return value;
            case SystemLanguage.Korean:
                return 0;
        }
        return 0;
    }

    /// <summary>
    /// Gets the transform offset.
    /// </summary>
    /// <returns>The transform offset.</returns>
    public float GetTransformOffset()
    {
        // Only Korean yields a non-zero offset, which is 4.
        SystemLanguage language = GetSystemLanguage();
        switch (language)
        {
            case SystemLanguage.ChineseSimplified:
            case SystemLanguage.ChineseTraditional:
            case SystemLanguage.Chinese:
                return 0;
            case SystemLanguage.English:
                return 0;
            case SystemLanguage.Indonesian:
                return 0;
            case SystemLanguage.Thai:
                return 0;
            case SystemLanguage.Korean:
                return 4;
        }
        return 0;
    }

    /// <summary>
    /// Gets the system language.
    /// </summary>
    /// <returns>The system language.</returns>
    public SystemLanguage GetSystemLanguage()
    {
        // A value of -1 uses the device language. Values 0 to 5 force one of six languages, and
        // any other value falls back to English.
        if (GameDefine.TestMultiLanguage == -1)
        {
            return Application.systemLanguage;
        }
        switch (GameDefine.TestMultiLanguage)
        {
            case 0:
                return SystemLanguage.Chinese;
            case 1:
                return SystemLanguage.ChineseTraditional;
            case 2:
                return SystemLanguage.English;
            case 3:
                return SystemLanguage.Indonesian;
            case 4:
                return SystemLanguage.Thai;
            case 5:
                return SystemLanguage.Korean;
        }
        return SystemLanguage.English;
    }

    /// <summary>
    /// Gets the language index.
    /// </summary>
    /// <returns>The language index.</returns>
    public int GetLanguageIndex()
    {
        // The index numbering differs from TestMultiLanguage: an override of 2 resolves to
        // English, which maps to index 1. English and every unlisted language share index 1, and
        // ChineseSimplified and Chinese share index 0.
        CurrentLanguage = GetSystemLanguage();
        switch (CurrentLanguage)
        {
            case SystemLanguage.ChineseSimplified:
            case SystemLanguage.Chinese:
                return 0;
            case SystemLanguage.ChineseTraditional:
                return 2;
            case SystemLanguage.Indonesian:
                return 3;
            case SystemLanguage.Thai:
                return 4;
            case SystemLanguage.Korean:
                return 5;
            default:
                return 1;
        }
    }
}
