using System;
using UnityEngine;

namespace GameFramework.SimpleGame
{
	/// <summary>
	/// Lets a game go on after a game over, up to maxContinueByPlay times per game. The end page
	/// offers the revive and reports its result through OnRewardedAdEnd.
	/// </summary>
	[AddComponentMenu("GameFramework/SimpleGame/ContinueManager")]
	public class ContinueManager : GameBehaviour
	{
		/// <summary>
		/// Raised when the game goes on; the snake relaunches where it died.
		/// </summary>
		public static Action onContinue;

		/// <summary>
		/// Raised when a revive is refused or none is left: the game over is final.
		/// </summary>
		public static Action onGameOverConfirmed;

		/// <summary>
		/// Two by default: the end page's ad revive, then its pay revive.
		/// </summary>
		public int maxContinueByPlay = 2;

		private static ContinueManager instance;

		private int continueUsedThisPlay;

		public static ContinueManager Instance
		{
			get { return instance; }
		}

		public int ContinueUsedThisPlay
		{
			get { return continueUsedThisPlay; }
		}

		/// <summary>
		/// success: the revive was earned (ad watched or paid), so the game goes on if a continue is
		/// left. Otherwise the game over is confirmed.
		/// </summary>
		public void OnRewardedAdEnd(bool success)
		{
			if (success && continueUsedThisPlay < maxContinueByPlay)
			{
				continueUsedThisPlay++;
				Game.Instance.Continue();
				if (onContinue != null)
				{
					onContinue();
				}
			}
			else if (onGameOverConfirmed != null)
			{
				onGameOverConfirmed();
			}
		}

		protected override void OnAwake()
		{
			if (instance == null)
			{
				instance = this;
			}
			else
			{
				Debug.LogWarning("A singleton can only be instantiated once!");
				Destroy(gameObject);
			}
		}

		protected override void OnAwakeEnd()
		{
			if (instance == this)
			{
				instance = null;
			}
		}

		protected override void OnLoadGame()
		{
			continueUsedThisPlay = 0;
		}
	}
}
