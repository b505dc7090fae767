using System;
using UnityEngine;

namespace UniButton
{
	/// <summary>
	/// A screen button held by a finger. A TouchButtonController presses and releases it.
	/// </summary>
	[AddComponentMenu("UniButton/TouchButton")]
	public class TouchButton : MonoBehaviour
	{
		/// <summary>
		/// Raised when the button goes down.
		/// </summary>
		public event Action onDown;

		public bool Pressed { get; private set; }

		internal void SetPressed(bool pressed)
		{
			if (pressed == Pressed)
			{
				return;
			}
			Pressed = pressed;
			if (pressed && onDown != null)
			{
				onDown();
			}
		}
	}
}
