using System.Collections.Generic;
using UnityEngine;

namespace GameFramework
{
	/// <summary>
	/// A MonoBehaviour that follows the game's cycle. The base owns Awake, Start and OnDestroy;
	/// subclasses override the hooks instead. Game calls OnLoadGame, OnLoadGameEnd and OnGameOver on
	/// every awake GameBehaviour in the order they woke, which is their creation order in the scene.
	/// </summary>
	public class GameBehaviour : MonoBehaviour
	{
		/// <summary>
		/// Every awake GameBehaviour, in Awake order.
		/// </summary>
		internal static readonly List<GameBehaviour> all = new List<GameBehaviour>();

		/// <summary>
		/// True until the scene's Game has run its first load. Each scene load (the boot, Restart,
		/// back to home) makes a new Game, so every scene starts with a first load, which
		/// UISceneManager.OnStart calls.
		/// </summary>
		protected bool firstLevelLoad
		{
			get { return Game.Instance.FirstLevelLoad; }
		}

		private void Awake()
		{
			all.Add(this);
			OnAwake();
		}

		private void Start()
		{
			OnStart();
		}

		private void OnDestroy()
		{
			all.Remove(this);
			OnAwakeEnd();
		}

		protected virtual void OnAwake()
		{
		}

		/// <summary>
		/// The teardown hook, called when the object is destroyed.
		/// </summary>
		protected virtual void OnAwakeEnd()
		{
		}

		protected virtual void OnStart()
		{
		}

		protected virtual void OnLoadGame()
		{
		}

		protected virtual void OnLoadGameEnd()
		{
		}

		protected virtual void OnGameOver()
		{
		}

		internal void CallLoadGame()
		{
			OnLoadGame();
		}

		internal void CallLoadGameEnd()
		{
			OnLoadGameEnd();
		}

		internal void CallGameOver()
		{
			OnGameOver();
		}
	}
}
