/*
 * Keeps the current game mode name on one scene singleton and, when the GameMode setter changes
 * it, calls the static onGameModeChange so listeners can react.
 */
using System;
using UnityEngine;

namespace UniGameMode
{
	/// <summary>
	/// The current game mode by name. "Color" turns on the colour mode (ColorModeManager).
	/// </summary>
	[AddComponentMenu("UniGameMode/GameModeManager")]
	public class GameModeManager : MonoBehaviour
	{
		public static Action onGameModeChange;

		[SerializeField]
		private string gameMode = "Normal";

		private static GameModeManager instance;

		public static GameModeManager Instance
		{
			get { return instance; }
		}

		public string GameMode
		{
			get { return gameMode; }
			set
			{
				// Assigning the name already set raises nothing.
				if (gameMode != value)
				{
					gameMode = value;
					if (onGameModeChange != null)
					{
						onGameModeChange();
					}
				}
			}
		}

		private void Awake()
		{
			if (instance == null)
			{
				instance = this;
			}
			else
			{
				Debug.LogWarning("A singleton can only be instantiated once!");
				// A second copy destroys its whole GameObject, so the first keeps Instance.
				Destroy(gameObject);
			}
		}

		private void OnDestroy()
		{
			// Only the registered object clears Instance, so a destroyed duplicate leaves it in
			// place.
			if (instance == this)
			{
				instance = null;
			}
		}
	}
}
