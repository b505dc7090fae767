using UnityEngine;
using UnityEngine.UI;

namespace SnakeBalls {
	[AddComponentMenu("SnakeBalls/BallSnake_BallCounter")]
    public class BallSnake_BallCounter : MonoBehaviour {
        public BallSnake ballSnake;
        public Text valueTextComponent;
        public bool place = true;

        public int Value {
	        get { return ballSnake.BallCount; }
        }
        
#if UNITY_EDITOR
        private void Reset() {
            if (valueTextComponent == null) {
                Text text = GetComponentInChildren<Text>();

                if (text) {
                    valueTextComponent = text;
                }
            }
        }
#endif
        private void OnEnable() {
            if ( PrefData.GetUseGameTheme() == GameTheme.LightBlue ) {
                valueTextComponent.color = Color.black;
            }
            else {
                valueTextComponent.color = Color.white;
            }
        }

        private void LateUpdate() {
	        UpdateText();
        }

        private void UpdateText() {
	        if (Value <= 0) {
		        valueTextComponent.enabled = false;
	        }
	        else {
		        valueTextComponent.enabled = true;
	        }
	        
	        valueTextComponent.text = (Value - 1).ToString();

	        Ball b = ballSnake.MainBall;
	        
	        if (b == null) {
		        return;
	        }
	        
	        if (place) {
		        transform.position = b.transform.position;
	        }
        }
    }
}
