/*
 * Serializable description of one language: its Unity system language, its code and two layout
 * flags.
 */
namespace UniLocalisation{
    using UnityEngine;

    [System.Serializable]
    public class LanguageDefinition{
        public SystemLanguage systemLanguage;
        public string languageCode;
        public bool rightToLeft;
        public bool flip;

        /// <summary>
        /// Sets only the language and the code, so rightToLeft and flip start as false.
        /// </summary>
        public LanguageDefinition(SystemLanguage a_eSystemLanguage, string a_oLanguageCode)
        {
            this.systemLanguage = a_eSystemLanguage;
            this.languageCode = a_oLanguageCode;
        }
    }
}
