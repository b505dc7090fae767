/*
 * Holds a scene-wide list of BallItem objects, filled by Register and emptied by Unregister,
 * behind a first-wins singleton.
 */
using UnityEngine;
using System.Collections.Generic;

namespace SnakeBalls
{
	[AddComponentMenu("SnakeBalls/BallItemManager")]
	public class BallItemManager : MonoBehaviour 
	{
		private List<BallItem> ballItems = new List<BallItem>();

		private static BallItemManager instance;

		public static BallItemManager Instance { get { return instance; } }

		public List<BallItem> BallItems { get { return ballItems; } }

		public void Register(BallItem ballItem)
		{
			// No duplicate check is made, so registering twice adds two entries.
			ballItems.Add (ballItem);
		}

		public void Unregister(BallItem ballItem)
		{
			// Removes only the first match and does nothing for an unregistered item.
			ballItems.Remove (ballItem);
		}

		void Awake()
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

		void OnDestroy()
		{
			if (instance == this)
			{
				instance = null;
			}        
		}
	}
}
