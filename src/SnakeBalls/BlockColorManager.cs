using UnityEngine;

namespace SnakeBalls
{
	/// <summary>
	/// Colours blocks by value: begin at 0, end at valueMax and above.
	/// </summary>
	[AddComponentMenu("SnakeBalls/BlockColorManager")]
	public class BlockColorManager : MonoBehaviour
	{
		public Color begin = new Color(1f, 0.84f, 0.2f);
		public Color end = new Color(0.93f, 0.16f, 0.35f);
		public int valueMax = 50;

		private static BlockColorManager instance;

		public static BlockColorManager Instance
		{
			get { return instance; }
		}

		/// <summary>
		/// For example, with valueMax 50, value 25 gives the colour halfway between begin and end.
		/// In colour mode the value is a colour index, coloured as the balls are.
		/// </summary>
		public Color GetBlockColor(int value)
		{
			if (ColorModeManager.ModeEnabled)
			{
				return BallColorManager.Instance.GetBallColor(value);
			}
			return Color.Lerp(begin, end, (float)value / valueMax);
		}

		private void Awake()
		{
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
