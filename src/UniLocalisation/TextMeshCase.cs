/*
 * Forces a TextMesh's text to upper or lower case. It applies this in Start and again every
 * LateUpdate, so text changed during a frame is converted before it is rendered.
 */
namespace UniLocalisation{
    using UnityEngine;

    [AddComponentMenu("UniLocalisation/TextMeshCase")]
    public class TextMeshCase : MonoBehaviour {
        public ETextCase textCase;
        private TextMesh textMesh;

        /// <summary>
        /// Any other ETextCase value leaves the text unchanged.
        /// </summary>
        public void ApplyConstraint () {
            switch(textCase)
            {
                case ETextCase.UpperCase:
                    textMesh.text = textMesh.text.ToUpper();
                    break;
                case ETextCase.LowerCase:
                    textMesh.text = textMesh.text.ToLower();
                    break;
            }
        }

        private void Awake () {
            // ApplyConstraint depends on this lookup, so calling it before Awake would hit a null
            // mesh.
            textMesh = GetComponent<TextMesh>();
        }

        private void Start () {
            ApplyConstraint();
        }

        private void LateUpdate () {
            ApplyConstraint();
        }
    }
}
