using UnityEngine;

namespace SnakeBalls
{
	/// <summary>
	/// The level settings that the Spawner follows and that challenges and skins change.
	/// </summary>
	[AddComponentMenu("SnakeBalls/SpawnManager")]
	public class SpawnManager : MonoBehaviour
	{
		/// <summary>
		/// No ball items are spawned.
		/// </summary>
		public bool disableBallItem;

		/// <summary>
		/// Barrages fill every column, with no gap.
		/// </summary>
		public bool forbidBarrageHole;

		/// <summary>
		/// The first lines are easier: low values and no barrage.
		/// </summary>
		public bool useWarmupPhases = true;

		/// <summary>
		/// Ball item values, both inclusive.
		/// </summary>
		public int minBallValue = 1;
		public int maxBallValue = 5;

		/// <summary>
		/// Block values stay in 1..maxBlockValue.
		/// </summary>
		public int maxBlockValue = 50;

		private static SpawnManager instance;

		public static SpawnManager Instance
		{
			get { return instance; }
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
