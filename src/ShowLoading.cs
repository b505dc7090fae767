/*
 * Shows or hides a loading overlay and spins its indicator in twelve 30-degree steps at 20 steps
 * per second, using the physics tick as its clock.
 */
using DG.Tweening;
using UnityEngine;

public class ShowLoading : MonoBehaviour
{
    public static ShowLoading Instance;


    public GameObject loadingObj;
    public Transform ani;
    private float lostTime;
    private const float loadingSpeed = 20f;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {

    }

    public void ShowLoad(bool show)
    {
        loadingObj.SetActive(show);
        if (show)
        {
            Instance.transform.SetAsLastSibling();
        }
        else
        {
            ani.DOKill();
        }
    }

    void FixedUpdate()
    {
        lostTime += Time.fixedDeltaTime;
        ani.transform.rotation = Quaternion.Euler(0f, 0f, (-(int)(lostTime * loadingSpeed) % 12) * 30);
        // Wrapping at 12 / 20 = 0.6 seconds, one full turn, keeps lostTime small.
        lostTime %= 12f / loadingSpeed;
    }
}
