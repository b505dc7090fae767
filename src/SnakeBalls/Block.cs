/*
 * Models a numbered block that balls wear down, with its displayed number and colour kept in sync
 * with its value. A ball contact calls Hit, which either lowers the value or, in colour mode,
 * checks the ball's value against the block's. Hit then either calls Kill or reports the surviving
 * block to BlockManager. Kill spawns a pooled effect, raises onBlockKilled, returns the block to
 * its pool and may start fury. OnEnable resets per-use state, registers with BlockManager and
 * applies the current theme, and OnDisable unregisters it.
 */
using DG.Tweening;
using System;
using GameFramework;
using GameFramework.SimpleGame;
using UnityEngine;
using UnityEngine.UI;
using UniPool;

namespace SnakeBalls
{
  [AddComponentMenu ("SnakeBalls/Block"), ExecuteInEditMode, SelectionBase]
  public class Block : SpawnItem
  {
    /// <summary>
    /// Raised by Kill only when selfKill is false, so blocks removed by the game itself do not
    /// count as kills.
    /// </summary>
    public static Action <Block> onBlockKilled;

    [SerializeField]
    private int value;

    public Text     valueTextComponent;
    public Image    colorImage;
    public Image    snowBorder;
    public BoxCollider boxCollider;
    public bool furyBlock;

    /// <summary>
    /// Set through StartValue, which also assigns the current value in one step.
    /// </summary>
    private int startValue;
    private bool hasBeenHit;

    //---------------------------------------------------
    public int StartValue
    {
      get { return startValue; }
      set { startValue = value; _Value = value; }
    }

    public int Value
    {
      get { return _Value; }
      set { _Value = value; }
    }

    /// <summary>
    /// Writes go through here so OnValueChange runs only on a real change; setting 5 on a block
    /// already at 5 leaves the text and colour untouched.
    /// </summary>
    private int _Value
    {
      get { return value; }
      set
      {
        if (this.value != value)
        {
          this.value = value;
          OnValueChange();
        }
      }
    }

    public bool HasBeenHit { get { return hasBeenHit; } }

    /// <summary>
    /// Example: a block at y = 3 whose collider is 2 high has Extent 1, so BottomY is 2.
    /// </summary>
    public float BottomY { get { return transform.position.y - Extent; }  }

    //---------------------------------------------------
    protected override float Extent
    {
        get
        {
          return boxCollider.size.y * 0.5f;
        }
    }

    //---------------------------------------------------
    public void Kill(bool selfKill = false)
    {
      // The effect is placed and coloured before the block returns to the pool, using the value
      // the block died with.
      BlockFx blockFx = BlockFxFactory.Instance.CreateBlockFx();
      blockFx.transform.position = transform.position;
      blockFx.InitializeColor (_Value);

      if (onBlockKilled != null && !selfKill)
        onBlockKilled(this);

      DestroyPoolInstance();

      // Fury is started only for a fury block killed by play, after the block has already been
      // sent back to its pool.
      if(furyBlock && !selfKill)
      {
        FuryManager.Instance.StartFury();
      }
    }

    //---------------------------------------------------
    public void Hit(Ball ball)
    {
      hasBeenHit = true;

      bool mustKill = false;
      // In colour mode the value is never lowered; the block dies only when the ball's value
      // equals the block's.
      if (ColorModeManager.ModeEnabled)
      {
        mustKill = (ball.Value == _Value);
      }
      else
      {
        if(BallMovementManager.Instance.Invincible)
        {
          // While invincible, the whole remaining value is scored at the ball's position and the
          // value is zeroed, so this single hit kills the block.
          ScoreManager.Instance.AddScoreT(value, ball.transform);
          value = 0;
        }
        else
          --value;
        
        // Example: a value of 1 drops to 0 and the block is killed; a value of 3 drops to 2 and
        // the block survives.
        if (value <= 0)
          mustKill = true; 
      }

      if (mustKill)
      {
        Kill();
        return;
      }

      // The decrement above writes the field directly and bypasses the _Value setter, so the
      // display is refreshed explicitly here.
      BlockManager.Instance.NotifyBlockHit(this);

      OnValueChange();
    }

    //---------------------------------------------------
    private void OnEnable()
    {
      // Pooled blocks are reused, so the hit flag is cleared on every enable.
      hasBeenHit = false;

      OnValueChange();

      BlockManager.Instance.Register(this);
      
      // Counteracts the screen scale; a ScreenScale of 2 gives a local scale of 0.5.
      var scale = 1f / UISceneManager.ScreenScale;
      transform.localScale = Vector3.one * scale;
      
      bool enableSnowBorder = PrefData.GetUseGameTheme () == GameTheme.Christmas;
      snowBorder.gameObject.SetActive ( PrefData.GetUseGameTheme () == GameTheme.Christmas );
      if(PrefData.GetUseGameTheme () == GameTheme.Christmas)
      {
        // The integer Random.Range excludes its upper bound, so one of border sprites 0 to 3 is
        // loaded.
        snowBorder.sprite = Resources.Load<Sprite>("GameSprite/" + GameTheme.Christmas.ToString() + "/BlockBorder_" + UnityEngine.Random.Range (0, 4));
      }else if(PrefData.GetUseGameTheme () == GameTheme.LightBlue)
      {
        valueTextComponent.color = Color.white;
      }
      if(furyBlock)
      {
        if(PrefData.GetUseGameTheme () == GameTheme.LightBlue)
        {
          // The star is tinted white on the LightBlue theme and black on all other themes.
          transform.Find("StarImage").GetComponent<Image>().color = Color.white;
        }else
        {
          transform.Find("StarImage").GetComponent<Image>().color = Color.black;
        }
      }
    }
    
    //---------------------------------------------------
    private void OnDisable()
    {
      // Unregistration happens only while a BlockManager instance exists.
      if (BlockManager.Instance != null)
        BlockManager.Instance.Unregister(this);
    }

    //---------------------------------------------------
    private void OnValueChange()
    {
      // Equal values always produce the same colour, because the colour comes from
      // BlockColorManager keyed by the value.
      valueTextComponent.text = value.ToString();
      
      Color color = BlockColorManager.Instance.GetBlockColor(value);
      colorImage.color = color;
    }

    //---------------------------------------------------
  }
}
