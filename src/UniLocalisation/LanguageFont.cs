/*
 * Serializable settings for one font, plus a per-language group that reads its font list from a
 * FontLocalisationScheme component.
 */
namespace UniLocalisation{
    using System.Collections.Generic;
    using UnityEngine;

    [System.Serializable]
    public class LanguageFont{
        public Font font;
        public float characterScaleOffset;
        public ETextCase textCase;
        public FontStyle fontStyle;
    }

    [System.Serializable]
    public class LanguageFonts{
        public string languageCode;
        public FontLocalisationScheme fontLocalisationScheme;

        public List<LanguageFont> Fonts{
            // Reads the scheme's list directly, so a null scheme throws here.
            get{ return fontLocalisationScheme.fonts; }
        }
    }
}
