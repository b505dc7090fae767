/*
 * On Awake, records a TextMesh's starting font and character size. It then hands both the mesh and
 * that snapshot to FontLocalisation to apply the localised font.
 */
namespace UniLocalisation{
    using UnityEngine;

    [AddComponentMenu("UniLocalisation/LocalisedTextMeshFont")]
    public class LocalisedTextMeshFont : MonoBehaviour {
        private TextMesh textMesh;
        private TextMeshFontParameters initialTextMeshFontParameters = new TextMeshFontParameters();

        private void Awake (){
            this.textMesh = GetComponent<TextMesh>();
            // The snapshot is taken before UpdateFont touches the mesh, so it holds the values set
            // in the scene rather than localised ones.
            this.initialTextMeshFontParameters.CopyFrom(this.textMesh);
            UpdateFont();
        }

        private void UpdateFont () {
            FontLocalisation.ApplyFontLocalisation(this.textMesh, this.initialTextMeshFontParameters);
        }
    }

    [System.Serializable]
    public class TextMeshFontParameters{
        public Font font;
        public float characterSize;

        public void CopyFrom(TextMesh a_rTextMesh)
        {
            this.font = a_rTextMesh.font;
            this.characterSize = a_rTextMesh.characterSize;
        }
    }
}
