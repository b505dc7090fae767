/*
 * Pooled spawned object that registers with the Game so it receives its lifecycle notifications.
 * It returns itself to the pool when a game load ends, or during physics updates once its top edge
 * drops below the spawner's bottom.
 */
using UnityEngine;
using GameFramework;

namespace SnakeBalls
{
	[AddComponentMenu("SnakeBalls/SpawnItem")]
	public class SpawnItem : UniPool.PoolInstance, IGameBehaviour
	{
		//--------------------------
		#region Properties
		protected virtual float Extent{ get { return 0; } }

		/// <summary>
		/// With the base Extent of 0, the top is the pivot height; subclasses can override Extent
		/// to add their size.
		/// </summary>
		private float Top{ get { return transform.position.y+Extent; } }
		#endregion
	
		#region IGameBehaviour Impl.
    	public void NotifyLoadGame() {}
    	public void NotifyLoadGameEnd() {
    		DestroyPoolInstance();
	    }
    	public void NotifyGameStart() {}
    	public void NotifyGameOver() {}
		#endregion

		#region Unity Callbacks.
        // ------------------------------------------------------------------
        void Awake()
        {
        	// Registration is skipped outside play mode.
        	if(Application.isPlaying)
	            Game.Instance.Register(this);
        }

        // ------------------------------------------------------------------
        void OnDestroy()
        {
        	// Unregistering is skipped when no Game instance exists.
        	if(Game.Instance != null)
	            Game.Instance.Unregister(this);
        }

        // ------------------------------------------------------------------
		void FixedUpdate()
		{
			if (!Application.isPlaying)
				return;

			// Example: at y = -12 with Extent 1.5 the top is -10.5, so against a bottom of -10 the
			// item goes back to the pool.
			if(Top < Spawner.Instance.Bottom)
			{
				DestroyPoolInstance();
			}
		}
		#endregion
	}
}
