using UnityEngine;

namespace UniSkin
{
	/// <summary>
	/// Marks an object that stands for one selectable skin (ChallengeManager.noChallengeSelector).
	/// </summary>
	[AddComponentMenu("UniSkin/SkinSelector")]
	public class SkinSelector : MonoBehaviour
	{
	}
}
