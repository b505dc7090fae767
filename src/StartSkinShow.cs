/*
 * Shows the player's current skin as a shaking preview that ignores taps, filled from the
 * SkinConfig entry whose index matches the saved current skin.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class StartSkinShow : MonoBehaviour
{

    public Skin skin;
    // Use this for initialization
    void Start()
    {
        skin = GetComponent<Skin>();

        // When no entry matches, FindIndex gives -1 and the indexer throws.
        int index = SkinConfig.Instance.Infos.FindIndex(s => s.skinIndex == PrefData.GetCurrentSkin());
        SkinInfo skinInfo = SkinConfig.Instance.Infos[index];
        skin.Init(skinInfo.skinIndex, skinInfo.skinPrice, skinInfo.skinDes, skinInfo.skinGetWay, skinInfo.skinKind, skinInfo.bodyElementCount, skinInfo.skinType);
        skin.DoShake();
        skin.canSelect = false;
    }
}
