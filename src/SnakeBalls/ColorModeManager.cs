/*
 * Holds inspector settings for the "Color" game mode (ball palette, start sequence length, hit
 * delay and acceleration overrides) behind one static Instance. ExecuteInEditMode makes Awake
 * register the instance in the editor as well. ModeEnabled reports whether GameModeManager's
 * current mode string equals "Color".
 */
using UnityEngine;

using UniGameMode;

namespace SnakeBalls
{
	[AddComponentMenu("SnakeBalls/ColorModeManager")]
	[ExecuteInEditMode]
	public class ColorModeManager : MonoBehaviour
	{
		public Color[] colors;
		
	 	public int startSequenceCount = 2;
		
		public Color lastBallColor = Color.white;

		public bool overrideDelayBetweenHit = true;

		public float delayBetweenHit = 0.1f;

		public bool overrideAccelerationStepValue = true;

		public int verticalSpeedAccelerationStepValue = 5;

		private static ColorModeManager instance;

		/// <summary>
		/// Gets the instance.
		/// </summary>
		/// <value>The instance.</value>
		public static ColorModeManager Instance
		{
			get { return instance; }
		}

		public int ColorCount
		{
			get
			{
				return colors.Length;
			}
		}

		public static bool ModeEnabled
		{
			get
			{
				// Returns false rather than throwing when no GameModeManager exists, so this can
				// be asked before the game-mode singleton is set up.
				if ( GameModeManager.Instance == null ) return false;

           		return GameModeManager.Instance.GameMode == "Color";
			}
		}

		// Unity
		/// <summary>
		/// Awake this instance.
		/// </summary>
		void Awake()
		{
			 // The first copy registers itself and any later one destroys its GameObject.
			 // OnDestroy clears the reference only for the registered copy.
			 if ( instance == null ) 
			 {
				instance = this;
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
