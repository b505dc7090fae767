namespace SnakeBalls
{
	/// <summary>
	/// How BallSnake turns the balls' images: not at all, toward the ball in front, or along the
	/// trail.
	/// </summary>
	public enum ESnakeOrientationMode
	{
		NoChange,
		LookNextBall,
		FollowTangent
	}
}
