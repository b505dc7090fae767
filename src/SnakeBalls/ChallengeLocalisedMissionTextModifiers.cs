/*
 * Builds a challenge's mission description from localised templates. Each modifier fetches its
 * text by id and fills numbered tokens from its skin items. The outer method joins the filled
 * texts as bullet lines.
 */
using System.Collections.Generic;
using UnityEngine;
using UniSkin;
using UniLocalisation;

namespace SnakeBalls
{
    [AddComponentMenu("SnakeBalls/ChallengeLocalisedMissionTextModifiers")]
    public class ChallengeLocalisedMissionTextModifiers : MonoBehaviour
    {

        [System.Serializable]
        public class MissionTextModifier {

            public string localisationId;

            public List<SkinItemBase> skinItems;

            public string GetMissionText() {
                string missionText = ZHLocalization.GetString(localisationId);
                for (int i = 0; i < skinItems.Count; i++) {
                    string index_token = "[" + i + "]";
                    var skinItem = skinItems[i];
                    if (skinItem is SkinItem_IntBase) {
                        // Token [i] takes the integer of skin item i; items that aren't
                        // SkinItem_IntBase leave their token in place. Example: "Reach [0] balls"
                        // with item 0 returning 50 becomes "Reach 50 balls".
                        missionText = missionText.Replace(index_token, (skinItem as SkinItem_IntBase).GetInt().ToString());
                    }
                }
                return missionText;
            }

        }

        public List<MissionTextModifier> modifiers;

        public string GetMissionText() {
            string final = string.Empty;
            foreach (var modifier in modifiers) {
                // Each line gets a newline, dash and space in front, so the result starts with a
                // newline; with no modifiers it is empty.
                final += "\n- "+modifier.GetMissionText();
            }

            return final;
        }

    }
}
