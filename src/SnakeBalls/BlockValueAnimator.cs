using UnityEngine;

namespace SnakeBalls {
	[AddComponentMenu("SnakeBalls/BlockValueAnimator")]
	public class BlockValueAnimator : MonoBehaviour {
		
        public Block block;
		
		public float valueIncrementSpeed = 10f;
		
		// ************************
		// MonoBehaviour
		// ************************
		
		void OnEnable () {
			// Reset on every enable, so a reused pooled block gets the start offset again on its
			// next frame.
			firstUpdate = true;
		}
		
        void Update () {
			if (firstUpdate) {
				firstUpdate = false;
				
				/// at creation, the block should be at the value it should have been at when it first appeared on the screen
				float posOnScreen = (block.BottomY - BallSnake.Instance.TopY);
				// Example: 5 units above the snake at vertical speed 2 is 2.5 s, so at speed 10
				// the value steps back 25; the cast truncates toward zero.
				float timeIdeallyOnScreen = posOnScreen/BallMovementManager.Instance.VerticalSpeed;
				OffsetValue((int) (-timeIdeallyOnScreen * valueIncrementSpeed));
			}
			
			// A hit block stops counting, but the first-frame offset above is still applied.
			if (block.HasBeenHit)
				return;
			
			timeElapsed += Time.deltaTime;
			
			float valueInterval = 1f/valueIncrementSpeed;
			if (timeElapsed >= valueInterval) {
			
				// Example: at speed 10 the interval is 0.1 s, so 0.25 s elapsed gives a step of 2
				// and carries 0.05 s.
				int increaseOffset = Mathf.FloorToInt(timeElapsed/valueInterval);
				timeElapsed -= increaseOffset * valueInterval; /// to be retained if the offset value effect is less than the frame time
				
				OffsetValue(increaseOffset);
			}
				
		} /// Update
		
		
		void OffsetValue(int offset) {
			
			int value = block.Value;
			
			/// the value itself should increase
			value += offset;
			// Keeps the value in 1..max. With max 50, a value of 0 becomes 50 and a value of 51
			// becomes 1.
			value = (int) (Mathf.Repeat(value - 1, SpawnManager.Instance.maxBlockValue) + 1); /// going back from max and min values (0 and max) so that it is never out of bounds
			
			/// we set the block value
			block.Value = (int) value;
			
		} /// OffsetValue
		
		
		// ************************
		// Data
		// ************************
		float timeElapsed = 0f;
		
		bool firstUpdate;
		
	} /// BlockValueAnimator
	
} /// namespace SnakeBalls
