/*
 * Shows the challenge intro: the title is the current mission text with XXX, YYY and ZZZ replaced
 * by the first three goal data values, the start text pulses, and clicking starts the snake game.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ChanllengeStartView : MonoBehaviour
{

	public Text startText;
	public Text titleText;

	void Start()
	{
		// Fades to 0.2 alpha over 0.8 s and back, repeating forever.
		startText.DOFade(0.2f,0.8f).SetEase(Ease.Linear).SetLoops(-1 , LoopType.Yoyo);
		titleText.text=SnakeBalls.ChallengeManager.curChallengeGoalData.mission.Replace("XXX",SnakeBalls.ChallengeManager.curChallengeGoalData.data[0].ToString()).Replace("YYY",SnakeBalls.ChallengeManager.curChallengeGoalData.data[1].ToString()).Replace("ZZZ",SnakeBalls.ChallengeManager.curChallengeGoalData.data[2].ToString());
		startText.text=ZHLocalization.GetString("key_005");
	}
	public void ClickStart()
	{
		SnakeBalls.UISceneManager.Instance.CallStartSnake();
	}




}
