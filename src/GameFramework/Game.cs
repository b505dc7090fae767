using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace GameFramework
{
	/// <summary>
	/// The game's cycle in the scene: load, start, game over, pause and restart. Each step is sent
	/// first to the GameBehaviours (in Awake order), then to the registered IGameBehaviours (in
	/// registration order).
	/// </summary>
	[AddComponentMenu("GameFramework/Game")]
	public class Game : MonoBehaviour
	{
		private static Game instance;

		private readonly List<IGameBehaviour> behaviours = new List<IGameBehaviour>();

		private bool loaded;

		public static Game Instance
		{
			get { return instance; }
		}

		/// <summary>
		/// Set by GameStart; a load clears it.
		/// </summary>
		public bool IsGameStarted { get; private set; }

		/// <summary>
		/// Set by GameOver; a load, a start or a continue clears it.
		/// </summary>
		public bool IsGameOver { get; private set; }

		public bool IsPause { get; set; }

		internal bool FirstLevelLoad
		{
			get { return !loaded; }
		}

		public void Register(IGameBehaviour behaviour)
		{
			behaviours.Add(behaviour);
		}

		public void Unregister(IGameBehaviour behaviour)
		{
			behaviours.Remove(behaviour);
		}

		/// <summary>
		/// The scene's first load, called by UISceneManager.OnStart.
		/// </summary>
		public void CallFirstLoadGame()
		{
			IsGameStarted = false;
			IsGameOver = false;
			foreach (GameBehaviour behaviour in GameBehaviour.all.ToArray())
			{
				behaviour.CallLoadGame();
			}
			foreach (IGameBehaviour behaviour in behaviours.ToArray())
			{
				behaviour.NotifyLoadGame();
			}
			loaded = true;
		}

		/// <summary>
		/// Ends the loaded game: pooled items go back to their pools and a fury stops.
		/// </summary>
		public void CallManualLoadGameEnd()
		{
			foreach (GameBehaviour behaviour in GameBehaviour.all.ToArray())
			{
				behaviour.CallLoadGameEnd();
			}
			foreach (IGameBehaviour behaviour in behaviours.ToArray())
			{
				behaviour.NotifyLoadGameEnd();
			}
		}

		public void GameStart()
		{
			IsGameStarted = true;
			IsGameOver = false;
			foreach (IGameBehaviour behaviour in behaviours.ToArray())
			{
				behaviour.NotifyGameStart();
			}
		}

		/// <summary>
		/// A second call before the game goes on again does nothing.
		/// </summary>
		public void GameOver()
		{
			if (IsGameOver)
			{
				return;
			}
			IsGameOver = true;
			foreach (GameBehaviour behaviour in GameBehaviour.all.ToArray())
			{
				behaviour.CallGameOver();
			}
			foreach (IGameBehaviour behaviour in behaviours.ToArray())
			{
				behaviour.NotifyGameOver();
			}
		}

		/// <summary>
		/// Toggles the pause: time stops while paused.
		/// </summary>
		public void PauseGame()
		{
			IsPause = !IsPause;
			Time.timeScale = IsPause ? 0f : 1f;
		}

		/// <summary>
		/// Reloads the active scene, unpaused. Static fields keep their values.
		/// </summary>
		public void Restart()
		{
			IsPause = false;
			Time.timeScale = 1f;
			SceneManager.LoadScene(SceneManager.GetActiveScene().name);
		}

		/// <summary>
		/// The game goes on after a game over (ContinueManager).
		/// </summary>
		internal void Continue()
		{
			IsGameOver = false;
		}

		private void Awake()
		{
			instance = this;
		}

		private void OnDestroy()
		{
			if (instance == this)
			{
				instance = null;
			}
		}
	}
}
