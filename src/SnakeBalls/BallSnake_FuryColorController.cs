/*
 * Tints the assigned snake's balls with the fury color while fury runs. Handlers stay subscribed
 * to the fury events from Awake until OnDestroy; fury start enables the component so Update
 * repaints each frame, and fury stop restores the colors and disables it.
 */
using UnityEngine;

namespace SnakeBalls {
	[AddComponentMenu("SnakeBalls/BallSnake_FuryColorController")]
    public class BallSnake_FuryColorController : MonoBehaviour {
        public BallSnake snake;

		private bool Activate {
			set { enabled = value; }
		}

		#region MonoBehaviour Messages
		private void Awake() {
			FuryManager.onFuryStart += OnFuryStart;
			FuryManager.onFuryStop  += OnFuryStop;
			// Starts disabled so Update does nothing before fury begins; the event handlers still
			// fire while disabled.
			Activate = false;
		}

		private void OnDestroy() {
			FuryManager.onFuryStart -= OnFuryStart;
			FuryManager.onFuryStop  -= OnFuryStop;
		}

		private void Update() {
			UpdateColor();
		}
		#endregion

		#region Event Handlers
		private void OnFuryStart() {
			Activate = true;
			UpdateColor();
		}
		
		private void OnFuryStop() {
			ResetColor();
			Activate = false;
		}
		#endregion

		#region Color Update
		private void UpdateColor() {
			Color color = FuryManager.Instance.furyColor;
					
			for (int i = 0; i < snake.BallCount; i++) {
				Ball ball = snake.Balls[i];
				ball.OverrideColor(color);
			}
		}

		private void ResetColor() {
			foreach (Ball ball in snake.Balls) {
				ball.ResetColor();
			}
		}
		#endregion
    }
}
