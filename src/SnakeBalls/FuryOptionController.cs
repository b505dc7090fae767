/*
 * Measures play time without an option, counting only while a game is started, not over, and no
 * fury runs. OptionReady turns true once that time reaches FuryManager's furyOptionPeriod, and
 * ResetTimer or a game load restarts the count.
 */
using UnityEngine;

using GameFramework;

namespace SnakeBalls
{
	[AddComponentMenu("SnakeBalls/FuryOptionController")]
	public class FuryOptionController : GameBehaviour 
	{
		private float elapsedTimeWithoutOption;

		public bool OptionReady
		{
			get 
			{
				// Needs FuryManager.Instance to be registered, since the period is read from it.
				return this.elapsedTimeWithoutOption >= FuryManager.Instance.furyOptionPeriod;
			}
		}
		
		public void ResetTimer ()
		{
			elapsedTimeWithoutOption = 0f;
		}
		
		protected override void OnLoadGame()
		{
			ResetTimer ();
		}
		
		// Unity
		/// <summary>
		/// Update this instance.
		/// </summary>
		void Update () 
		{
			if ( Game.Instance.IsGameStarted == false 
			    || Game.Instance.IsGameOver == true )
			{
				return;

			}
			// Time spent in fury does not count toward the next option.
			if ( FuryManager.Instance.FuryInProgress == true )
			{
				return;
			}
			
			elapsedTimeWithoutOption += Time.deltaTime;
		}
	}
}
