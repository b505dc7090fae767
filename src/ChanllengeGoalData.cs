/*
 * Builds one shared list of challenge goals from hard-coded integer tables, one table per goal
 * kind, where each column of a table becomes one GoalData entry. The constructor walks the ten
 * tables in a fixed order. For each column it copies the table's rows into that entry's three-slot
 * float array and stores a localized mission string, so an entry's index in goalDataList depends
 * on the loop order and on the column counts of the tables before it. ChallengePopUp reads
 * goalDataList by challenge number, so reordering the loops or adding columns shifts every later
 * challenge.
 */
using System.Collections.Generic;

public class ChanllengeGoalData
{
	/// <summary>
	/// Kinds of challenge goal. The constructor uses a kind only through the loop that assigns it,
	/// and several loops can share one kind.
	/// </summary>
	public enum GoalType
	{
		BreakBlock,
		SnakeLength,
		Score,
		SurviveDuringXTime,
		DieQuick,
		BestScore,
		GoTheDistance,
		ScoreXInYTime,
		TravelXInYTime,
		ColorModel,
	};

	/// <summary>
	/// One challenge's goal. data has three slots, and any slot a table gives no row for stays 0f.
	/// ChallengePopUp replaces XXX, YYY and ZZZ in mission with data[0], data[1] and data[2].
	/// </summary>
	public class GoalData
	{
		public GoalType goalType;
		public float[] data;
		public string mission;
		public string missionProgression;
	}

	private static ChanllengeGoalData instance;
	/// <summary>
	/// Lazily created on first access, with no locking. The constructor runs then, so every mission
	/// string is read from ZHLocalization once at that moment and kept.
	/// </summary>
	public static ChanllengeGoalData Instance 
	{
		get 
		{
			if ( instance == null ) {instance = new ChanllengeGoalData ();}
			return instance;
		}
	}

	public List<GoalData> goalDataList = new List<GoalData> ();

	/// <summary>
	/// Ten tables, one per loop below. Rows map to data slots and columns to individual challenges,
	/// so GetLength(1) is the number of challenges a table adds.
	/// </summary>
	private int[][,] gameData = new int[10][,];
	
	// set challenge difficulty in the code here
	public ChanllengeGoalData ()
	{
		// Two rows, so these goals fill data[0] and data[1]. Column 2, for example, yields data
		// {3, 15, 0}.
		gameData [0] = new int[,]{
			{ 3 , 3 , 3 , 3 , 3 },
			{ 5 , 10 , 15 , 20 , 25 },
		};

		// One row, so only data[0] is set. These entries start at index 5 because table 0 has five
		// columns.
		gameData [1] = new int[,]{
			{ 30 , 50 , 75 , 90 , 100, 125 },
		};

		gameData [2] = new int[,]{
			{ 50 , 100 , 200 , 300 , 500, 1000 },
		};

		gameData [3] = new int[,]{
			{ 45 , 45 , 40 , 40 , 40 },
			{ 100 , 100 , 100 , 100 , 100 },
			{ 1 , 2 , 3 , 4 , 5 },
		};

		gameData [4] = new int[,]{
			{ 15 , 15 , 20 },
			{ 100 , 125 , 150},
			{ 1 , 1 , 5 },
		};

		gameData [5] = new int[,]{
			{ 20 , 20 , 20 , 20 , 20 , 20 },
			{ 160 , 165 , 170 , 175 , 180 , 185 },
			{ 5 , 5 , 5 , 5 , 5 , 5 },
		};

		gameData [6] = new int[,]{
			{ 30 , 30 , 30 , 30 },
			{ 750 , 850 , 1000 , 1250 },
			{ 2 , 3 , 4 , 5 },
		};

		gameData [7] = new int[,]{
			{ 100 , 300 , 400 , 300 , 500 },
			{ 1 , 1 , 1 , 5 , 5 },
		};
		
		gameData [8] = new int[,]{
			{ 30 , 50 , 75 , 90 , 100 },
			{ 5 , 5 , 5 , 5 , 5 },
		};

		gameData [9] = new int[,]{
			{ 15 , 20 , 30 , 30 , 30 },
			{ 90 , 135 , 225 , 250 , 300 },
			{ 1 , 2 , 3 , 4 , 5 },
		};
		
		// break block
		for ( int challengeSkin = 0; challengeSkin < gameData[0].GetLength (1); challengeSkin++ )
		{
			// The loop index is the column, and each row index picks the matching data slot.
			GoalData goalData = new GoalData ();
			goalData.goalType = GoalType.BreakBlock;
			goalData.data = new float[3];
			goalData.data[0] = gameData [0][0, challengeSkin];
			goalData.data[1] = gameData [0][1, challengeSkin];
			goalData.mission = ZHLocalization.GetString ( "Challenge_Mission_BreakBlocks" );
			goalDataList.Add (goalData);
		}
		
				// snake length
		for ( int challengeSkin = 0; challengeSkin < gameData[1].GetLength (1); challengeSkin++ )
		{
			GoalData goalData = new GoalData ();
			goalData.goalType = GoalType.SnakeLength;
			goalData.data = new float[3];
			goalData.data[0] = gameData [1][0, challengeSkin];
			goalData.mission = ZHLocalization.GetString ( "Challenge_Mission_SnakeLength" );
			goalDataList.Add (goalData);
		}
		
				// score
		for ( int challengeSkin = 0; challengeSkin < gameData[2].GetLength (1); challengeSkin++ )
		{
			GoalData goalData = new GoalData ();
			goalData.goalType = GoalType.Score;
			goalData.data = new float[3];
			goalData.data[0] = gameData [2][0, challengeSkin];
			goalData.mission = ZHLocalization.GetString ( "Challenge_Mission_Score" );
			goalDataList.Add (goalData);
		}
		
		
				// surive during x time
		for ( int challengeSkin = 0; challengeSkin < gameData[3].GetLength (1); challengeSkin++ )
		{
			GoalData goalData = new GoalData ();
			goalData.goalType = GoalType.SurviveDuringXTime;
			goalData.data = new float[3];
			goalData.data[0] = gameData [3][0, challengeSkin];
			goalData.data[1] = gameData [3][1, challengeSkin];
			goalData.data[2] = gameData [3][2, challengeSkin];
			goalData.mission = ZHLocalization.GetString ( "Challenge_Mission_SurviveDuringXTime" );
			goalDataList.Add (goalData);
		}
		
		// die quick
		for ( int challengeSkin = 0; challengeSkin < gameData[4].GetLength (1); challengeSkin++ )
		{
			GoalData goalData = new GoalData ();
			goalData.goalType = GoalType.DieQuick;
			goalData.data = new float[3];
			goalData.data[0] = gameData [4][0, challengeSkin];
			goalData.data[1] = gameData [4][1, challengeSkin];
			goalData.data[2] = gameData [4][2, challengeSkin];
			goalData.mission = ZHLocalization.GetString ( "Challenge_Mission_DieQuick" );
			goalDataList.Add (goalData);
		}

		// die quick
		for ( int challengeSkin = 0; challengeSkin < gameData[5].GetLength (1); challengeSkin++ )
		{
			// A second DieQuick table is appended after the first, with the same kind and mission
			// text. Its six entries land at indices 25 to 30.
			GoalData goalData = new GoalData ();
			goalData.goalType = GoalType.DieQuick;
			goalData.data = new float[3];
			goalData.data[0] = gameData [5][0, challengeSkin];
			goalData.data[1] = gameData [5][1, challengeSkin];
			goalData.data[2] = gameData [5][2, challengeSkin];
			goalData.mission = ZHLocalization.GetString ( "Challenge_Mission_DieQuick" );
			goalDataList.Add (goalData);
		}
		
		// Score X in Y s
		for ( int challengeSkin = 0; challengeSkin < gameData[6].GetLength (1); challengeSkin++ )
		{
			GoalData goalData = new GoalData ();
			goalData.goalType = GoalType.ScoreXInYTime;
			goalData.data = new float[3];
			goalData.data[0] = gameData [6][0, challengeSkin];
			goalData.data[1] = gameData [6][1, challengeSkin];
			goalData.data[2] = gameData [6][2, challengeSkin];
			goalData.mission = ZHLocalization.GetString ( "Challenge_Mission_ScoreXInYTime" );
			goalDataList.Add (goalData);
		}
		
		// Go the distance
		for ( int challengeSkin = 0; challengeSkin < gameData[7].GetLength (1); challengeSkin++ )
		{
			// Table 7 has two rows, so data[2] stays 0 for distance goals.
			GoalData goalData = new GoalData ();
			goalData.goalType = GoalType.GoTheDistance;
			goalData.data = new float[3];
			goalData.data[0] = gameData [7][0, challengeSkin];
			goalData.data[1] = gameData [7][1, challengeSkin];
			goalData.mission = ZHLocalization.GetString ( "Challenge_Mission_GoTheDistance" );
			goalDataList.Add (goalData);
		}
		
		// Best score
		for ( int challengeSkin = 0; challengeSkin < gameData[8].GetLength (1); challengeSkin++ )
		{
			GoalData goalData = new GoalData ();
			goalData.goalType = GoalType.BestScore;
			goalData.data = new float[3];
			goalData.data[0] = gameData [8][0, challengeSkin];
			goalData.data[1] = gameData [8][1, challengeSkin];
			goalData.mission = ZHLocalization.GetString ( "Challenge_Mission_BestScore" );			
			goalDataList.Add (goalData);
		}
		
		
		// Travel X in Y s
		for ( int challengeSkin = 0; challengeSkin < gameData[9].GetLength (1); challengeSkin++ )
		{
			// The last loop, so these five entries end the list at indices 45 to 49 (fifty entries
			// in all).
			GoalData goalData = new GoalData ();
			goalData.goalType = GoalType.TravelXInYTime;
			goalData.data = new float[3];
			goalData.data[0] = gameData [9][0, challengeSkin];
			goalData.data[1] = gameData [9][1, challengeSkin];
			goalData.data[2] = gameData [9][2, challengeSkin];
			goalData.mission = ZHLocalization.GetString ( "Challenge_Mission_TravelXInYTime" );			
			goalDataList.Add (goalData);
		}
	}
}
