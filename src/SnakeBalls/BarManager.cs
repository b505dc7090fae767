/*
 * Singleton registry of live Bar objects: Register appends and Unregister removes the first
 * matching entry, so a bar registered twice stays listed once after one Unregister. Bars returns
 * the list itself, not a copy.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SnakeBalls {
	[AddComponentMenu("SnakeBalls/BarManager")]
	public class BarManager : MonoBehaviour {
		private static BarManager instance;

		private List<Bar> bars = new List<Bar>();

		public static BarManager Instance {
			get { return instance; }
		}

		public List<Bar> Bars {
			get { return bars; }

		}
		

		public void Register(Bar bar) {
			bars.Add(bar);
		}

		public void Unregister(Bar bar) {
			bars.Remove(bar);
		}

		private void Awake() {
			if (instance == null) {
				instance = this;
			}
			else {
				Debug.LogWarning("A singleton can only be instantiated once!");
				Destroy(gameObject);
			}
		}

		private void OnDestroy() {
			if (instance == this) {
				instance = null;	
			}
		}
	}
}
