using UnityEngine;

namespace SnakeBalls
{
	/// <summary>
	/// The level generator: while enabled and once the round has started, it fills the field ahead of the snake's head with lines
	/// made through the factories, following SpawnManager's settings. The field is columnCount
	/// columns across fieldWidth, scaled like the blocks and the snake's horizontal limit; lines are
	/// lineSpacing apart. Every barrageEvery-th line is a barrage: a block in every column (but one
	/// gap unless forbidBarrageHole), one of them weaker than the snake, and sometimes a bar above
	/// it between two columns. The other lines hold one or two blocks and maybe a ball item; when
	/// the fury option is ready one of those blocks is a fury block. In colour mode every block
	/// gets a random colour instead. All choices come from UnityEngine.Random.
	/// </summary>
	[AddComponentMenu("SnakeBalls/Spawner")]
	public class Spawner : MonoBehaviour
	{
		public int columnCount = 5;
		public float fieldWidth = 10.8f;
		public float lineSpacing = 4.5f;

		/// <summary>
		/// The first line is this far above the head.
		/// </summary>
		public float firstLineDistance = 8f;

		/// <summary>
		/// Lines are made up to this far above the head (just above the camera's view).
		/// </summary>
		public float spawnDistance = 16f;

		/// <summary>
		/// How far below the camera's view items recycle themselves.
		/// </summary>
		public float bottomMargin = 2f;

		public int barrageEvery = 3;
		public float barChance = 0.5f;
		public float ballItemChance = 0.5f;

		/// <summary>
		/// With useWarmupPhases, this many first lines have values up to warmupMaxValue and no
		/// barrage.
		/// </summary>
		public int warmupLineCount = 6;
		public int warmupMaxValue = 3;

		private static Spawner instance;

		private Camera viewCamera;
		private bool started;
		private float nextLineY;
		private int lineCount;

		public static Spawner Instance
		{
			get { return instance; }
		}

		/// <summary>
		/// The world y below which spawn items go back to their pools.
		/// </summary>
		public float Bottom
		{
			get
			{
				if (viewCamera == null)
				{
					viewCamera = Camera.main;
				}
				return viewCamera.transform.position.y - viewCamera.orthographicSize - bottomMargin;
			}
		}

		private float ColumnWidth
		{
			get { return fieldWidth / columnCount / UISceneManager.ScreenScale; }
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

		private void Update()
		{
			Ball head = BallManager.Instance.MainBall;
			// Lines are made once the round has started, so that block values tick from then on.
			if (head == null || !GameFramework.Game.Instance.IsGameStarted)
			{
				return;
			}
			float headY = head.transform.position.y;
			if (!started)
			{
				started = true;
				nextLineY = headY + firstLineDistance;
			}
			while (nextLineY < headY + spawnDistance)
			{
				SpawnLine(nextLineY);
				nextLineY += lineSpacing;
			}
		}

		private void SpawnLine(float y)
		{
			lineCount++;
			bool warmup = SpawnManager.Instance.useWarmupPhases && lineCount <= warmupLineCount;
			if (!warmup && lineCount % barrageEvery == 0)
			{
				SpawnBarrage(y);
			}
			else
			{
				SpawnScattered(y, warmup);
			}
		}

		private void SpawnBarrage(float y)
		{
			int hole = SpawnManager.Instance.forbidBarrageHole ? -1 : Random.Range(0, columnCount);
			int passable = Random.Range(0, columnCount);
			int snakeLength = BallSnake.Instance.BallCount;
			for (int column = 0; column < columnCount; column++)
			{
				if (column == hole)
				{
					continue;
				}
				// The passable block leaves at least one ball when the snake breaks it.
				int value = column == passable ? Random.Range(1, Mathf.Max(2, snakeLength)) : RandomValue(snakeLength);
				CreateBlock(BlockFactory.Instance.CreateBlock(), column, y, value);
			}

			if (Random.value < barChance)
			{
				// A wall between two columns, from the top of the barrage up to the next line.
				float blockHeight = ColumnWidth;
				Bar bar = BarFactory.Instance.CreateBar();
				bar.Height = lineSpacing - blockHeight;
				bar.transform.position = new Vector3(ColumnX(Random.Range(1, columnCount)) - ColumnWidth * 0.5f, y + blockHeight * 0.5f + bar.Height * 0.5f, 0f);
			}
		}

		private void SpawnScattered(float y, bool warmup)
		{
			int snakeLength = BallSnake.Instance.BallCount;
			int blockCount = warmup ? 1 : Random.Range(1, 3);
			bool[] used = new bool[columnCount];
			for (int i = 0; i < blockCount; i++)
			{
				int column = FreeColumn(used);
				int value = warmup ? Random.Range(1, Mathf.Min(warmupMaxValue, SpawnManager.Instance.maxBlockValue) + 1) : RandomValue(snakeLength);
				Block block;
				if (i == 0 && !warmup && FuryOptionReady())
				{
					block = FuryBlockFactory.Instance.CreateBlock();
					value = Wrap((int)FuryManager.Instance.StartFuryValue);
					FuryManager.Instance.furyOptionController.ResetTimer();
				}
				else
				{
					block = BlockFactory.Instance.CreateBlock();
				}
				CreateBlock(block, column, y, value);
			}

			if (!SpawnManager.Instance.disableBallItem && Random.value < ballItemChance)
			{
				// The item picks its own value in minBallValue..maxBallValue.
				BallItem ballItem = BallItemFactory.Instance.CreateBallItem();
				ballItem.transform.position = new Vector3(ColumnX(FreeColumn(used)), y, 0f);
			}
		}

		private bool FuryOptionReady()
		{
			return FuryManager.FuryAvailable && FuryManager.Instance.furyOptionController.OptionReady;
		}

		/// <summary>
		/// A value up to twice the snake's length, within 1..maxBlockValue.
		/// </summary>
		private int RandomValue(int snakeLength)
		{
			int hardest = Mathf.Clamp(snakeLength * 2, 1, SpawnManager.Instance.maxBlockValue);
			return Random.Range(1, hardest + 1);
		}

		/// <summary>
		/// Wraps a value into 1..maxBlockValue, as BlockValueAnimator does.
		/// </summary>
		private int Wrap(int value)
		{
			return (int)(Mathf.Repeat(value - 1, SpawnManager.Instance.maxBlockValue) + 1);
		}

		/// <summary>
		/// A random column not used yet on this line, now marked used.
		/// </summary>
		private int FreeColumn(bool[] used)
		{
			int column = Random.Range(0, columnCount);
			while (used[column])
			{
				column = (column + 1) % columnCount;
			}
			used[column] = true;
			return column;
		}

		private float ColumnX(int column)
		{
			return (column + 0.5f - columnCount * 0.5f) * ColumnWidth;
		}

		private void CreateBlock(Block block, int column, float y, int value)
		{
			// In colour mode a block's value is a colour index that holds until the block breaks.
			bool colorMode = ColorModeManager.ModeEnabled;
			if (colorMode)
			{
				value = Random.Range(0, ColorModeManager.Instance.ColorCount);
			}
			block.GetComponent<BlockValueAnimator>().enabled = !colorMode;
			block.StartValue = value;
			block.transform.position = new Vector3(ColumnX(column), y, 0f);
		}
	}
}
