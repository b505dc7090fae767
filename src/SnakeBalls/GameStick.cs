/*
 * Turns the horizontal drag of a touch into a physical distance in centimeters. It also forwards
 * the touch button's down event through the static onDown action. Horizontal takes current x minus
 * start x in pixels, divides by screen DPI to get inches, and scales by inchToCentimeters. The
 * debug fields only mirror the last computed values.
 */
using UnityEngine;
using UniButton;

namespace SnakeBalls
{
	[AddComponentMenu("SnakeBalls/GameStick")]
	public class GameStick : MonoBehaviour
	{
		public static System.Action onDown;


		public TouchButtonController touchButtonController;

	 	public float defaultDPI = 326f;

		public float inchToCentimeters = 2.54f;

		public float debug_dpi;

		public float debug_distanceInCentimeters;

		public float debug_horizontal;

		private static GameStick instance;

		public static GameStick Instance
		{
			get { return instance; }
		}	

		public float Horizontal
		{
			get
			{
				float distanceInPixels = touchButtonController.CurrentTouchPosition.x - touchButtonController.StartTouchPosition.x;

				float dpi = Screen.dpi;
				// Unity reports a DPI of 0 when it is unknown, so defaultDPI is used instead.
				if ( dpi <= 0 ) 
				{
					dpi = defaultDPI;
				}
		        debug_dpi = dpi;
		        
				// For example, 163 pixels at 326 DPI is 0.5 inch, or 1.27 cm. A leftward drag
				// gives a negative value.
				float distanceInCentimeters = inchToCentimeters * ( distanceInPixels / dpi );
			    debug_distanceInCentimeters = distanceInCentimeters;


				float horizontal = distanceInCentimeters;
				debug_horizontal = horizontal;

				return horizontal;
			}
		}		

		// Unity
		void Awake ()
		{
			if ( instance == null ) 
			{
				instance = this;

				// Only the registered instance subscribes. OnDestroy unsubscribes after
				// null-checking the controller and button.
				touchButtonController.controlledButton.onDown += OnDown;
			}

			else 
			{
                Debug.LogWarning("A singleton can only be instantiated once!");
                Object.Destroy(gameObject);
            }
		}

		void OnDestroy () 
		{
			if ( instance == this ) 
			{
				instance = null;
			}

			if ( touchButtonController != null 
			    && touchButtonController.controlledButton != null )
			{
				touchButtonController.controlledButton.onDown -= OnDown;
			}
		}

		/// <summary>
		/// Raises the down event.
		/// </summary>
		void OnDown ()
		{
			if ( onDown != null )
			{
				onDown ();
			}
		}
	}
}
