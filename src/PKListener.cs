/// <summary>
/// Which screen the player is on. OnStore is the shop opened from the start screen,
/// OnStoreSecond the shop opened from the end screen.
/// </summary>
public enum GameState
{
    OnStart,
    Playing,
    OnEnd,
    OnStore,
    OnStoreSecond,
}

/// <summary>
/// Holds the current GameState for the whole process.
/// </summary>
public static class PKListener
{
    public static GameState State { get; set; }
}
