/*
 * Single scene-wide pool of BlockFx objects, built like the block pool. The first instance claims
 * Instance and initialises the pool base, and a later one destroys itself. CreateBlockFx draws an
 * effect from the pool and puts it under blockFxsRoot.
 */
using UnityEngine;
using UniPool;

namespace SnakeBalls {
	[AddComponentMenu("SnakeBalls/BlockFxFactory")]
	public class BlockFxFactory : Pool<BlockFx> {


		public BlockFx blockFxModel;

		public Transform blockFxsRoot;


		// **********************
		// Public Static Properties
		// **********************
		public static BlockFxFactory Instance {
			get {
				return instance;
			}
		}


		public BlockFx CreateBlockFx() {
			BlockFx item = CreatePoolInstance();
			// With false, the effect keeps its local transform values relative to blockFxsRoot and
			// does not keep its previous world pose.
			item.transform.SetParent(blockFxsRoot, false);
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

			// Only the live instance clears the static reference, so destroying a duplicate leaves
			// Instance intact.
			if (instance == this) {
                instance = null;
			}

		} /// OnDestroy


		// **********************
		// Data
		// **********************
		static BlockFxFactory instance = null;


	} /// BlockFxFactory

} /// namespace SnakeBalls
