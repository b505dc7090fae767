/*
 * Single scene-wide pool of Block objects. The first instance claims the static Instance and
 * initialises its pool base in Awake. A later instance logs a warning and destroys its own
 * GameObject. CreateBlock draws from the pool and puts the result under blocksRoot.
 */
using UniPool;
using UnityEngine;
using DG.Tweening;

namespace SnakeBalls {
	[AddComponentMenu("SnakeBalls/BlockFactory")]
	public class BlockFactory : Pool<Block> {
		
		public Transform blocksRoot;
		
		
		// **********************
		// Public Static Properties
		// **********************
		public static BlockFactory Instance {
			get {
				return instance;
			}
		}
		
		
		public Block CreateBlock() {
			Block item = CreatePoolInstance();
			// Passing false keeps the block's local position, rotation and scale, so it is placed
			// relative to blocksRoot and not at its old world pose.
			item.transform.SetParent(blocksRoot, false);
			return item;
		}
		
		
		// **********************
		// Unity Callbacks
		// **********************
		
		protected override void Awake () {
			if( instance == null ) {
				instance = this;
				base.Awake();
				return;
			}
			
			Debug.LogWarning("A singleton can only be instantiated once!");
			Destroy(gameObject);
			
		} /// Awake

		void OnDestroy () {

			// A destroyed duplicate must not clear the reference held by the live instance.
			if (instance == this) {
                instance = null;
			}

		} /// OnDestroy

		
		// **********************
		// Data
		// **********************
		static BlockFactory instance = null;
		
		
	} /// BlockFactory

} /// namespace SnakeBalls
