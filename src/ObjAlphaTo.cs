using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fades the alpha of its object's CanvasGroup, or else of every Graphic on the object and its
/// children, from one value to another over time, then calls the delegate and removes itself.
/// </summary>
public class ObjAlphaTo : MonoBehaviour
{
    public delegate void AlphaCompleteEvent();

    float fromA;
    float toB;
    float time;
    float elapsed;
    AlphaCompleteEvent completeEvent;
    CanvasGroup canvasGroup;
    Graphic[] graphics;
    bool running;

    public void changeAlpha(float fromA, float toB, float time, AlphaCompleteEvent evt)
    {
        this.fromA = fromA;
        this.toB = toB;
        this.time = time;
        completeEvent = evt;
        elapsed = 0;
        canvasGroup = GetComponent<CanvasGroup>();
        if (canvasGroup == null)
            graphics = GetComponentsInChildren<Graphic>();
        running = true;
        SetAlpha(fromA);
    }

    void Update()
    {
        if (!running)
            return;
        elapsed += Time.deltaTime;
        if (elapsed < time)
        {
            SetAlpha(Mathf.Lerp(fromA, toB, elapsed / time));
            return;
        }
        SetAlpha(toB);
        running = false;
        if (completeEvent != null)
            completeEvent();
        Destroy(this);
    }

    void SetAlpha(float alpha)
    {
        if (canvasGroup != null)
        {
            canvasGroup.alpha = alpha;
            return;
        }
        foreach (Graphic graphic in graphics)
        {
            Color color = graphic.color;
            color.a = alpha;
            graphic.color = color;
        }
    }
}
