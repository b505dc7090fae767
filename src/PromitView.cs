/*
 * A singleton popup panel that shows one of four child views (a toast message, a yes/no hint with
 * caller-supplied callbacks, or either of two coin panels). Each show method activates the whole
 * object, turns on exactly one child and hides the other three. Awake registers the instance and
 * finds and hides both coin panels, so no show method may run before Awake. Each click handler
 * hides the panel before it runs a stored callback or opens the coin-purchase view.
 */
using UnityEngine;
using SnakeBalls;
using System;
using UnityEngine.UI;

public class PromitView : MonoBehaviour
{
	public static PromitView _instance;

	public Text ToastText;
	public Text HintText;
	public Text YesBtnText;
	public Text NoBtnText;

	public GameObject ToastObj;
	public GameObject HintObj;


	GameObject dicfeCoin;
	public GameObject dicfeCoin2;
	public Text freeCoin;
    /// <summary>
    /// Set only when ShowDeficCoin2 opens the second coin panel, and cleared only by OnCloseClick2;
    /// other ways of hiding the panel leave it true.
    /// </summary>
    public bool isShow;
	void Awake()
	{
		_instance = this;
		dicfeCoin = transform.Find("deficeCoin").gameObject;
		dicfeCoin2 = transform.Find("deficeCoin2").gameObject;
		dicfeCoin.gameObject.SetActive (false);
		dicfeCoin2.gameObject.SetActive (false);
	}

	public Action YesAct;
	public Action NoAct;

	public void Hint(string msg, Action yes, Action no, string yesText, string noText)
	{
		gameObject.SetActive(true);
		HintText.text = msg;
		YesAct = yes;
		NoAct = no;
		YesBtnText.text = yesText;
		NoBtnText.text = noText;
		ToastObj.gameObject.SetActive(false);
		HintObj.gameObject.SetActive(true);
		dicfeCoin.SetActive(false);
		dicfeCoin2.SetActive(false);

	}
	
	public void Toast(string msg)
	{
		gameObject.SetActive(true);
		ToastText.text = msg;
		HintObj.gameObject.SetActive(false);
		ToastObj.gameObject.SetActive(true);
		dicfeCoin.SetActive(false);
		dicfeCoin2.SetActive(false);
	}

	public void ClickOk()
	{
		gameObject.SetActive(false);
	}
	
	public void ClickYes()
	{
		gameObject.SetActive(false);
		// YesAct is invoked without a check, so Hint must have stored a non-null yes callback
		// before this button can fire; the same holds for NoAct in ClickNo.
		YesAct();
	}

	public void ClickNo()
	{
		gameObject.SetActive(false);
		NoAct();
	}
	public void ShowDeficCoin()
	{
		gameObject.SetActive (true);
		dicfeCoin.SetActive (true);
		HintObj.gameObject.SetActive (false);
		ToastObj.gameObject.SetActive (false);
		dicfeCoin2.gameObject.SetActive (false);
	}
	public void ShowDeficCoin2()
	{
		gameObject.SetActive (true);
		dicfeCoin2.gameObject.SetActive (true);
		HintObj.gameObject.SetActive (false);
		ToastObj.gameObject.SetActive (false);
		dicfeCoin.SetActive (false);
        isShow = true;
		// Reads the shared ad-watch counter each time the panel opens, so the text shows
		// increments made elsewhere, such as in ShopView.WatchAdSuc.
		freeCoin.text = "免费金币" + PrefData.ADTimes + "/5";
	}
	public void OnCloseClick()
	{
		gameObject.SetActive (false);
		dicfeCoin.SetActive (false);
	}
	public void OnCloseClick2()
	{
		gameObject.SetActive (false);
		dicfeCoin2.SetActive (false);
        isShow = false;
	}
	public void OnBuyCoinClick()
	{
		gameObject.SetActive (false);
		HintObj.gameObject.SetActive (false);
		ToastObj.gameObject.SetActive (false);
		dicfeCoin2.gameObject.SetActive (false);
		dicfeCoin.SetActive (false);
		UISceneManager.Instance.OnBuyCoinView ();
	}
}
