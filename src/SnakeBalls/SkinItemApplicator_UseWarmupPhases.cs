/*
 * Writes a bool skin value into useWarmupPhases on the SpawnManager of this GameObject. The
 * manager is cached after the first lookup.
 */
using UnityEngine;
using UniSkin;

namespace SnakeBalls
{
	[AddComponentMenu("SnakeBalls/SkinItemApplicator_UseWarmupPhases")]
	public class SkinItemApplicator_UseWarmupPhases : SkinItemApplicator_BoolBase {
	
		private SpawnManager spawnManager;
		
		protected override void OnBoolChange(bool value) {
			
			if(spawnManager == null) {
				spawnManager = this.GetComponent<SpawnManager>();
			}
			
			spawnManager.useWarmupPhases = value;
			
		}
	
	}
}
