/*
 * Scene-wide registry of live blocks with a static hit event. Callers add and remove blocks
 * through Register and Unregister. NotifyBlockHit raises onBlockHit with no arguments, so
 * listeners learn that a hit happened but not which block was hit.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SnakeBalls {
	[AddComponentMenu("SnakeBalls/BlockManager")]
	public class BlockManager : MonoBehaviour {
		
		
		public static System.Action onBlockHit;
		
		// **********************
		// Public Static Properties
		// **********************
		public static BlockManager Instance {
			get {
				return instance;
			}
		}
		
		// **********************
		// Public Properties
		// **********************
		
		public List<Block> Blocks {
			// Returns the live list, not a copy; callers that remove blocks while looping over it
			// must walk it backwards.
			get { return blocks; }
		}
		
		
		public void Register(Block block) {
			// There is no duplicate check: registering a block twice adds two entries, and one
			// Unregister removes only the first of them.
			blocks.Add(block);
		}
		
		public void Unregister(Block block) {
			blocks.Remove(block);
		}
		
		public void NotifyBlockHit(Block block) {
			if (onBlockHit != null) {
				onBlockHit();
			}
		}
		
		// **********************
		// Unity Callbacks
		// **********************
		
		void Awake () {
			if( instance == null ) {
				instance = this;
				return;
			}
			
			Debug.LogWarning("A singleton can only be instantiated once!");
			Destroy(gameObject);
			
		} /// Awake
		
		
		void OnDestroy () {

			if (instance == this) {
                instance = null;
			}

		} /// OnDestroy
		
		// **********************
		// Data
		// **********************
		List<Block> blocks = new List<Block>();
		
		static BlockManager instance = null;
		
		
	} /// BlockManager
	
} /// namespace SnakeBalls
