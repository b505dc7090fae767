/*
 * Plays a pooled particle burst, such as the one Block.Kill spawns where a block dies. Awake
 * records the renderer's sorting layer and its GameObject layer. SetAsPopUpFx switches them to the
 * PopUpFx sorting layer and the UI layer. OnDestroy_Pool restores the recorded values, so a reused
 * instance starts with its prefab settings. LateUpdate returns the instance to the pool once its
 * particle system has finished.
 */
using UnityEngine;
using GameFramework;
using UniPool;

namespace SnakeBalls
{
  [AddComponentMenu ("SnakeBalls/BlockFx"), SelectionBase]

  public class BlockFx : PoolInstance
  {
    public string skinColorName = "BlockFx";
    public ParticleSystem particleSystemComponent;

    private ParticleSystemRenderer particleSystemRenderer;
    private string sortingLayerName_save;
    private int layer_save;

    //---------------------------------------------------
    public void SetAsPopUpFx ()
    {
      particleSystemRenderer.sortingLayerName = "PopUpFx";
      particleSystemRenderer.gameObject.layer = LayerMask.NameToLayer ( "UI" );
    }

    //---------------------------------------------------
    public void InitializeColor (int blockValue)
    {
      // Reads an entry of ColorModeManager.colors only in colour mode, using the block value
      // directly as the index.
      if (ColorModeManager.ModeEnabled)
      {
        Color color = ColorModeManager.Instance.colors[blockValue];
      }
    }

    //---------------------------------------------------
    public override void OnDestroy_Pool ()
    {
      // Restores the layers saved in Awake, undoing any SetAsPopUpFx call before the instance is
      // reused.
      if(particleSystemRenderer != null)
      {
        particleSystemRenderer.sortingLayerName = sortingLayerName_save;
        particleSystemRenderer.gameObject.layer = layer_save;
      }
    }
    
    //---------------------------------------------------
    private void Awake ()
    {
      particleSystemRenderer          = GetComponent<ParticleSystemRenderer>();
      sortingLayerName_save           = particleSystemRenderer.sortingLayerName;
      layer_save                      = particleSystemRenderer.gameObject.layer;
    }
    
    //---------------------------------------------------
    private void LateUpdate ()
    {
      // IsAlive turns false once emission has ended and no particles remain, so every effect
      // releases itself without outside help.
      if (! particleSystemComponent.IsAlive ())
      {
        DestroyPoolInstance();
      }
    }

    //---------------------------------------------------
  }
}
