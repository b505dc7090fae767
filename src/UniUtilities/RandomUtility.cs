using UnityEngine;
using System.Collections.Generic;
using System.Collections;

namespace UniUtilities
{
	/// <summary>
	/// Random utility.
	/// </summary>
	public static class RandomUtility
	{
		static System.Random rng = new System.Random ();
		
		/// <summary>
		/// Initializes the a list that is to be produced by shuffling.
		/// </summary>
		/// <param name="list">List.</param>
		/// <param name="index">Index.</param>
		public static T NextShuffled<T>(this IList<T> list, ref int index)
		{
			// An index outside the list triggers a fresh shuffle and restarts at 0.
			ShuffleAndRepeatIfIndexOutOfRange (list, ref index);
			
			T returnValue = default(T);
			
			// For an empty list nothing is read and default(T) is returned.
			if (index >= 0 && index < list.Count)
			{
				returnValue = list[index];
			}
			
			++index;
			
			// Reshuffles as soon as the end is reached. With 3 items, index 2 returns the last
			// item and then resets index to 0.
			ShuffleAndRepeatIfIndexOutOfRange (list, ref index);
			
			return returnValue;
		}

		/// <summary>
		/// Shuffle the specified list.
		/// </summary>
		/// <param name="list">List.</param>
		/// <typeparam name="T">The 1st type parameter.</typeparam>
		public static void Shuffle<T>(this IList<T> list)
		{  
			int n = list.Count;
			while (n > 1)
			{  
				n--;
				// k is drawn from 0..n inclusive, so an element may stay in place.
				int k = rng.Next(n + 1);  
				T value = list[k];  
				list[k] = list[n];  
				list[n] = value;  
			}  
		}  
		
		private static void ShuffleAndRepeatIfIndexOutOfRange<T>(IList<T> list, ref int index)
		{
			if ((index < 0) || (index >= list.Count))
			{
				Shuffle<T>(list);
				
				index = 0;
			}
		}
	}
}
