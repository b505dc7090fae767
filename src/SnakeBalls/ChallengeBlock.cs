/*
 * Shows a challenge number and its colour on a UI tile whose value is its position among its
 * siblings. The Value setter refreshes the text and colour only on a real change. OnEnable
 * refreshes them unconditionally, so the tile is drawn even when Start leaves the value unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SnakeBalls
{
    [AddComponentMenu("SnakeBalls/ChallengeBlock")]
    [ExecuteInEditMode]
	[SelectionBase]
    public class ChallengeBlock : MonoBehaviour
    {
        [SerializeField]
        int value;
		
		public int Value {
            get { return value; } 
            set {
                if (this.value != value) {
                    this.value = value;
                    OnValueChange();
                }
            }
        }
		
        public Text valueTextComponent;
		
		public Image colorImage;
		
		// ***************************
		// C# Events
		// ***************************
		
		void OnEnable () {
            OnValueChange();
		}
		
		void Start() {
			/// value is equal to the child sibling index
			Value = transform.GetSiblingIndex();
		}
		
		// ****************************
		// Value Change
		// ****************************
		
		void OnValueChange() {
			// The stored value is zero-based and shown one higher, so the first sibling displays
			// 1.
			valueTextComponent.text = (value+1).ToString();
			
			Color color = BlockColorManager.Instance.GetBlockColor(value);
			colorImage.color = color;
		}
        
    } /// ChallengeBlock
    
} /// namespace SnakeBalls
