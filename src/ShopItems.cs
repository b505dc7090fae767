/*
 * Builds the shop's skin list once from the skin config. One item is created per config entry, and
 * the current skin is highlighted and selected. The lowest price among locked skins is stored for
 * other screens, and the scroll view jumps to the current skin's row. Awake publishes the instance
 * and runs the build, and isCreate stops a second call from creating the items twice.
 */
using GameFramework.SimpleGame;
using SnakeBalls;
using System.Collections.Generic;
using BelviNia.EvviTec.Ads;
using UnityEngine;
using UnityEngine.UI;

public class ShopItems : MonoBehaviour
{
    public static ShopItems _instance;

    public bool isCreate;

    public Skin skinPrefab;

    public int ItemCount { get; private set; }

    Skin skinTmp;

    public Transform skinParentTrans;

    public Skin[] skins;

    public List<Skin> priceList = new List<Skin>();

    public ScrollRect scroll;

    void Awake()
    {
        _instance = this;
        CreateItems();
    }

    void CreateItems()
    {
        if (isCreate)
            return;
        // Items follow config order, so skins[i] and Infos[i] describe the same skin.
        skins = new Skin[SkinConfig.Instance.Infos.Count];
        for (int i = 0; i < SkinConfig.Instance.Infos.Count; i++)
        {
            skins[i] = Instantiate(skinPrefab, skinParentTrans);
            skins[i].Init(SkinConfig.Instance.Infos[i].skinIndex, SkinConfig.Instance.Infos[i].skinPrice, SkinConfig.Instance.Infos[i].skinDes, SkinConfig.Instance.Infos[i].skinGetWay, SkinConfig.Instance.Infos[i].skinKind,SkinConfig.Instance.Infos[i].bodyElementCount,SkinConfig.Instance.Infos[i].skinType);
        }
        for (int i = 0; i < skins.Length; i++)
        {
            Color color = skins[i].nameBg.GetComponent<Image>().color;
            skins[i].SkinPriceText.transform.localPosition = new Vector3(0, 55.2f, 0);
            skins[i].nameBg.GetComponent<Image>().color = new Color(color.r, color.g, color.b, 0.5f);
            if (skins[i].SkinIndex == PrefData.GetCurrentSkin())
            {
                // The board and the selection are applied only when the current skin is unlocked,
                // but DoubleClick runs for it either way.
                if (!skins[i].IsLocked)
                {
                    skins[i].Board.SetActive(true);
                    skins[i].OnItemSelect(skins[i]);
                }
                skins[i].DoubleClick();
            }
        }

        // Starts the minimum at the first locked skin's price, and the next loop lowers it. If no
        // skin is locked it stays 0, and 0 is what SetPriceMin stores.
        int minValue = 0;
        for (int j = 0; j < skins.Length; j++)
        {
            if (skins[j].IsLocked)
            {
                minValue = skins[j].SkinPrice;
                break;
            }
        }
        for (int j = 0; j < skins.Length; j++)
        {
            if (skins[j].IsLocked)
            {
                if (skins[j].SkinPrice <= minValue)
                    minValue = skins[j].SkinPrice;
            }
        }
        PrefData.SetPriceMin(minValue);
        minValue = 0;

        isCreate = true;
        int index = SkinConfig.Instance.Infos.FindIndex(s => s.skinIndex == PrefData.GetCurrentSkin());
        // Rounds down to the first index of its group of three so the scroll targets a row. For
        // example, index 7 gives 6, and with 30 skins the position is 1 - 6/29, about 0.79 (1 is
        // the top). A skin not found gives -1 - (-1) = 0.
        int realyIndex = index - index % 3;
        float value = 1 - (float)realyIndex / (skins.Length - 1);
        scroll.verticalNormalizedPosition = value;
    }


}
