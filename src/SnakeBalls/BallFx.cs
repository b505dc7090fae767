/*
 * Plays a pooled particle effect and returns itself to the pool once its particle system is no
 * longer alive. Awake records the renderer's sorting layer and object layer. SetAsPopUpFx moves it
 * to the pop-up sorting layer and the UI layer, and OnDestroy_Pool restores the recorded values so
 * a reused effect renders as before.
 */
using UnityEngine;
using UnityEngine.UI;
using UniGameMode;

namespace SnakeBalls
{
    [AddComponentMenu("SnakeBalls/BallFx")]
    [SelectionBase]
    public class BallFx : UniPool.PoolInstance {

        public string skinColorName = "BallFx";
        public ParticleSystem particleSystemComponent;

        private ParticleSystemRenderer particleSystemRenderer;

        private string sortingLayerName_save;
        private int layer_save;

        public void SetAsPopUpFx()
        {
            particleSystemRenderer.sortingLayerName = "PopUpFx";
            particleSystemRenderer.gameObject.layer = LayerMask.NameToLayer("UI");
        }

        /// <summary>
        /// With color mode enabled, -1 selects the last ball color; any other value indexes the
        /// colors array, so it must be within its range.
        /// </summary>
        public void InitializeColor(int ballValue)
        {
            if(ColorModeManager.ModeEnabled)
            {
                Color color;
                if (ballValue == -1)
                {
                    color = ColorModeManager.Instance.lastBallColor;
                }
                else
                {
                    color = ColorModeManager.Instance.colors[ballValue];
                }
            }
        }

        public override void OnDestroy_Pool()
        {
            // Restores the settings saved in Awake, undoing any SetAsPopUpFx before reuse.
            if (particleSystemRenderer != null)
            {
                particleSystemRenderer.sortingLayerName = sortingLayerName_save;
                particleSystemRenderer.gameObject.layer = layer_save;
            }
        }

        private void Awake()
        {
            particleSystemRenderer = GetComponent<ParticleSystemRenderer>();
            // Saved once in Awake, so these hold the prefab's settings, not any later change.
            sortingLayerName_save = particleSystemRenderer.sortingLayerName;
            layer_save = particleSystemRenderer.gameObject.layer;
        } 

        private void LateUpdate()
        {
            // Checked in LateUpdate, so the effect returns to the pool on the first frame its
            // particles have all finished.
            if (!particleSystemComponent.IsAlive())
            {
                DestroyPoolInstance();
            }
        }
    }
}
