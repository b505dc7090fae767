using UnityEngine;

/// <summary>
/// Rate follow-up. The end screen calls WaitRateStart after sending the player to the store page,
/// only while PlayerPrefs "RateState" is 0; this records that the rate visit has started
/// (RateState 1), so it is done once.
/// </summary>
public class GameAddSet
{
    public static readonly GameAddSet instance = new GameAddSet();

    public void WaitRateStart()
    {
        PlayerPrefs.SetInt("RateState", 1);
    }
}
