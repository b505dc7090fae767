/*
 * Sets a new sprite on this object's UI Image and shrinks the Image to 0.015 of the sprite's
 * native size.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class BallImage : MonoBehaviour
{
    UnityEngine.UI.Image Img;
    private void Awake()
    {
        Img = GetComponent<UnityEngine.UI.Image>();
    }
    public void UpdateBallImg(Vector2 sizeDelta, Sprite sprite)
    {
        Img.sprite = sprite;
        Img.SetNativeSize();
        // A 200x100 sprite becomes 3x1.5.
        Img.GetComponent<RectTransform>().sizeDelta *= 0.015f;
    }
}
