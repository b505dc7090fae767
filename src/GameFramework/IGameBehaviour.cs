namespace GameFramework
{
	/// <summary>
	/// An object that is not a GameBehaviour but still follows the game's cycle. It registers
	/// itself with Game.Register and is told of each step after the GameBehaviours.
	/// </summary>
	public interface IGameBehaviour
	{
		void NotifyLoadGame();
		void NotifyLoadGameEnd();
		void NotifyGameStart();
		void NotifyGameOver();
	}
}
