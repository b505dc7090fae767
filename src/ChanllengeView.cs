/*
 * Challenge screen that publishes itself as a static instance, keeps the no-ad panel drawn on top
 * with a close button that hides it, and on back leaves challenges and restarts the game.
 */
using UnityEngine;
using SnakeBalls;
using UnityEngine.UI;

public class ChanllengeView : MonoBehaviour {

    public GameObject noAdGo;
    public Button closeBtn;

    public static ChanllengeView instance;
    void Awake()
    {
        instance = this;
        noAdGo.transform.SetAsLastSibling();
        closeBtn.onClick.AddListener(() =>
        {
            noAdGo.SetActive(false);
        });
    }

    public void BackButtonClick()
    {
        ChallengeManager.Instance.LeaveChallenges();
        PKListener.State = GameState.OnStart;
        GameFramework.Game.Instance.Restart();
    }
}
