/*
 * Drives a paged horizontal theme picker with five pages. Drags snap to whole pages, and each
 * page's background brightens as the scroll nears it. A lock panel shows either a theme's price or
 * its in-use state. lastIndex holds the current page and offsetValue the normalized width of one
 * page; Start sets both, and ScrollMove, OnEndDrag and CheckBgColor read them. Clicking a theme
 * buys it with coins through PrefData when it is locked and affordable, or just selects it when it
 * is already unlocked, then refreshes the panel.
 */
using System.Collections;
using DG.Tweening;
using SnakeBalls;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ShopThemeManager : MonoBehaviour, IBeginDragHandler, IEndDragHandler
{
    public ScrollRect scroll;
    /// <summary>
    /// Number of pages; with 5, one page spans 1/4 = 0.25 of the normalized scroll range.
    /// </summary>
    private int itemCount = 5;
    private int lastIndex;
    private float offsetValue;
    private float beginValue;
    public Image[] skinBgImageArr;
    public bool[] skinUnlockArr;
    public CanvasGroup lockPanel;
    /// <summary>
    /// A page one or more pages away is drawn at brightness 1 - 0.6 = 0.4.
    /// </summary>
    private float colorScale = 0.6f;
    private string str="";
    void Awake()
    {
        Localization();
    }

    void Localization()
    {
        lockPanel.transform.Find("InUse/Value").GetComponent<Text>().text = ZHLocalization.GetString("key_044");
    }

    void OnEnable()
    {
        StartCoroutine(WaitForFresh());
    }

    IEnumerator WaitForFresh()
    {
        // Waits one frame so that, on first enable, Start has already set offsetValue and
        // lastIndex before the snap and the recolor use them.
        yield return 1;
        ScrollMove(0, false);
        CheckBgColor();
    }


    // Use this for initialization
    void Start()
    {
        lastIndex = (int)PrefData.GetUseGameTheme();
        offsetValue = 1f / (itemCount - 1);
        scroll.onValueChanged.AddListener(onValueChanged);
    }


    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            gameObject.SetActive(false);
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        // Passes the event on to the ScrollRect so it keeps its own drag handling, then records
        // the start position for OnEndDrag.
        scroll.OnBeginDrag(eventData);
        beginValue = scroll.horizontalNormalizedPosition;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        scroll.OnEndDrag(eventData);
        int index = 0;
        // A move of 0.03 or less snaps back to the current page (index stays 0). Otherwise the
        // whole pages dragged are truncated and one more page is added in the drag direction. For
        // example, a drag from 0.25 to 0.40 gives 0.15 / 0.25 = 0.6, which truncates to 0 and
        // becomes 1.
        if (Mathf.Abs(scroll.horizontalNormalizedPosition - beginValue) > 0.03f)
        {
            index = (int)((scroll.horizontalNormalizedPosition - beginValue) / offsetValue);
            if (scroll.horizontalNormalizedPosition - beginValue > 0)
            {
                index++;
            }
            else
            {
                index--;
            }
        }
        ScrollMove(index);
    }

    public void ThemeButtonClick(int gameThme)
    {
        switch (gameThme)
        {
            case 1:
                TJSDKBase.Instance.AnalyzeEvent("SDJM_XJZT_DJ");
                str = "theme_snow";
                break;
            case 2:
                TJSDKBase.Instance.AnalyzeEvent("SDJM_HSZT_DJ");
                str = "theme_yellow";
                break;
            case 3:
                TJSDKBase.Instance.AnalyzeEvent("SDJM_DLSZT_DJ");
                str = "theme_blue";
                break;
            case 4:
                TJSDKBase.Instance.AnalyzeEvent("SDJM_SLSZT_DJ");
                str = "theme_Deepblue";
                break;
            default:
                str = string.Empty;
                break;
        }

        // A locked theme is bought only when the coins cover its price: coins are deducted, the
        // theme is unlocked and put in use, and the purchase event is sent. Otherwise the shop
        // view's image animation plays and nothing is stored.
        if (!PrefData.IsUnLockedGameTheme((GameTheme)gameThme))
        {
            if (PrefData.GetGameThemePrice((GameTheme)gameThme) > PrefData.GetCoins())
            {
                ShopView.Instance.ShopImageAni();
            }
            else
            {
                PrefData.ReduceCoins(PrefData.GetGameThemePrice((GameTheme)gameThme));
                PrefData.SetUnLockGameTheme((GameTheme)gameThme);
                PrefData.SetUseGameTheme((GameTheme)gameThme);
                TJSDKBase.Instance.AnalyzeEvent(str);
            }
        }
        else
        {
            PrefData.SetUseGameTheme((GameTheme)gameThme);
        }
        CheckTheme(gameThme);
    }

    public void CheckTheme(int index)
    {
        if (!PrefData.IsUnLockedGameTheme((GameTheme)index))
        {
            lockPanel.transform.Find("InUse").gameObject.SetActive(false);
            lockPanel.transform.Find("Lock").gameObject.SetActive(true);
            lockPanel.transform.Find("Lock/Value").GetComponent<Text>().text = PrefData.GetGameThemePrice((GameTheme)index).ToString();
            lockPanel.transform.Find("Lock").GetComponent<CanvasGroup>().alpha = 0;
            DOTween.To(()=> lockPanel.transform.Find("Lock").GetComponent<CanvasGroup>().alpha, x => lockPanel.transform.Find("Lock").GetComponent<CanvasGroup>().alpha = x, 1, 0.5f).SetEase(Ease.Linear);
        }
        else if (index == (int)PrefData.GetUseGameTheme())
        {
            lockPanel.transform.Find("InUse").gameObject.SetActive(true);
            lockPanel.transform.Find("Lock").gameObject.SetActive(false);
            lockPanel.transform.Find("InUse").GetComponent<CanvasGroup>().alpha = 0;
            DOTween.To(() => lockPanel.transform.Find("InUse").GetComponent<CanvasGroup>().alpha, x => lockPanel.transform.Find("InUse").GetComponent<CanvasGroup>().alpha = x, 1, 0.5f).SetEase(Ease.Linear);
        }

        // Fades the whole panel out only for a theme that is unlocked but not in use; locked and
        // in-use themes keep it visible.
        DOTween.To(() => lockPanel.alpha, x => lockPanel.alpha = x, PrefData.IsUnLockedGameTheme((GameTheme)index)&& index!= (int)PrefData.GetUseGameTheme()? 0 : 1, 0.2f).SetEase(Ease.Linear);
    }
    public void ScrollMove(int value)
    {
        ScrollMove(value, true);
    }
    /// <summary>
    /// Adds a relative page delta. Past either end it clamps the index to the end page.
    /// </summary>
    public void ScrollMove(int value, bool isAni = true)
    {
        lastIndex += value;
        if (lastIndex < 0)
        {
            lastIndex = 0;
        }
        if (lastIndex >= itemCount)
        {
            lastIndex = itemCount - 1;
        }
        // For example, page 2 maps to 2 * 0.25 = 0.5.
        float offset = lastIndex * offsetValue;
        if (isAni)
        {
            DOTween.To(() => scroll.horizontalNormalizedPosition, x => scroll.horizontalNormalizedPosition = x, offset, 0.3f);
        }
        else
        {
            scroll.horizontalNormalizedPosition = offset;
        }
        CheckTheme(lastIndex);
    }
    void onValueChanged(Vector2 value)
    {
        CheckBgColor();
    }

    void CheckBgColor()
    {
        // This local holds a brightness, while this.offsetValue is the page width.
        float offsetValue = 0;
        for (int i = 0; i < skinBgImageArr.Length; i++)
        {
            if (Mathf.Abs(scroll.horizontalNormalizedPosition - (i * this.offsetValue)) > this.offsetValue)
            {
                offsetValue = 1 - colorScale;
            }
            else
            {
                // Brightness falls linearly with distance: at position 0.30 the page at 0.25 is
                // 0.05 away and gets 1 - 0.6 * 0.05 / 0.25 = 0.88.
                offsetValue = 1 - colorScale * Mathf.Abs(scroll.horizontalNormalizedPosition - (i * this.offsetValue)) / this.offsetValue;
            }
            skinBgImageArr[i].color = new Color(offsetValue, offsetValue, offsetValue, 1);
        }

    }
}
