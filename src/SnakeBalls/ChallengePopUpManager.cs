/*
 * Keeps a scene-wide reference to the challenge popup through a static Instance set in Awake. A
 * second copy logs a warning and destroys its own GameObject.
 */
using UnityEngine;

namespace SnakeBalls
{
	[AddComponentMenu("SnakeBalls/ChallengePopUpManager")]
	public class ChallengePopUpManager : MonoBehaviour 
	{

		public ChallengePopUp popUp;

		private static ChallengePopUpManager instance;

        public static ChallengePopUpManager Instance 
		{
			get { return instance; }
		}

		// Unity
        /// <summary>
        /// Awake this instance.
        /// </summary>
        void Awake()
        {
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
			// Checking identity keeps a destroyed duplicate from clearing the live instance.
			if ( instance == this ) 
			{
				instance = null;
			}
		}
	}
}
