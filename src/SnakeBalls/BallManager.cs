/*
 * Tracks one main Ball for the scene and subscribes to its onDestroyPoolInstance event so that the
 * reference is dropped when that ball is destroyed.
 */
using UnityEngine;

namespace SnakeBalls
{
	[AddComponentMenu("SnakeBalls/BallManager")]
	public class BallManager : MonoBehaviour
	{
		private Ball mainBall;

		/// <summary>
		/// Returns null for a stored ball whose PoolInstanceIsDestroyed is set, even if the
		/// reference is still held.
		/// </summary>
		public Ball MainBall { get { if(mainBall != null && mainBall.PoolInstanceIsDestroyed) return null; return mainBall; } }
		public void SetMainBall(Ball ball)
		{
			if(ball != this.mainBall)
			{
				// The handler clears whatever ball is current, so the old ball must be
				// unsubscribed or its later destruction would clear the new one.
				if(this.mainBall != null)
				{
					this.mainBall.onDestroyPoolInstance -= OnDestroyMainBall;
				}
				this.mainBall = ball;            
				if(this.mainBall != null)
				{
					this.mainBall.onDestroyPoolInstance += OnDestroyMainBall;
				}
			}
		}
		
		private static BallManager instance;

		public static BallManager Instance { get { return instance; } }

		void Awake()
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

		void OnDestroy()
		{
			if (instance == this)
			{
				instance = null;
			}        
		}

		void OnDestroyMainBall()
		{
			if(this.mainBall != null)
			{
				this.mainBall.onDestroyPoolInstance -= OnDestroyMainBall;
				this.mainBall = null;
			}
		}
	}
}
