/*
 * Drives one skin entry in a list: it shows price and lock state, builds a preview of the skin's
 * head and body images, and handles taps that select, buy or apply the skin. Init stores the
 * config, reads lock state from PrefData, then calls LoadSprite, which loads sprites from
 * Resources under Skin/Sprite/<index>/ and sizes and places each Body image by SkinKind. Taps go
 * from OnPointerClick to OnItemSelect, which tracks UISceneManager.Instance.SelectedItem and hands
 * off to DoubleClick. Shake starts one looping tween per image, kept in T, and StopShakeAnim halts
 * them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using SnakeBalls;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Skin : MonoBehaviour, IPointerClickHandler
{
    /// <summary>
    /// Image 0 is the head and the rest are body segments. The non-Same layouts and the five-slot T
    /// address indexes 0 to 4, so five images are expected.
    /// </summary>
    public Image[] Body;
    public Text SkinPriceText;
    [Header("头比身体大的皮肤")]
    public Vector2[] BigHeadDelta;
    /// <summary>
    /// Local positions for each Body index in the HeadBigger and HeadBiggerAndTail layouts, and for
    /// the XC head.
    /// </summary>
    public Vector3[] HBdyPosition;
    [Header("头跟身体一样大的皮肤")]
    public Vector2[] NormalHeadDelta;
    /// <summary>
    /// Local positions for each Body index in HeadBodySame.
    /// </summary>
    public Vector3[] NBdyPosition;
    [Header("简单皮肤")]
    public Vector2 NormalSizeDelta;
    public Vector3 FirstPosition;
    public float BodySpacing;

    public GameObject Board;
    public GameObject LockImg;
    public GameObject nameBg;
    public int SkinPrice;
    public int SkinIndex;
    public string SkinDes;
    public bool IsLocked;
    public SkinGetWay skinGetWay;
    public SkinKind skinKind;
    /// <summary>
    /// Picks the sprite pattern LoadSprite gives the body images; LoadSprite handles the values 1,
    /// 2 and 3.
    /// </summary>
    public int BodyElementCount;
    public SkinType skinType;
    public bool isMove;
    /// <summary>
    /// StartSkinShow sets this false so that its preview ignores taps.
    /// </summary>
    public bool canSelect = true;
    /// <summary>
    /// One tween per Body image, filled by ShakeAnim and paused by StopShakeAnim.
    /// </summary>
    public Tween[] T = new Tween[5];

    public void Init(int SkinIndex, int SkinPrice, string SkinDes, SkinGetWay skinGetWay, SkinKind SkinKind, int ElementCount, SkinType skinType)
    {
        this.SkinIndex = SkinIndex;
        this.SkinPrice = SkinPrice;
        this.SkinDes = SkinDes;
        this.skinGetWay = skinGetWay;
        this.skinKind = SkinKind;
        this.BodyElementCount = ElementCount;
        this.skinType = skinType;
        // Lock state comes from saved data, not from the parameters, so a bought skin shows as
        // unlocked on every Init.
        IsLocked = PrefData.IsLockedSkin(this.SkinIndex);
        switch (this.skinGetWay)
        {
            case SkinGetWay.coin:
                // Only coin skins get their price written. Share skins never show the lock image,
                // even while locked, and any unlocked skin hides its price.
                if (SkinPriceText != null) SkinPriceText.text = SkinPrice.ToString();
                break;
        }
        if (LockImg != null)
        {
            if (this.skinGetWay == SkinGetWay.share)
            {
                LockImg.SetActive(false);
            }
            else
            {
                LockImg.SetActive(IsLocked);
            }
        }
        if (IsLocked)
        {
            if (this.skinGetWay == SkinGetWay.share)
            {
                LockImg.SetActive(false);
            }
        }
        if (!IsLocked)
        {
            if (SkinPriceText != null) this.SkinPriceText.gameObject.SetActive(false);
        }
        LoadSprite();
    }

    /// <summary>
    /// Share skins have no price, so their price text is hidden again each time the entry is
    /// enabled.
    /// </summary>
    private void OnEnable()
    {
        if (this.skinGetWay == SkinGetWay.share && this.SkinPriceText != null)
        {
            this.SkinPriceText.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 加载精灵图并更新Rect
    /// </summary>
    public void LoadSprite()
    {

        Body[0].sprite = Resources.Load<Sprite>("Skin/Sprite/" + SkinIndex + "/head");
        // XC heads get a zero sizeDelta here. Most branches below resize the head again, but
        // HeadBodySame with three elements skips XC, so there the head keeps this size.
        if (this.skinType == SkinType.XC)
        {
            UpdateElement(Body[0], new Vector2(0, 0), HBdyPosition[0]);
        }
        switch (skinKind)
        {
            case SkinKind.Same:
                // The Same layout stacks images downward: with FirstPosition (0, 100, 0) and
                // BodySpacing 30, image 2 lands at (0, 40, 0). With three elements the body uses
                // sprite 0; any other count gives every image the head sprite.
                for (int i = 0; i < Body.Length; i++)
                {

                    if (BodyElementCount != 3)
                    {
                        Body[i].sprite = Resources.Load<Sprite>("Skin/Sprite/" + SkinIndex + "/head");
                        UpdateElement(Body[i], NormalSizeDelta, FirstPosition - new Vector3(0, BodySpacing * i, 0));
                    }
                    if (BodyElementCount == 3)
                    {
                        if (i == 0)
                        {
                            Body[i].sprite = Resources.Load<Sprite>("Skin/Sprite/" + SkinIndex + "/head");
                        }
                        else
                        {
                            Body[i].sprite = Resources.Load<Sprite>("Skin/Sprite/" + SkinIndex + "/0");
                        }
                        UpdateElement(Body[i], NormalSizeDelta, FirstPosition - new Vector3(0, BodySpacing * i, 0));
                    }
                }
                break;
            case SkinKind.HeadBigger:
                // Body sprite pattern by count: 1 gives 0,0,0,0; 2 alternates 0,1,0,1; 3 gives
                // 0,1,1,1. Other counts leave the body sprites as they were.
                if (BodyElementCount == 1)
                {
                    Body[1].sprite = Body[2].sprite = Body[3].sprite = Body[4].sprite = Resources.Load<Sprite>("Skin/Sprite/" + SkinIndex + "/0");
                    UpdateElement(Body[0], BigHeadDelta[0], HBdyPosition[0]);
                }
                if (BodyElementCount == 2)
                {
                    Body[1].sprite = Body[3].sprite = Resources.Load<Sprite>("Skin/Sprite/" + SkinIndex + "/0");
                    Body[2].sprite = Body[4].sprite = Resources.Load<Sprite>("Skin/Sprite/" + SkinIndex + "/1");
                    UpdateElement(Body[0], BigHeadDelta[0], HBdyPosition[0]);
                }
                if (BodyElementCount == 3)
                {
                    Body[1].sprite = Resources.Load<Sprite>("Skin/Sprite/" + SkinIndex + "/0");
                    Body[2].sprite = Body[3].sprite = Body[4].sprite = Resources.Load<Sprite>("Skin/Sprite/" + SkinIndex + "/1");
                    Vector2 F = new Vector2(NormalHeadDelta[0].y / Body[0].sprite.rect.height * Body[0].sprite.rect.width, NormalHeadDelta[0].y);
                    UpdateElement(Body[0], BigHeadDelta[0], HBdyPosition[0]);
                }
                // Each body image keeps its sprite's aspect at the height of NormalHeadDelta[1]: a
                // height of 60 with a 40×80 sprite rect gives a width of 30.
                for (int i = 1; i < Body.Length; i++)
                {
                    Vector2 F = new Vector2(NormalHeadDelta[1].y / Body[i].sprite.rect.height * Body[i].sprite.rect.width, NormalHeadDelta[1].y);
                    UpdateElement(Body[i], F, HBdyPosition[i]);
                }
                break;
            case SkinKind.HeadBodySame:
                if (BodyElementCount == 1)
                {
                    Body[1].sprite = Body[2].sprite = Body[3].sprite = Body[4].sprite = Resources.Load<Sprite>("Skin/Sprite/" + SkinIndex + "/0");
                    UpdateElement(Body[0], NormalHeadDelta[0], NBdyPosition[0]);
                }
                if (BodyElementCount == 2)
                {
                    Body[1].sprite = Body[3].sprite = Resources.Load<Sprite>("Skin/Sprite/" + SkinIndex + "/0");
                    Body[2].sprite = Body[4].sprite = Resources.Load<Sprite>("Skin/Sprite/" + SkinIndex + "/1");
                    UpdateElement(Body[0], NormalHeadDelta[0], NBdyPosition[0]);
                }
                if (BodyElementCount == 3)
                {
                    Body[1].sprite = Body[2].sprite = Body[3].sprite = Body[4].sprite = Resources.Load<Sprite>("Skin/Sprite/" + SkinIndex + "/0");
                    // Three-element heads get a fixed size: 85×85 for YYT2, and 78×78 for other
                    // types except XC.
                    if (skinType == SkinType.YYT2)
                    {
                        UpdateElement(Body[0], new Vector2(85, 85), NBdyPosition[0]);
                    }
                    else if (skinType != SkinType.XC)
                    {
                        UpdateElement(Body[0], new Vector2(78, 78), NBdyPosition[0]);
                    }
                }
                // Every body image takes NormalHeadDelta[1] as its size.
                for (int i = 1; i < Body.Length; i++)
                {
                    UpdateElement(Body[i], NormalHeadDelta[1], NBdyPosition[i]);
                }
                break;
            case SkinKind.HeadBiggerAndTail:
                // The last image takes the tail sprite named end, so only images 1 to 3 follow the
                // 0/1 pattern. The head and all body images use BigHeadDelta sizes.
                Body[4].sprite = Resources.Load<Sprite>("Skin/Sprite/" + SkinIndex + "/end");
                if (BodyElementCount == 1)
                {
                    Body[1].sprite = Body[2].sprite = Body[3].sprite = Resources.Load<Sprite>("Skin/Sprite/" + SkinIndex + "/0");
                }
                if (BodyElementCount == 2)
                {
                    Body[1].sprite = Body[3].sprite = Resources.Load<Sprite>("Skin/Sprite/" + SkinIndex + "/0");
                    Body[2].sprite = Resources.Load<Sprite>("Skin/Sprite/" + SkinIndex + "/1");
                }
                UpdateElement(Body[0], BigHeadDelta[0], HBdyPosition[0]);
                for (int i = 1; i < Body.Length; i++)
                {
                    UpdateElement(Body[i], BigHeadDelta[1], HBdyPosition[i]);
                }
                break;
        }
    }

    /// <summary>
    /// Only the image's size and local position are set here.
    /// </summary>
    public void UpdateElement(Image img, Vector2 sizeDelta, Vector3 position)
    {
        img.rectTransform.sizeDelta = sizeDelta;
        img.transform.localPosition = position;
    }

    /// <summary>
    /// 解锁皮肤
    /// </summary>
    public void BeBought()
    {
        // PayResult calls this on success. Besides unlocking, it makes this skin current and
        // reports the purchase as an analytics event carrying the skin index.
        PrefData.BoughtSkin(SkinIndex);
        SkinPriceText.gameObject.SetActive(false);
        IsLocked = false;
        LockImg.SetActive(false);
        UISceneManager.Instance.UpdateSkins();
        if (!IsLocked)
        {
            if (SkinPriceText != null)
                SkinPriceText.gameObject.SetActive(false);
        }
        PrefData.UpdateCurrentSkin(SkinIndex);
        UISceneManager.Instance.CoinPriceMin();
        TJSDKBase.Instance.AnalyzeEvent("购买第" + this.SkinIndex + "皮肤", null);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // Taps are ignored while canSelect is false.
        if (canSelect)
        {
            OnItemSelect(this);
        }
    }

    /// <summary>
    /// 详情页
    /// </summary>
    /// <param name="skin"></param>
    public void OnItemSelect(Skin skin)
    {
        // In the end state, EndView also receives the selection, and handling then continues below
        // as in any other state.
        if (PKListener.State == GameState.OnEnd)
        {
            EndView.Instance.OnItemSelect(this);
        }
        // A second tap on the entry that is already selected goes straight to DoubleClick to buy
        // or apply it.
        if (UISceneManager.Instance.SelectedItem == skin)
        {
            skin.DoubleClick();
        }
        else
        {
            // Only unlocked skins become the selection, and the previous selection stops shaking
            // and hides its board first. Locked skins are not selected but still reach
            // DoubleClick, so one tap starts buying.
            if (!skin.IsLocked)
            {
                if (UISceneManager.Instance.SelectedItem != null)
                {
                    UISceneManager.Instance.SelectedItem.StopShakeAnim();
                    UISceneManager.Instance.SelectedItem.Board.SetActive(false);
                }
                UISceneManager.Instance.SelectedItem = skin;
                UISceneManager.Instance.SelectedItem.Board.SetActive(true);
                skin.DoShake();

            }
            skin.DoubleClick();
        }
    }

    /// <summary>
    /// 购买
    /// </summary>
    public void DoubleClick()
    {
        if (IsLocked)
        {
            Debug.Log("skin is lock");
            switch (this.skinGetWay)
            {
                case SkinGetWay.coin:
                    // Buying needs coins at least equal to the price: a price of 300 with 250
                    // coins only plays a coin animation, while 300 coins goes on. The animation is
                    // the shop's in the two store states and ShowedList's otherwise.
                    if (SkinPrice > PrefData.GetCoins())
                    {
                        if (PKListener.State == GameState.OnStore ||
                            PKListener.State == GameState.OnStoreSecond)
                        {
                            ShopView.Instance.ShopImageAni();
                        }
                        else
                        {
                            ShowedList._instance.CoinImageAni();
                        }
                        return;
                    }
                    else
                    {
                        // The skin is made current right after ConfirmBought. The snake preview
                        // updates only in the OnStore state.
                        UISceneManager.Instance.ConfirmBought(this);
                        PrefData.UpdateCurrentSkin(SkinIndex);
                        if (PKListener.State == GameState.OnStore)
                        {
                            BallSnake.Instance.UpdataSkin();
                        }
                    }
                    break;
                case SkinGetWay.share:
                    UISceneManager.Instance.PromitShare();
                    break;
            }
        }
        else
        {
            // An unlocked skin that is not current becomes current, and its board is shown either
            // way.
            if (PrefData.GetCurrentSkin() != SkinIndex)
            {
                UISceneManager.Instance.UpdateSkins();
                PrefData.UpdateCurrentSkin(SkinIndex);
                if (PKListener.State == GameState.OnStore)
                {
                    BallSnake.Instance.UpdataSkin();
                }
            }
            Board.SetActive(true);
        }
    }

    public void PayResult(int result)
    {
        // Result 0 means success and any other value reports failure. On success the skin is
        // unlocked; on the first payment the FirstPay flag is also set to false and skins 13 and 7
        // are unlocked.
        if (result == 0)
        {
            BeBought();
            PrefData.BoughtSkin(SkinIndex);
            if (PrefData.IsFirstPay())
            {
                PlayerPrefs.SetString("FirstPay", "false");
                UISceneManager.Instance.PromitMsg("购买成功\n首次充值，获得首充皮肤");
                PrefData.BoughtSkin(13);
                PrefData.BoughtSkin(7);
            }
            else
            {
                UISceneManager.Instance.PromitMsg("购买成功");
            }
        }
        else
        {
            UISceneManager.Instance.PromitMsg("购买失败");
        }
    }

    /// <summary>
    /// 开始抖动
    /// </summary>
    public void DoShake()
    {
        // Started by name so that StopShakeAnim can stop it by the same name.
        StartCoroutine("Shake");
    }

    /// <summary>
    /// 抖动
    /// </summary>
    /// <returns></returns>
    IEnumerator Shake()
    {
        // Waits 0.1 s before each image, so image i starts at (i+1)×0.1 s and the fifth image at
        // 0.5 s.
        for (int i = 0; i < Body.Length; i++)
        {
            yield return new WaitForSeconds(0.1f);
            ShakeAnim(i);
        }
    }

    private void ShakeAnim(int index)
    {
        // Swings x to 10, then -10, then back to 0, keeping y and z. Each cycle takes 0.8 s, and
        // the tween loops until it is paused. A shake left from an earlier selection is killed first.
        Body[index].transform.DOKill();
        T[index] = Body[index].transform.DOLocalPath(new Vector3[]{
            new Vector3(10,Body[index].transform.localPosition.y,Body[index].transform.localPosition.z),
            new Vector3(-10,Body[index].transform.localPosition.y,Body[index].transform.localPosition.z),
            new Vector3(0,Body[index].transform.localPosition.y,Body[index].transform.localPosition.z)},
            0.8f, PathType.Linear, PathMode.Full3D, 10).SetEase(Ease.Linear).SetLoops(-1);
        T[index].Play();
    }

    /// <summary>
    /// 停止抖动
    /// </summary>
    public void StopShakeAnim()
    {
        // Stopping the coroutine keeps images that have not started from shaking. Pausing each
        // tween before the short move to x 0 keeps the looping path from moving the image again.
        StopCoroutine("Shake");
        for (int i = 0; i < Body.Length; i++)
        {
            T[i].Pause();
        }
        for (int i = 0; i < Body.Length; i++)
        {
            Body[i].transform.DOLocalMoveX(0, 0.01f);
        }
    }
}
