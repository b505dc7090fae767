/*
 * Writes a color skin value into the end color of the BlockColorManager on the same GameObject.
 * The manager is looked up once and cached.
 */
using UnityEngine;
using UniSkin;

namespace SnakeBalls
{
	[AddComponentMenu("SnakeBalls/SkinItemApplicator_BlockEnd")]
	public class SkinItemApplicator_BlockEnd : SkinItemApplicator_ColorBase {
	
		private BlockColorManager blockColorManager;

		protected override void OnColorChange(Color color) {
			
			if(blockColorManager == null) {
				blockColorManager = this.GetComponent<BlockColorManager>();
			}
			
			blockColorManager.end = color;
		}
	
	}
}
