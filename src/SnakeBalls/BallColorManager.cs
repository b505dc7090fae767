using UnityEngine;
using UniSkin;

namespace SnakeBalls
{
	/// <summary>
	/// Ball color manager.
	/// </summary>
	[AddComponentMenu("SnakeBalls/BallColorManager")]
	[ExecuteInEditMode]
	public class BallColorManager : MonoBehaviour
	{
		/// <summary>
		/// Cleared in OnDestroy only by the instance that set it.
		/// </summary>
		private static BallColorManager instance;

		/// <summary>
		/// The instance.
		/// </summary>
		public static BallColorManager Instance
		{
			get
			{
				return instance;
			}
		}

		private string ballColorName = "Ball";
		private string ballScaleName = "BallScale";

		/// <summary>
		/// Gets the color of the ball.
		/// </summary>
		/// <returns>The ball color.</returns>
		/// <param name="ballValue">Ball value.</param>
		/// <param name="ballCount">Ball count.</param>
		public Color GetBallColor(int ballValue, int ballCount = 1)
		{
			// With colour mode off, every ball is white.
			if (!ColorModeManager.ModeEnabled)
				return Color.white;
			else
			{
				// last color
				if (ballValue == -1)
					return ColorModeManager.Instance.lastBallColor;
				else
				{
					// Values past the table reuse its ends. With 5 colours, value 7 maps to index
					// 4 and value -3 maps to index 0.
					ballValue = Mathf.Clamp (ballValue, 0, ColorModeManager.Instance.colors.Length - 1);
					
					return ColorModeManager.Instance.colors [ballValue];
				}
			}
		}

		/// <summary>
		/// Gets the ball sprite.
		/// </summary>
		/// <returns>The ball sprite.</returns>
		/// <param name="ballValue">Ball value.</param>
		/// <param name="ballCount">Ball count.</param>
		public Sprite GetBallSprite(int ballValue, int ballCount = 1)
		{
			// The skin item is looked up on each call, so the result follows the current skin.
			return SkinManager.Instance.GetSkinItem<SkinItem_SpriteBase>(ballColorName).GetSprite(ballValue, ballCount);
		}

		/// <summary>
		/// Gets the ball scale.
		/// </summary>
		/// <returns>The ball scale.</returns>
		/// <param name="ballValue">Ball value.</param>
		/// <param name="ballCount">Ball count.</param>
		public float GetBallScale(int ballValue, int ballCount = 1)
		{
            return SkinManager.Instance.GetSkinItem<SkinItem_FloatBase>(ballScaleName).GetFloat(ballValue, ballCount);
		}

		private void Awake ()
		{
			// The first instance wins. Later copies destroy their whole GameObject.
			if (instance == null)
			{
				instance = this;
			}
			else
			{
				Debug.LogWarning("A singleton can only be instantiated once!");
				Destroy(gameObject);
			}
		}
		
		private void OnDestroy()
		{
			if (instance == this)
			{
				instance = null;
			}
		}
	}
}
