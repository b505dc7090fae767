/*
 * Component holding a list of font settings, which LanguageFonts reads as its font list.
 */
namespace UniLocalisation{
    using System.Collections.Generic;
    using UnityEngine;

    [AddComponentMenu("UniLocalisation/Localisation/FontLocalisationScheme")]
    public class FontLocalisationScheme : MonoBehaviour{
        public List<LanguageFont> fonts;
    }
}
