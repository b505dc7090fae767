using System;
using UnityEngine;

namespace GameFramework.SimpleGame
{
	/// <summary>
	/// The score of the current game and the best score, which is kept in PlayerPrefs under
	/// "BestScore" so it survives restarts.
	/// </summary>
	[AddComponentMenu("GameFramework/SimpleGame/ScoreManager")]
	public class ScoreManager : GameBehaviour
	{
		public const string BestScoreKey = "BestScore";

		public static Action onScoreChange;
		public static Action onBestScoreChange;
		public static Action<int> onAddScore;

		private static ScoreManager instance;

		private int score;

		public static ScoreManager Instance
		{
			get { return instance; }
		}

		public int Score
		{
			get { return score; }
		}

		public int BestScore
		{
			get { return PlayerPrefs.GetInt(BestScoreKey, 0); }
		}

		/// <summary>
		/// Adds value points won at the given transform (nothing is drawn there).
		/// </summary>
		public void AddScoreT(int value, Transform at)
		{
			score += value;
			if (onAddScore != null)
			{
				onAddScore(value);
			}
			if (onScoreChange != null)
			{
				onScoreChange();
			}
			if (score > BestScore)
			{
				PlayerPrefs.SetInt(BestScoreKey, score);
				if (onBestScoreChange != null)
				{
					onBestScoreChange();
				}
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

		/// <summary>
		/// Each game starts from 0.
		/// </summary>
		protected override void OnLoadGame()
		{
			score = 0;
			if (onScoreChange != null)
			{
				onScoreChange();
			}
		}
	}
}
