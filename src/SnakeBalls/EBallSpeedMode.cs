namespace SnakeBalls
{
	/// <summary>
	/// What raises the snake's vertical speed from verticalSpeed toward verticalSpeedMax
	/// (BallMovementManager).
	/// </summary>
	public enum EBallSpeedMode
	{
		ByScore,
		ByDistance,
		ByBallCount
	}
}
