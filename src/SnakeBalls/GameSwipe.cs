/*
 * Keeps the last swipe direction as a unit vector along one axis, starting at up. On each swipe
 * report with swiping true, the larger of the drag's horizontal and vertical extent picks the axis
 * and its sign picks the direction. Reports with swiping false leave the direction unchanged.
 */
using UnityEngine;
using UnityEngine.Assertions;

namespace SnakeBalls
{
	[AddComponentMenu("SnakeBalls/GameSwipe")]
	public class GameSwipe : MonoBehaviour
	{
		public UniButton.TouchButtonController touchButtonController;
		
		private static GameSwipe instance;
		
		private Vector3 direction = Vector3.zero;
		
		public static GameSwipe Instance
		{
			get { return instance; }
		}

		public Vector3 CurrentDirection
		{
			get { return direction; }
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

				// build direction
				touchButtonController.onSwipe += OnSwipe;

				direction = Vector3.up; // default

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
			
			// The guard lets teardown proceed when the controller reference is already gone.
			if ( touchButtonController != null )
			{
				touchButtonController.onSwipe -= OnSwipe;
			}		
		}

		/// <summary>
		/// Raises the swipe event.
		/// </summary>
		/// <param name="swiping">If set to <c>true</c> swiping.</param>
		void OnSwipe ( bool swiping )
		{
			if ( swiping == false )
			{
				return;	
			}

			Vector2 vec = touchButtonController.CurrentTouchPosition - touchButtonController.StartTouchPosition;

			// Ties go to the vertical axis. For example, a drag of (30, -50) gives down, (0, -1,
			// 0).
			if ( Mathf.Abs ( vec.x ) > Mathf.Abs ( vec.y ) )
			{
				// Mathf.Sign returns 1 for zero, so a zero component counts as positive.
				direction = Vector3.right * Mathf.Sign ( vec.x );
			}
			
			else
			{
				direction = Vector3.up * Mathf.Sign ( vec.y );
			}
		}
	}
}
