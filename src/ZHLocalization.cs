/*
 * Keeps one lazily created table that maps text keys to strings in one language, read from a CSV
 * resource. The first static call builds the instance, takes the device language, and loads the
 * column whose header matches that language's code from GetLanguageAB. GetString looks keys up.
 * ManualSetLanguage reloads the table for another language and then raises the static Localization
 * event so subscribers can refresh their text.
 */
using UnityEngine;
using System.Collections.Generic;
public class ZHLocalization
{
    private static ZHLocalization instance;
    private SystemLanguage language = SystemLanguage.Chinese;
    private const string KEY_CODE = "KEY";
    private const string SAVE_KEY = "LANGUAGE_KEY";//PlayerPrefs
    private Dictionary<string, string> textData = new Dictionary<string, string>();
    private const string FILE_PATH = "Localization/localization";

    public delegate void LocalizationEvent();
    public static LocalizationEvent Localization;

    #region static method
    static ZHLocalization mInstance
    {
        get
        {
            // instance is assigned before Init runs, so the mInstance reads inside Init return
            // this same object instead of building another.
            if (instance == null)
            {
                instance = new ZHLocalization();
                instance.Init();
            }
            return instance;
        }

    }

    public const string LANGUAGE_CHINESE_SP = "CN";
    public const string LANGUAGE_CHINESE_TR = "TR";
    public const string LANGUAGE_ENGLISH = "EN";
    public const string LANGUAGE_JAPANESE = "JP";
    public const string LANGUAGE_FRENCH = "FR";
    public const string LANGUAGE_GERMAN = "GE";
    public const string LANGUAGE_ITALY = "IT";
    public const string LANGUAGE_KOREA = "KR";
    public const string LANGUAGE_RUSSIA = "RU";
    public const string LANGUAGE_SPANISH = "SP";
    public const string LANGUAGE_ARABIC = "AR";
    public const string LANGUAGE_PORTUGUESE = "PG";
    public const string LANGUAGE_DUTCH = "DT";
    public const string LANGUAGE_TURKISH = "TK";
    public const string LANGUAGE_THAI = "TA";
    public const string LANGUAGE_VIETNAMESE = "VN";
    public const string LANGUAGE_INDONESIAN = "IN";


    /// <summary>
    /// Returns the current language 2 letter(A2) code of the given SystemLanguage.
    /// </summary>
    /// <param name="language">Language.</param>
    public static string GetLanguageAB(SystemLanguage language)
    {
        // Languages without a column of their own map to English. Any SystemLanguage not listed
        // here, such as Hungarian, falls to the default and gets simplified Chinese. Example:
        // ChineseTraditional gives "TR".
        switch (language)
        {
            case SystemLanguage.Afrikaans:
                return LANGUAGE_ENGLISH;
            case SystemLanguage.Arabic:
                return LANGUAGE_ARABIC;
            case SystemLanguage.Basque:
                return LANGUAGE_ENGLISH;
            case SystemLanguage.Belarusian:
                return LANGUAGE_ENGLISH;
            case SystemLanguage.Bulgarian:
                return LANGUAGE_ENGLISH;
            case SystemLanguage.Catalan:
                return LANGUAGE_ENGLISH;
            case SystemLanguage.Chinese:
                return LANGUAGE_CHINESE_SP;
            case SystemLanguage.ChineseSimplified:
                return LANGUAGE_CHINESE_SP;
            case SystemLanguage.ChineseTraditional:
                return LANGUAGE_CHINESE_TR;
            case SystemLanguage.Czech:
                return LANGUAGE_ENGLISH;
            case SystemLanguage.Danish:
                return LANGUAGE_ENGLISH;
            case SystemLanguage.Dutch:
                return LANGUAGE_DUTCH;
            case SystemLanguage.English:
                return LANGUAGE_ENGLISH;
            case SystemLanguage.Estonian:
                return LANGUAGE_ENGLISH;
            case SystemLanguage.Faroese:
                return LANGUAGE_ENGLISH;
            case SystemLanguage.Finnish:
                return LANGUAGE_ENGLISH;
            case SystemLanguage.French:
                return LANGUAGE_FRENCH;
            case SystemLanguage.German:
                return LANGUAGE_GERMAN;
            case SystemLanguage.Greek:
                return LANGUAGE_ENGLISH;
            case SystemLanguage.Hebrew:
                return LANGUAGE_ENGLISH;
            case SystemLanguage.Icelandic:
                return LANGUAGE_ENGLISH;
            case SystemLanguage.Indonesian:
                return LANGUAGE_INDONESIAN;
            case SystemLanguage.Italian:
                return LANGUAGE_ITALY;
            case SystemLanguage.Japanese:
                return LANGUAGE_JAPANESE;
            case SystemLanguage.Korean:
                return LANGUAGE_KOREA;
            case SystemLanguage.Latvian:
                return LANGUAGE_ENGLISH;
            case SystemLanguage.Lithuanian:
                return LANGUAGE_ENGLISH;
            case SystemLanguage.Norwegian:
                return LANGUAGE_ENGLISH;
            case SystemLanguage.Polish:
                return LANGUAGE_ENGLISH;
            case SystemLanguage.Portuguese:
                return LANGUAGE_PORTUGUESE;
            case SystemLanguage.Romanian:
                return LANGUAGE_ENGLISH;
            case SystemLanguage.Russian:
                return LANGUAGE_RUSSIA;
            case SystemLanguage.SerboCroatian:
                return LANGUAGE_ENGLISH;
            case SystemLanguage.Slovak:
                return LANGUAGE_ENGLISH;
            case SystemLanguage.Slovenian:
                return LANGUAGE_ENGLISH;
            case SystemLanguage.Spanish:
                return LANGUAGE_SPANISH;
            case SystemLanguage.Swedish:
                return LANGUAGE_ENGLISH;
            case SystemLanguage.Thai:
                return LANGUAGE_THAI;
            case SystemLanguage.Turkish:
                return LANGUAGE_TURKISH;
            case SystemLanguage.Ukrainian:
                return LANGUAGE_ENGLISH;
            case SystemLanguage.Unknown:
                return LANGUAGE_ENGLISH;
            case SystemLanguage.Vietnamese:
                return LANGUAGE_VIETNAMESE;
            default:
                return LANGUAGE_CHINESE_SP;
        }
    }
    #endregion

    private void ReadData()
    {
        // Cleared first because Add throws on an existing key, so a reload for a new language must
        // start empty.
        textData.Clear();    //Dictionary

        string filePath = Application.dataPath + @"/Resources/Localization/localization.csv";

        string dataText = ((TextAsset)Resources.Load(FILE_PATH, typeof(TextAsset))).text;

        ZHCSVLoader loader = new ZHCSVLoader();
        loader.ReadMultiLine(dataText);

        // Row 0 is the header. The language code is searched there, and its column index is used
        // for every row. If the code is missing, the method returns with the table empty, and
        // GetString then returns "[NoDefine]" plus the key for everything.
        int languageIndex = loader.GetFirstIndexAtRow(GetLanguageAB(language), 0);
        if (languageIndex == -1)
        {
            Debug.Log("未读取到" + language + "任何数据，请检查配置表");
            return;
        }
        int all = loader.GetRow();
        // The loop starts at row 0, so the header row is stored too, keyed by its first cell. A
        // key repeated in column 0 makes Add throw partway through, leaving the table half filled.
        for (int i = 0; i < all; i++)
        {
            textData.Add(loader.GetValueAt(0, i), loader.GetValueAt(languageIndex, i));
        }
    }

    private void SetLanguage(SystemLanguage language)
    {
        this.language = language;

        // Saves the enum name, e.g. "Chinese". Init always starts from Application.systemLanguage,
        // not from this saved value.
        PlayerPrefs.SetString(SAVE_KEY, language + "");
    }



    #region public function
    private void Init()
    {
        mInstance.SetLanguage(Application.systemLanguage);

        mInstance.ReadData();
    }

    /// <summary>
    /// Reloads before firing the event, so handlers that call GetString already see the new
    /// language.
    /// </summary>
    public static void ManualSetLanguage(SystemLanguage setLanguage)
    {
        mInstance.SetLanguage(setLanguage);
        mInstance.ReadData();

        TriggerOnLocalization();
    }
    public static string GetString(string key)
    {
        if (mInstance.textData.ContainsKey(key))
        {
            // Cells store line breaks as the two characters backslash and n. The converted text is
            // written back into the table, so each key is converted only on its first lookup.
            if (mInstance.textData[key].Contains(@"\n"))
            {
                mInstance.textData[key] = mInstance.textData[key].Replace(@"\n", "\n");
            }
            return mInstance.textData[key];
        }
        else
        {
            // Missing keys return a visible marker instead of throwing, e.g. "[NoDefine]title" for
            // key "title".
            return "[NoDefine]" + key;
        }
    }
    public static void TriggerOnLocalization()
    {
        // Checked because a delegate with no subscribers is null, and invoking it would throw.
        if (Localization != null)
        {
            Localization();
        }
    }
	#endregion
}
