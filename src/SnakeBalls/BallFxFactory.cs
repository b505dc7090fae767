using UnityEngine;
using UniPool;

namespace SnakeBalls
{
	/// <summary>
	/// Ball FX factory.
	/// </summary>
	[AddComponentMenu("SnakeBalls/BallFxFactory")]
	public class BallFxFactory : Pool<BallFx>
	{
		private static BallFxFactory instance;

		/// <summary>
		/// The instance.
		/// </summary>
		public static BallFxFactory Instance
		{
			get
			{
				return instance;
			}
		}
		
		/// <summary>
		/// The ball FX model.
		/// </summary>
		public BallFx ballFxModel;
		
		/// <summary>
		/// The block FXs root.
		/// </summary>
		public Transform blockFxsRoot;
		
		/// <summary>
		/// Creates the ball fx.
		/// </summary>
		/// <returns>The ball fx.</returns>
		public BallFx CreateBallFx()
		{
			var fxInstance = CreatePoolInstance ();
			
			// false keeps the effect's local transform values relative to blockFxsRoot.
			fxInstance.transform.SetParent (blockFxsRoot, false);
			
			return fxInstance;
		}
		
		/// <summary>
		/// Awake this instance.
		/// </summary>
		protected override void Awake ()
		{
			if (instance == null)
			{
				instance = this;
				
				// The pool is initialised only for the kept instance. Duplicates skip it and are
				// destroyed.
				base.Awake ();
			}
			else
			{
				Debug.LogWarning("A singleton can only be instantiated once!");
				Destroy(gameObject);
			}
		}
		
		/// <summary>
		/// A destroyed duplicate leaves the live instance's static reference in place.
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
