/*
 * Provides a singleton pool of Block objects. CreateBlock takes an instance from the Pool base and
 * places it under blocksRoot. Only the registered copy calls base.Awake, so a duplicate being
 * destroyed never sets up its own pool.
 */
using UnityEngine;

using UniPool;

namespace SnakeBalls
{
	[AddComponentMenu("SnakeBalls/FuryBlockFactory")]
	public class FuryBlockFactory : Pool<Block>
	{
		public Transform blocksRoot;
		
		private static FuryBlockFactory instance;
		
		public static FuryBlockFactory Instance
		{
			get { return instance; }
		}		

		public Block CreateBlock ()
		{
			Block instance = CreatePoolInstance ();
			// Passing false keeps the pooled block's local position, rotation and scale relative
			// to blocksRoot instead of preserving its world placement.
			instance.transform.SetParent ( blocksRoot , false );

			return instance;
		}

		// Unity
		/// <summary>
		/// Awake this instance.
		/// </summary>
		protected override void Awake ()
		{
			if ( instance == null ) 
			{
				instance = this;
				base.Awake ();
			}

			else 
			{
                Debug.LogWarning("A singleton can only be instantiated once!");
                Object.Destroy(gameObject);
            }
		}
		
		/// <summary>
		/// Raises the destroy event.
		/// </summary>
		void OnDestroy () 
		{
			if ( instance == this ) 
			{
				instance = null;
			}
		}
	}
}
