using System;
using UnityEngine;

namespace UniPool
{
	/// <summary>
	/// An object made by a Pool. DestroyPoolInstance puts it back in its pool instead of
	/// destroying it.
	/// </summary>
	public class PoolInstance : MonoBehaviour
	{
		/// <summary>
		/// Raised each time the instance goes back to its pool.
		/// </summary>
		public event Action onDestroyPoolInstance;

		/// <summary>
		/// Puts the instance back in the pool that made it.
		/// </summary>
		internal Action<PoolInstance> returnToPool;

		/// <summary>
		/// True while the instance waits in its pool.
		/// </summary>
		public bool PoolInstanceIsDestroyed { get; internal set; }

		/// <summary>
		/// Deactivates the instance and returns it to its pool. Calling it again before the pool
		/// hands the instance out again does nothing.
		/// </summary>
		public void DestroyPoolInstance()
		{
			if (PoolInstanceIsDestroyed)
			{
				return;
			}
			PoolInstanceIsDestroyed = true;
			gameObject.SetActive(false);
			if (returnToPool != null)
			{
				returnToPool(this);
			}
			if (onDestroyPoolInstance != null)
			{
				onDestroyPoolInstance();
			}
			OnDestroy_Pool();
		}

		/// <summary>
		/// Called after the instance went back to its pool.
		/// </summary>
		public virtual void OnDestroy_Pool()
		{
		}
	}
}
