using UnityEngine;
using UniPool;

namespace SnakeBalls
{
	/// <summary>
	/// Ball factory.
	/// </summary>
	[AddComponentMenu("SnakeBalls/BallFactory")]
	public class BallFactory : Pool<Ball>
	{
		private static BallFactory instance;
		
		/// <summary>
		/// The instance.
		/// </summary>
		public static BallFactory Instance
		{
			get
			{
				return instance;
			}
		}
		
		/// <summary>
		/// The balls root.
		/// </summary>
		public Transform ballsRoot;

		/// <summary>
		/// Creates the ball.
		/// </summary>
		/// <returns>The ball.</returns>
		public Ball CreateBall()
		{
			var ballInstance = CreatePoolInstance ();

			// false keeps the pooled object's local position, rotation and scale relative to
			// ballsRoot.
			ballInstance.transform.SetParent (ballsRoot, false);

			return ballInstance;
		}		

		/// <summary>
		/// Awake this instance.
		/// </summary>
		protected override void Awake ()
		{
			if (instance == null)
			{
				instance = this;

				// Only the surviving instance sets up its pool, so a duplicate never builds one.
				base.Awake ();
			}
			else
			{
				Debug.LogWarning("A singleton can only be instantiated once!");
				Destroy(gameObject);
			}
		}
		
		/// <summary>
		/// Clears the static reference only if this object owns it.
		/// </summary>
		private void OnDestroy()
		{
			if (instance == this)
			{
				instance = null;
			}
		}
	}
}
