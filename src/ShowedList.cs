/*
 * Fills a fixed row of ten skin items with the current skin followed by a built-in list of skin
 * indices, each time the object is enabled or Show is called. Awake creates the ten items once.
 * RandomShow then re-initializes them from the skin config, puts the current skin first and
 * selects it, and hides names and prices.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShowedList : MonoBehaviour
{
    public static ShowedList _instance;

    public Skin skinPrefab;

    Skin skinTmp;

    public Transform skinParentTrans, uiGrid;

    public Skin[] skins;

    public GameObject shopBtnGo;

    public UnityEngine.UI.ScrollRect scrollRect;

    public GameObject all;


    void Awake()
    {
        _instance = this;
        CreateSkin();
    }

    void Start()
    {
        selectedTempSkin = 0;
    }


    void CreateSkin()
    {
        // Ten items hold the current skin plus the nine listed indices.
        skins = new Skin[10];
        for (int i = 0; i < skins.Length; i++)
        {
            skins[i] = Instantiate(skinPrefab, skinParentTrans);
        }
    }

    List<int> RandomIndexs = new List<int>();
    public int selectedTempSkin;
    int[] skinList = new int[] { 10,6,23,25,35,37,33,32,39 };
    public List<int> Indexs = new List<int>();

    public void CoinImageAni()
    {
        shopBtnGo.transform.DOKill();
        shopBtnGo.transform.localScale = Vector3.one;
        // Kills any running tween and resets the scale first so repeated calls don't compound; the
        // punch ends by restoring scale 1.
        shopBtnGo.transform.DOPunchScale(Vector3.one * 0.3f, 1.4f, 10, 1).OnComplete(() => { shopBtnGo.transform.localScale = Vector3.one; });
        StartCoroutine(red());
    }
    IEnumerator red()
    {
        yield return new WaitForSeconds(0.2f);
    }

    public void Show()
    {
        RandomShow();
    }

    void OnEnable()
    {
        RandomShow();
    }

    public void RandomShow()
    {
        Indexs.Clear();
        if (Indexs.Count == 0)
        {
            Indexs.Add(PrefData.GetCurrentSkin());
        }
        for (int i = 0; i < skinList.Length; i++)
        {
            if (skinList[i] == PrefData.GetCurrentSkin())
            {
                continue;
            }
            Indexs.Add(skinList[i]);
        }
        // When the current skin is itself in skinList it is skipped, which leaves nine entries, so
        // the tenth item is moved to the end and hidden.
        if (Indexs.Count != 10)
        {
            skins[skins.Length - 1].gameObject.transform.SetAsLastSibling();
            skins[skins.Length - 1].gameObject.SetActive(false);
        }
        int index = 0;
        for (int i = 0; i < Indexs.Count; i++)
        {
            // Items are filled in Indexs order. An index with no config entry fills nothing, so
            // the later skins move up one slot each.
            for (int j = 0; j < SkinConfig.Instance.Infos.Count; j++)
            {
                if (Indexs[i] == SkinConfig.Instance.Infos[j].skinIndex)
                {
                    skins[index].Init(SkinConfig.Instance.Infos[j].skinIndex, SkinConfig.Instance.Infos[j].skinPrice, SkinConfig.Instance.Infos[j].skinDes, SkinConfig.Instance.Infos[j].skinGetWay, SkinConfig.Instance.Infos[j].skinKind,SkinConfig.Instance.Infos[j].bodyElementCount,SkinConfig.Instance.Infos[j].skinType);
                    index++;
                }
            }
        }
        for (int i = 0; i < skins.Length; i++)
        {
            if (skins[i].SkinIndex == PrefData.GetCurrentSkin())
            {
                skins[i].transform.SetAsFirstSibling();
                skins[i].Board.SetActive(true);
                skins[i].OnItemSelect(skins[i]);
                break;
            }
        }
        for (int i = 0; i < skins.Length; i++)
        {
            skins[i].nameBg.SetActive(false);
            skins[i].SkinPriceText.gameObject.SetActive(false);
            skins[i].LockImg.transform.localPosition = new Vector3(10, 69, 0);
        }
        // Runs after the current skin was moved first, so 'all' ends up just before it as the
        // first child.
        all.transform.SetAsFirstSibling();
    }
}
