/*
 * ScriptableObject that pairs a referenced Unity object with an owner. When the ownership flag is
 * set, it destroys the referenced object along with itself.
 */
namespace UniEditor{
    using UnityEngine;
    
    public class Reference_OneOwner_Object : ScriptableObject{
        [HideInInspector, SerializeField]
        private bool ownResource;

        [HideInInspector, SerializeField]
        private Object reference;
        public Object Reference { get { return this.reference; } set { this.reference = value; } }

        /// <summary>
        /// Unlike the reference and the ownership flag, this field is not serialized, so it is not
        /// kept across serialization.
        /// </summary>
        private Object owner;
        public Object Owner { get { return this.owner; } }

        public void Create(Object a_rReference, Object a_rOwner, bool a_bOwnResource)
        {
            this.reference = a_rReference;
            this.owner = a_rOwner;
            this.ownResource = a_bOwnResource;
        }

        private void OnDestroy () {
            // Unity's overloaded null check also skips a reference that has already been
            // destroyed.
            if(ownResource && reference != null){
                Object.DestroyImmediate(reference);
            }
        }
    }
}
