using System;
using UnityEngine;

namespace UniButton
{
	/// <summary>
	/// Reads the first finger (or the left mouse button) every frame and drives controlledButton:
	/// down when the finger touches, up when it lifts. Positions are in screen pixels.
	/// </summary>
	[AddComponentMenu("UniButton/TouchButtonController")]
	public class TouchButtonController : MonoBehaviour
	{
		public TouchButton controlledButton;

		/// <summary>
		/// How far, in pixels, the finger must move from where it touched for a swipe.
		/// </summary>
		public float swipeMinDistance = 30f;

		/// <summary>
		/// true every frame of a swipe (the finger is beyond swipeMinDistance), false once when the
		/// finger lifts after a swipe.
		/// </summary>
		public event Action<bool> onSwipe;

		private bool swiping;

		public Vector2 StartTouchPosition { get; private set; }

		public Vector2 CurrentTouchPosition { get; private set; }

		private void Update()
		{
			bool touching = Input.touchCount > 0 || Input.GetMouseButton(0);
			if (touching)
			{
				Vector2 position = Input.touchCount > 0 ? Input.GetTouch(0).position : (Vector2)Input.mousePosition;
				if (!controlledButton.Pressed)
				{
					StartTouchPosition = position;
				}
				CurrentTouchPosition = position;
				controlledButton.SetPressed(true);

				if ((CurrentTouchPosition - StartTouchPosition).magnitude >= swipeMinDistance)
				{
					swiping = true;
					if (onSwipe != null)
					{
						onSwipe(true);
					}
				}
			}
			else if (controlledButton.Pressed)
			{
				controlledButton.SetPressed(false);
				if (swiping)
				{
					swiping = false;
					if (onSwipe != null)
					{
						onSwipe(false);
					}
				}
			}
		}
	}
}
