/*
 * Spawned ball that shows a random number (in color mode, a random color index) and refreshes its
 * label and skin image when that number changes. Enabling it rolls a value, subscribes to
 * game-mode changes, registers with BallItemManager and picks a text color for the theme.
 * Disabling undoes the subscription and registration. Hit hands it back to the pool.
 */
using UnityEngine;
using UnityEngine.UI;
using SimpleJSON;
using UniGameMode;

namespace SnakeBalls
{
	[AddComponentMenu("SnakeBalls/BallItem")]
	[ExecuteInEditMode]
	[SelectionBase]
	public class BallItem : SpawnItem
	{
		[SerializeField]
		private int value = 0;
        public Text valueTextComponent;
        public Image BallImage;
        public Transform top;

        public int Value
        {
            get
            {
                return value;
            }
            set
            {
                // The refresh runs only on a real change, so code that must redraw regardless
                // calls OnValueChange itself.
                if (this.value != value)
                {
                    this.value = value;
                    OnValueChange();
                }
            }
        }
            
        public void Hit()
        {
            DestroyPoolInstance();
        }

        /**********************************************************************/
        /* Private
        /**********************************************************************/
        private void OnEnable()
        {
            SelectRandomValue();
			// Called explicitly because a reroll equal to the previous value skips the setter's
			// refresh.
			OnValueChange();

            GameModeManager.onGameModeChange += OnGameModeChange;

            BallItemManager.Instance.Register(this);

            if (PrefData.GetUseGameTheme() == GameTheme.LightBlue)
            {
                valueTextComponent.color = Color.black;
            }
            else
            {
                valueTextComponent.color = Color.white;
            }

        }


        private void OnDisable()
        {
            GameModeManager.onGameModeChange -= OnGameModeChange;

            // The manager instance may be null here, for example if it was destroyed before this
            // object was disabled.
            if (BallItemManager.Instance != null)
            {
                BallItemManager.Instance.Unregister(this);
            }
            
        }

        private void OnValueChange()
        {
            valueTextComponent.text = value.ToString();
            if (ColorModeManager.ModeEnabled)
            {

            }
			else
			{
                BallImage.sprite = Resources.Load <Sprite >("Skin/Sprite/" + PrefData.GetCurrentSkin() + "/head");
                BallImage.SetNativeSize();
                // SetNativeSize first resets the size to the sprite's pixel size, so the 0.015
                // scale does not compound across value changes: a 100x100 sprite always ends at
                // 1.5x1.5.
                BallImage.GetComponent<RectTransform>().sizeDelta *= 0.015f;
               
			}
		}

        private void OnGameModeChange()
        {
            SelectRandomValue();
			OnValueChange();
        }

        private void SelectRandomValue()
        {
            if (ColorModeManager.ModeEnabled)
			{
                // The integer Random.Range excludes its upper bound, so ColorCount 4 yields an
                // index from 0 to 3.
                Value = Random.Range(0, ColorModeManager.Instance.ColorCount);
			}
			else
			{
                // The +1 makes maxBallValue reachable: min 1 and max 5 give 1 to 5.
                Value = Random.Range(SpawnManager.Instance.minBallValue, SpawnManager.Instance.maxBallValue + 1);
			}
        }
    }
}
