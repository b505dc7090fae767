using System;
using System.Collections;
using UnityEngine;

namespace GameFramework.SimpleGame
{
	/// <summary>
	/// Runs an action after a delay in game time. The hidden runner lives in the scene, so a scene
	/// load drops the actions still waiting.
	/// </summary>
	public class Timer : MonoBehaviour
	{
		private static Timer runner;

		public static void DelayToDo(Action action, float seconds)
		{
			if (runner == null)
			{
				runner = new GameObject("Timer").AddComponent<Timer>();
			}
			runner.StartCoroutine(Run(action, seconds));
		}

		private static IEnumerator Run(Action action, float seconds)
		{
			yield return new WaitForSeconds(seconds);
			action();
		}
	}
}
