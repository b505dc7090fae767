/*
 * Builds a skin preview from a head image in Body[0] and body images after it, loading sprites
 * from Resources under the skin index and sizing and placing each part by skin kind and body
 * element count. Init must store the settings before LoadSprite reads them, and it then starts a
 * staggered DOTween sway. Shake staggers the part starts, ShakeAnim stores each part's tween in
 * the five-slot T array, and StopShakeAnim pauses those tweens and returns the parts to x = 0.
 * Because T has five slots, shaking fails with more than five Body images.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;

public class NiuDanSkin : MonoBehaviour
{
    /// <summary>
    /// Every kind except Same writes Body[1] to Body[4] directly, so those kinds need at least five
    /// images.
    /// </summary>
    public Image[] Body;

    [Header("头比身体大的皮肤")]
    public Vector2[] BigHeadDelta;
    public Vector3[] HBdyPosition;

    [Header("头跟身体一样大的皮肤")]
    public Vector2[] NormalHeadDelta;
    public Vector3[] NBdyPosition;

    [Header("简单皮肤")]
    // 头部跟身体大小相同
    public Vector2 NormalSizeDelta;

    // 皮肤初始位置
    public Vector3 FirstPosition;

    // 身体元素间距
    public float BodySpacing;

    // 皮肤ID
    public int SkinIndex;

    // 皮肤描述
    public string SkinDes;

    // 皮肤是否锁定
    public bool IsLocked;

    // 皮肤获取途径
    public SkinGetWay skinGetWay;

    // 皮肤类型
    public SkinKind skinKind;

    // 身体组件个数
    public int BodyElementCount;

    /// <summary>
    /// Checked only for HeadBodySame skins with three elements, where YYT2 gets a larger head.
    /// </summary>
    public SkinType skinType;

    // 初始化皮肤
    public void Init(int SkinIndex, int SkinPrice, string SkinDes, SkinGetWay skinGetWay, SkinKind SkinKind, int ElementCount, SkinType skinType)
    {
        this.SkinIndex = SkinIndex;
        this.SkinDes = SkinDes;
        this.skinGetWay = skinGetWay;
        this.skinKind = SkinKind;
        this.BodyElementCount = ElementCount;
        this.skinType = skinType;

        // 加载皮肤
        LoadSprite();

        // 晃动身体
        DoShake();
    }

    // 加载皮肤资源
    public void LoadSprite()
    {
        // 加载头部图片
        Body[0].sprite = Resources.Load<Sprite>("Skin/Sprite/" + SkinIndex + "/head");

        // A kind with no case here keeps only the head sprite loaded above.
        switch (skinKind)
        {
            case SkinKind.Same:
                // 简单皮肤
                for (int i = 0; i < Body.Length; i++)
                {
                    // Parts stack downward by BodySpacing. For example, FirstPosition y 100 and
                    // spacing 40 give y values 100, 60, 20, -20 and -60.
                    if (BodyElementCount != 3)
                    {
                        // 所有高度、宽度一样且垂直居中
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
                // 头部大，身体组成小
                if (BodyElementCount == 1)
                {
                    // With one element, all four body parts share sprite "0".
                    Body[4].sprite = Body[3].sprite = Body[2].sprite = Body[1].sprite = Resources.Load<Sprite>("Skin/Sprite/" + SkinIndex + "/0");
                    UpdateElement(Body[0], BigHeadDelta[0], HBdyPosition[0]);
                }
                if (BodyElementCount == 2)
                {
                    // With two elements, sprites alternate: parts 1 and 3 get "0", and parts 2 and
                    // 4 get "1".
                    Body[3].sprite = Body[1].sprite = Resources.Load<Sprite>("Skin/Sprite/" + SkinIndex + "/0");
                    Body[4].sprite = Body[2].sprite = Resources.Load<Sprite>("Skin/Sprite/" + SkinIndex + "/1");
                    UpdateElement(Body[0], BigHeadDelta[0], HBdyPosition[0]);
                }
                if (BodyElementCount == 3)
                {
                    // With three elements, the first body part gets "0" and the rest get "1".
                    Body[1].sprite = Resources.Load<Sprite>("Skin/Sprite/" + SkinIndex + "/0");
                    Body[4].sprite = Body[3].sprite = Body[2].sprite = Resources.Load<Sprite>("Skin/Sprite/" + SkinIndex + "/1");
                    UpdateElement(Body[0], BigHeadDelta[0], HBdyPosition[0]);
                }
                // Any other element count keeps whatever sprites the images already had, and each
                // part needs a sprite here or reading its rect fails.
                for (int i = 1; i < Body.Length; i++)
                {
                    // Keeps the sprite's aspect at a fixed height. For example, a height of 60
                    // with a 120x80 sprite gives a width of 60 / 80 × 120 = 90.
                    Vector2 size = new Vector2(NormalHeadDelta[1].y / Body[i].sprite.rect.height * Body[i].sprite.rect.width, NormalHeadDelta[1].y);
                    UpdateElement(Body[i], size, HBdyPosition[i]);
                }

                break;
            case SkinKind.HeadBodySame:
                // 头部与身体相等
                if (BodyElementCount == 1)
                {
                    Body[4].sprite = Body[3].sprite = Body[2].sprite = Body[1].sprite = Resources.Load<Sprite>("Skin/Sprite/" + SkinIndex + "/0");
                    UpdateElement(Body[0], NormalHeadDelta[0], NBdyPosition[0]);
                }
                if (BodyElementCount == 2)
                {
                    Body[3].sprite = Body[1].sprite = Resources.Load<Sprite>("Skin/Sprite/" + SkinIndex + "/0");
                    Body[4].sprite = Body[2].sprite = Resources.Load<Sprite>("Skin/Sprite/" + SkinIndex + "/1");
                    UpdateElement(Body[0], NormalHeadDelta[0], NBdyPosition[0]);
                }
                if (BodyElementCount == 3)
                {
                    // All body parts share sprite "0", and the head gets a fixed size instead of
                    // NormalHeadDelta[0].
                    Body[4].sprite = Body[3].sprite = Body[2].sprite = Body[1].sprite = Resources.Load<Sprite>("Skin/Sprite/" + SkinIndex + "/0");
                    if (skinType == SkinType.YYT2)
                    {
                        UpdateElement(Body[0], new Vector2(85, 85), NBdyPosition[0]);
                    }
                    else
                    {
                        UpdateElement(Body[0], new Vector2(78, 78), NBdyPosition[0]);
                    }
                   
                }
                for (int i = 1; i < Body.Length; i++)
                {
                    UpdateElement(Body[i], NormalHeadDelta[1], NBdyPosition[i]);
                }

                break;
            case SkinKind.HeadBiggerAndTail:

                // 头部比身体大，尾巴特殊
                Body[4].sprite = Resources.Load<Sprite>("Skin/Sprite/" + SkinIndex + "/end");
                if (BodyElementCount == 1)
                {
                    Body[3].sprite = Body[2].sprite = Body[1].sprite = Resources.Load<Sprite>("Skin/Sprite/" + SkinIndex + "/0");
                }

                if (BodyElementCount == 2)
                {
                    Body[3].sprite = Body[1].sprite = Resources.Load<Sprite>("Skin/Sprite/" + SkinIndex + "/0");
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

    // 更新元素
    public void UpdateElement(Image img, Vector2 sizeDelta, Vector3 position)
    {
        img.rectTransform.sizeDelta = sizeDelta;
        img.transform.localPosition = position;
    }

    // 晃动身体，使四个元素错覺
    public void DoShake()
    {
        // Started by name so StopShakeAnim can stop it by the same name, because Unity's string
        // StopCoroutine only stops coroutines started with a string.
        StartCoroutine("Shake");
    }

    IEnumerator Shake()
    {
        for (int i = 0; i < Body.Length; i++)
        {
            // The wait comes before each part, so part i starts after 0.1 × (i + 1) s and the
            // parts sway out of step.
            yield return new WaitForSeconds(0.1f);

            ShakeAnim(i);
        }
    }

    // 晃动，使停止时间不一样
    private void ShakeAnim(int index)
    {
        // Sways between x = 10 and x = -10 and back to 0 over 0.8 s, keeping y and z as they are
        // when it starts, and loops forever until paused. A shake left from before is killed first.
        Body[index].transform.DOKill();
        T[index] = Body[index].transform.DOLocalPath(new Vector3[] {
            new Vector3(10, Body[index].transform.localPosition.y, Body[index].transform.localPosition.z),
            new Vector3(-10, Body[index].transform.localPosition.y, Body[index].transform.localPosition.z),
            new Vector3(0, Body[index].transform.localPosition.y, Body[index].transform.localPosition.z)
        }, 0.8f, PathType.Linear).SetEase(Ease.Linear).SetLoops(-1);
        T[index].Play();
    }

    // 停止晃动
    public void StopShakeAnim()
    {
        // Stops parts that have not yet started from beginning their sway later.
        StopCoroutine("Shake");

        for (int i = 0; i < Body.Length; i++)
        {
            T[i].Pause();
        }

        for (int i = 0; i < Body.Length; i++)
        {
            // The paused path tween leaves a part wherever it was, so this short move lines each
            // part back up at x = 0.
            Body[i].transform.DOLocalMoveX(0, 0.01f);
        }
    }

    // DoTween动画（数量固定）
    public Tween[] T = new Tween[5];
}
