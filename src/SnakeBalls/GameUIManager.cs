/*
 * Runs the game's screen flow (start screen, play, end screen with a revive countdown, settlement,
 * shop) and the coin, ad and share rewards around it, animating fades and slides with DOTween.
 * GameBehaviour lifecycle hooks drive it: OnAwake sets the singleton and, on first load, records
 * the rest positions that later slide-ins return to. CallStart begins play, and OnGameOver either
 * offers a timed revive or goes straight to ShowEnd. PKListener.State is rewritten at each
 * transition. Static fields such as DiedCount and GameTool.IsReplay carry values across the scene
 * reloads done by Replay, BackToHome and HideShopView.
 */
using System;using System.Collections;using System.IO;using DG.Tweening;using DG.Tweening.Core;using DG.Tweening.Plugins.Options;using GameFramework;using GameFramework.SimpleGame;using UnityEngine;using UnityEngine.UI;using UnityEngine.SceneManagement;
namespace SnakeBalls{public class GameUIManager:GameBehaviour{public static GameUIManager Instance;public Transform StartView;public Transform EndView;public Transform EndResult;public Transform ScoreCounter;public Transform NoAdsBtn;public Transform ReviveBtn;private Vector3 NoAdsPos;private Vector3 EndResultPos;private Vector3 continueTextPos;public Text startText;public Text continueText;public Text reviveTimesText;public GameObject GameView;public GameObject PauseShadow;public GameObject ShareButton;public GameObject Skins;public GameObject BlockRoot;public GameObject ContinueObj;public GameObject GiftObj;public GameObject ShopView;public GameObject ADShadow;public PromitView promitView;public GameObject SkinShadow;public GameObject EndObj;public GameObject ShareBtn;public static int reviveIndex=-1;public static int first;public Text CoinText;public Text CoinAddAnim;public Text CoinAddHint;public static int adShow=-1;private Skin PreBoughtSkin;public static int DiedCount=0;public Skin SelectedItem;public Texture2D shareImg;
/// <summary>
/// Its CanvasGroup alpha is toggled to hide and show the skin button on the end screen, and
/// ShowSkins adds the group if it is missing.
/// </summary>
public GameObject skinsGo;
public GameObject coinShopGo;
public Button startBtn;
public Button reviveBtn;
public Button continueBtn;
public GameObject coinTextGo;
/// <summary>
/// Set by the best-score event, so ShowEnd only commits a score when this run raised the best
/// score.
/// </summary>
public bool isChange;
public static int watchADCount;

/// <summary>
/// The first load shows its start screen from OnAwake, so later loads replay the start animation
/// here instead.
/// </summary>
protected override void OnLoadGame(){ScoreCounter.gameObject.SetActive(true);
	if(!firstLevelLoad){ShowStartView();}}
/// <summary>
/// With continues left and a network connection, a revive is offered. Meanwhile ShowSkins hides the
/// skin button for 4 seconds. The countdown starts by name so that ReviveBtnClick can stop it with
/// StopCoroutine("ShowCounter").
/// </summary>
protected override void OnGameOver(){PKListener.State=GameState.OnEnd;SelectedItem=null;
ShowEndView();
if(ContinueManager.Instance.ContinueUsedThisPlay<ContinueManager.Instance.maxContinueByPlay && Application.internetReachability!=NetworkReachability.NotReachable) { 
			PKListener.State=GameState.OnEnd;
			// This shows the remaining continues, e.g. max 2 with 0 used gives "2". ShowCounter
			// then overwrites it with "3" at once, because a coroutine runs up to its first yield
			// inside StartCoroutine.
			reviveTimesText.text=(ContinueManager.Instance.maxContinueByPlay - ContinueManager.Instance.ContinueUsedThisPlay).ToString();
			ReviveBtn.gameObject.SetActive(true);
			StartCoroutine("ShowCounter");StartCoroutine(ShowSkins());
		}else{skinsGo.GetComponent<CanvasGroup>().alpha=1;ReviveBtn.gameObject.SetActive(false);ShowEnd();}}
/// <summary>
/// Instance is only taken when empty. The OnBestScoreChange subscription feeds isChange, and frame
/// rate is capped at 60.
/// </summary>
protected override void OnAwake(){isChange=false;SkinConfig.Instance.Init();if(Instance==null){Instance=this;}if(firstLevelLoad){FirstShowStartView();}ScoreManager.onBestScoreChange+=OnBestScoreChange;
TJSingleton<TJSDK>.Instance.Setup();Application.targetFrameRate=60;}
/// <summary>
/// OnAwakeEnd removes the handler added in OnAwake; isChange stops changing after that.
/// </summary>
void OnBestScoreChange(){isChange=true;}protected override void OnAwakeEnd(){ScoreManager.onBestScoreChange-=OnBestScoreChange;}
/// <summary>
/// Replay sets GameTool.IsReplay before reloading the scene. Here it is consumed and reset, so the
/// reloaded scene skips the start screen and calls CallStart directly.
/// </summary>
protected override void OnStart(){if(firstLevelLoad){
Game.Instance.CallFirstLoadGame();}if(GameTool.IsReplay){GameTool.IsReplay=false;CallStart();}ShopView.GetComponent<ShopView>().CreateSkins();Skins.GetComponent<ShowedList>().Show();}
//重开界面动画
private void FirstShowStartView(){NoAdsPos=NoAdsBtn.transform.localPosition;EndResultPos=EndResult.transform.localPosition;continueTextPos=continueText.transform.localPosition;NoAdsBtn.transform.localPosition=NoAdsPos+new Vector3(120f,120f,0f);
// The start text fades from white to alpha 0.2 every 0.8s, looping in yoyo forever. HideStartView
// fades the start view to 0 over 0.3s, then deactivates it and kills that loop.
StartView.GetComponent<CanvasGroup>().alpha=1f;StartView.gameObject.SetActive(true);NoAdsBtn.transform.DOLocalMove(NoAdsPos,0.7f).SetEase(Ease.Linear).SetDelay(0.1f);startText.color=Color.white;startText.DOFade(0.2f,0.8f).SetEase(Ease.Linear).SetLoops(-1,LoopType.Yoyo);}private void HideStartView(){DOTween.To(()=>StartView.GetComponent<CanvasGroup>().alpha,x=>StartView.GetComponent<CanvasGroup>().alpha=x,0f,0.3f).SetEase(Ease.Linear).OnComplete(()=>{StartView.gameObject.SetActive(false);startText.DOKill();});}
//重开动画
private void ShowStartView(){startBtn.enabled=true;StartView.gameObject.SetActive(true);NoAdsBtn.transform.localPosition=NoAdsPos+new Vector3(120f,120f,0f);
// Reuses the rest positions saved by FirstShowStartView without re-reading them, and re-enables
// startBtn, which CallStart disables.
StartView.GetComponent<CanvasGroup>().alpha=1f;StartView.gameObject.SetActive(true);NoAdsBtn.transform.DOLocalMove(NoAdsPos,0.7f).SetEase(Ease.Linear).SetDelay(0.1f);startText.color=Color.white;startText.DOFade(0.2f,0.8f).SetEase(Ease.Linear).SetLoops(-1,LoopType.Yoyo);}
//开始游戏
public void CallStart(){PKListener.State=GameState.Playing;GameView.SetActive(true);PauseShadow.SetActive(false);startBtn.enabled=false;Game.Instance.GameStart();HideStartView();StartCoroutine(ShowBanner());}IEnumerator ShowBanner(){yield return new WaitForSeconds(1);TJSingleton<TJSDK>.Instance.ShowBanner(null);}
/// <summary>
/// The end view fades in from 0 to 1 over 0.5s. EndResult starts 150 units above its rest position
/// and the continue text 50 below, and both slide back over 0.5s; HideEndView reverses these
/// offsets.
/// </summary>
public void ShowEndView(){reviveBtn.enabled=true;continueBtn.enabled=true;EndView.GetComponent<CanvasGroup>().alpha=0f;DOTween.To(()=>EndView.GetComponent<CanvasGroup>().alpha,x=>EndView.GetComponent<CanvasGroup>().alpha=x,1f,0.5f).SetEase(Ease.Linear);EndView.gameObject.SetActive(true);ContinueObj.SetActive(true);continueText.color=Color.white;continueText.DOFade(0.2f,0.8f).SetEase(Ease.Linear).SetLoops(-1,LoopType.Yoyo);EndResult.localPosition=EndResultPos+Vector3.up*150f;continueText.transform.localPosition=continueTextPos+Vector3.down*50f;EndResult.transform.DOLocalMove(EndResultPos,0.5f).SetEase(Ease.Linear);continueText.transform.DOLocalMove(continueTextPos,0.5f).SetEase(Ease.Linear);}
//显示换肤按钮动画
private IEnumerator ShowSkins(){if(!skinsGo.GetComponent<CanvasGroup>()){skinsGo.AddComponent<CanvasGroup>().alpha=0;}else{skinsGo.GetComponent<CanvasGroup>().alpha=0;}yield return new WaitForSeconds(4);skinsGo.GetComponent<CanvasGroup>().alpha=1;}
//点复活读秒
private IEnumerator ShowCounter(){ReviveBtn.GetComponent<CanvasGroup>().alpha=1;ReviveBtn.GetComponent<RectTransform>().localScale=Vector3.one;ReviveBtn.transform.DOScale(0.9f,0.5f).SetEase(Ease.InOutSine).SetLoops(-1,LoopType.Yoyo).SetDelay(0.2f);
	// Counts 3, 2, 1, 0 at one-second steps. At 0 it waits another 0.5s, disables the button and
	// fades it out over 0.3s, so settlement appears about 3.8s after the end screen unless the
	// player taps revive.
	for(int i=3;i>=0;i--){reviveTimesText.text=i.ToString();if(i==0){yield return new WaitForSeconds(.5f);
			this.reviveBtn.enabled=false;DOTween.To(()=>ReviveBtn.GetComponent<CanvasGroup>().alpha,x=>ReviveBtn.GetComponent<CanvasGroup>().alpha=x,0f,0.3f).SetEase(Ease.Linear).OnComplete(()=>{ReviveBtn.transform.DOKill();ReviveBtn.gameObject.SetActive(false);
			ShowEnd();});}yield return new WaitForSeconds(1f);}}
//隐藏游戏失败界面
private void HideEndView(){this.reviveBtn.enabled=false;this.continueBtn.enabled=false;
	EndResult.transform.DOLocalMove(EndResultPos+Vector3.up*150f,0.3f).SetEase(Ease.Linear);continueText.transform.DOLocalMove(continueTextPos+Vector3.down*50,0.3f).SetEase(Ease.Linear);DOTween.To(()=>EndView.GetComponent<CanvasGroup>().alpha,x=>EndView.GetComponent<CanvasGroup>().alpha=x,0f,.3f).SetEase(Ease.Linear).OnComplete(()=>{EndView.gameObject.SetActive(false);continueText.DOKill();});
}
//点击调用广告
public void ReviveBtnClick(){StopCoroutine("ShowCounter");TJSingleton<TJSDK>.Instance.AnalyzeEvent("JSJM_FH",null);Debug.Log("show ad");if(TJSingleton<TJSDK>.Instance.IsIncentReady()){TJSingleton<TJSDK>.Instance.ShowIncent((b)=>{if(b){ReviveCallback(true);}else{ReviveCallback(false);}});}else{ReviveCallback(false);}}
//复活回调
public void ReviveCallback(bool success){if(success){
				// A successful rewarded ad returns to play, kills every Block under BlockRoot,
				// hides the end screen and reports the reward to ContinueManager.
				PKListener.State=GameState.Playing;ClearAllBlock();HideEndView();ContinueManager.Instance.OnRewardedAdEnd(true);
		}else{
			PromitMsg("暂无广告");
			// A failed or missing ad falls back to the same path as OnGameOver's no-revive branch:
			// skin button shown, revive hidden, settlement.
			StopCoroutine(ShowSkins());PKListener.State=GameState.OnEnd;skinsGo.GetComponent<CanvasGroup>().alpha=1;ReviveBtn.gameObject.SetActive(false);ShowEnd();}}
//继续游戏
public void CallContinue(){HideEndView();GameView.SetActive(false);
	Game.Instance.Restart();TJSingleton<TJSDK>.Instance.CloseBanner();}public void OnBuyCoinView(){}public void OnNuyCoinCloseClick(){coinShopGo.SetActive(false);}public void PromitDifeCoin(){promitView.ShowDeficCoin();}public void PromitDificCoin2(){promitView.ShowDeficCoin2();}
//修改图片
public void UpdateSkins(){GameObject[] items=GameObject.FindGameObjectsWithTag("SkinItem");//获取单例皮肤
	for(int index=0;index<items.Length;index++){Skin skin=items[index].GetComponent<Skin>();if(int.Parse(skin.SkinIndex)==PrefData.GetCurrentSkin()){skin.selectGo.SetActive(false);}}
	}
//游戏暂停
public void PauseGame(){Game.Instance.PauseGame();PauseShadow.SetActive(Game.Instance.IsPause?true:false);if(PKListener.State==GameState.OnStart){TJSingleton<TJSDK>.Instance.ShowInsert(null);}}
//返回主页
public void BackToHome(){TJSingleton<TJSDK>.Instance.CloseBanner();Game.Instance.IsPause=false;PKListener.State=GameState.OnStart;Time.timeScale=1;SceneManager.LoadScene(SceneManager.GetActiveScene().name);}
//再来一局
public void Replay(){Game.Instance.IsPause=false;Time.timeScale=1;GameTool.IsReplay=true;SceneManager.LoadScene(SceneManager.GetActiveScene().name);}
//提示是否要购买
public void ConfirmBought(string message,Skin skin){PreBoughtSkin=skin;promitView.Hint(message,Bought,delegate{},"是的","考虑一下");}
//购买皮肤
public void Bought(){PrefData.BoughtSkin(int.Parse(PreBoughtSkin.SkinIndex));UpdateCoins(-PreBoughtSkin.SkinPrice,PreBoughtSkin.transform.localPosition);PreBoughtSkin.BeBought();PromitMsg("购买皮肤"+PreBoughtSkin.SkinDes+"成功");}
//更新金币
public void UpdateCoins(int coins,Vector3 position){if(coins>0){CoinAddAnim.text="+"+coins;PrefData.AddCoins(coins);}else{CoinAddAnim.text=coins+string.Empty;PrefData.ReduceCoins(Mathf.Abs(coins));}CoinAddAnim.transform.localPosition=position;//有动画
	// The sign of coins picks add or reduce: +15 shows "+15" and adds 15, while -200 shows "-200"
	// and reduces 200. The shop's counter updates at once. The floating label moves from position
	// to the coin counter over 1s, and only then is that counter refreshed and the label hidden.
	coinTextGo.SetActive(true);CoinText.gameObject.SetActive(true);ShopView.GetComponent<ShopView>().CoinText.text=PrefData.GetCoins().ToString();CoinAddAnim.gameObject.SetActive(true);Tween moveToText=CoinAddAnim.transform.DOLocalMove(CoinText.transform.localPosition,1f).SetEase(Ease.InOutQuad);moveToText.OnComplete(()=>{CoinText.text=PrefData.GetCoins().ToString();CoinAddAnim.gameObject.SetActive(false);});}
//调用提示界面
public void PromitMsg(string msg){promitView.Toast(msg);}
//清除所有块
public void ClearAllBlock(){Block[] block=BlockRoot.GetComponentsInChildren<Block>();for(int i=0;i<block.Length;i++){block[i].Kill();}}
//显示广告礼包
private void ShowGift(string str){GiftObj.SetActive(true);GiftObj.GetComponent<Gift>().Show(str);}
//显示结算界面
private void ShowEnd(){
	//获取金币
	ShareBtn.GetComponent<RectTransform>().localScale=Vector3.one;ShareBtn.transform.DOScale(0.9f,0.5f).SetEase(Ease.InOutSine).SetLoops(-1,LoopType.Yoyo).SetDelay(0.2f);Skins.SetActive(true);coinTextGo.SetActive(true);CoinText.gameObject.SetActive(true);CoinText.text=PrefData.GetCoins().ToString();ContinueObj.SetActive(true);EndObj.SetActive(true);if(ScoreManager.Instance.Score>9){int coins=int.Parse(ScoreManager.Instance.Score.ToString().Remove(ScoreManager.Instance.Score.ToString().Length-1,1));UpdateCoins(coins,EndResult.transform.position);CoinAddHint.text="获得金币:"+coins;CoinAddHint.gameObject.SetActive(true);}
	// The coins granted above are the score with its last digit dropped, e.g. 137 gives 13. Scores
	// of 9 or less give none.
	PKListener.State=GameState.OnEnd;SkinShadow.gameObject.SetActive(true);if(isChange){
		// DiedCount is static, so it counts deaths across scene reloads, and an interstitial shows
		// on every third one: 3, 6, 9.
		TJSingleton<TJSDK>.Instance.CommitScore(ScoreManager.Instance.BestScore);}DiedCount++;if(DiedCount%3==0){TJSingleton<TJSDK>.Instance.ShowInsert(null);}TJSingleton<TJSDK>.Instance.CloseBanner();}
//游戏商城界面
public void ShowShopView(){PKListener.State=GameState.OnStore;this.StartView.gameObject.SetActive(false);ShopView.gameObject.SetActive(true);coinShopGo.gameObject.SetActive(false);}
//隐藏商城界面
public void HideShopView(){this.StartView.gameObject.SetActive(true);ShopView.gameObject.SetActive(false);PKListener.State=GameState.OnStart;SceneManager.LoadScene(SceneManager.GetActiveScene().name);}public void OnItemSelect(Skin skin){if(SelectedItem==skin){skin.DoubleClick();}else{if(SelectedItem!=null){SelectedItem.StopShakeAnim();SelectedItem.Board.SetActive(false);}SelectedItem=skin;SelectedItem.Board.SetActive(true);skin.DoShake();}}
//看广告提示
public void HintShowAd(){promitView.Hint("金币不足?\n快去买金币解锁皮肤吧",delegate { this.ShopView.gameObject.SetActive(true);},delegate{;},"去商店","不了");}
//看视频提示
public void HintShowAdNull(){promitView.Hint("金币不足?\n要去买金币解锁皮肤吗？",delegate{coinShopGo.SetActive(true);},delegate{;},"去商店","不了");}public void WatchAdSuc(){
	//直接提示获取奖励
	PrefData.ADTimes++;PlayerPrefs.SetInt("ADTimes",PrefData.ADTimes);PrefData.AddCoins(30);CoinText.text=PrefData.GetCoins().ToString();CoinAddAnim.gameObject.SetActive(true);Tween moveToText=CoinAddAnim.transform.DOLocalMove(CoinText.transform.localPosition,1f).SetEase(Ease.InOutQuad);
	// Each reward adds 30 coins, and ADTimes is incremented and written to PlayerPrefs. WatchAds
	// reads that count back and refuses once it reaches 5.
	Instance.PromitMsg("获取金币成功");}
//领取金币
public void WatchAds(){PrefData.ADTimes=PlayerPrefs.GetInt("ADTimes",0);if(PrefData.ADTimes>=5){Instance.PromitMsg("今日获取金币次数已用尽,请明日再来!");return;}if(TJSingleton<TJSDK>.Instance.IsIncentReady()){TJSingleton<TJSDK>.Instance.ShowIncent((b)=>{if(b)WatchAdSuc();else{if(PromitView._instance.isShow){PromitView._instance.OnCloseClick2();}Instance.PromitMsg("广告");}});}else{if(PromitView._instance.isShow){PromitView._instance.OnCloseClick2();}Instance.PromitMsg("暂无广告");}}
///分享原生
public void Share(){byte[] bytes=shareImg.EncodeToJPG();string path=string.Format("{0}/shareimg.jpg",Application.persistentDataPath);File.WriteAllBytes(path,bytes);
	// The share image is written as a JPG into persistentDataPath, overwriting any earlier file,
	// and that path goes to the SDK. The SDK's result is forwarded to ShareCallback.
	string str="强烈安利贪吃蛇大战2048这个游戏，全新的玩法，超好玩，简直有毒啊!";string url="http://www.lenovomm.com/app/21341460.html";Debug.Log("share:"+str+url);TJSingleton<TJSDK>.Instance.Share("贪吃蛇遇上打方块",str,path,"https://www.taptap.com/app/42905",(b)=>{ShareCallback(b);});}
//分享回调
public void ShareCallback(bool b){if(b){for(int i=0;i<Skins.GetComponent<ShowedList>().skins.Length;i++){if(int.Parse(Skins.GetComponent<ShowedList>().skins[i].SkinIndex)==10){Skins.GetComponent<ShowedList>().skins[i].BeBought();}}PromitMsg("分享成功");GameObject[] items=GameObject.FindGameObjectsWithTag("SkinItem");//获取单例皮肤
        // On success, the skin with SkinIndex 10 is bought, and every SkinItem whose BoughtWay is
        // "share" has its lock, coin background and share button hidden and its name and select
        // marker shown.
        for(int index=0;index<items.Length;index++){Skin skin=items[index].GetComponent<Skin>();if(skin.BoughtWay=="share"){skin.IsLocked=false;skin.coinBg.SetActive(false);skin.ShareObj.SetActive(false);skin.selectGo.SetActive(true);skin.SkinNameText.gameObject.SetActive(true);skin.LockImg.SetActive(false);}}}else{PromitMsg("分享失败");}}
public void ShowRank(){Debug.Log("rank");TJSingleton<TJSDK>.Instance.ShowLeardBoard();}
public void Evaluate(){
}//提示分享得此皮肤
/// <summary>
/// Confirming starts Share; declining does nothing.
/// </summary>
public void PromitShare(){promitView.Hint("皮肤只能通过分享获得\n快去分享吧",delegate{Share();},delegate{;},"分享","不了");}}}
