using System.Collections.Generic;
using UnityEngine;

namespace UniPool
{
	/// <summary>
	/// Makes instances of model and takes them back: a returned instance is handed out again
	/// before a new one is instantiated.
	/// </summary>
	public class Pool<T> : MonoBehaviour where T : PoolInstance
	{
		/// <summary>
		/// The prefab each new instance is cloned from.
		/// </summary>
		public T model;

		private Stack<T> returnedInstances;

		protected virtual void Awake()
		{
			returnedInstances = new Stack<T>();
		}

		/// <summary>
		/// Returns an active instance, reused or new.
		/// </summary>
		protected T CreatePoolInstance()
		{
			T instance;
			if (returnedInstances.Count > 0)
			{
				instance = returnedInstances.Pop();
				instance.PoolInstanceIsDestroyed = false;
				instance.gameObject.SetActive(true);
			}
			else
			{
				instance = Instantiate(model);
				instance.returnToPool = Return;
				instance.gameObject.SetActive(true);
			}
			return instance;
		}

		private void Return(PoolInstance instance)
		{
			returnedInstances.Push((T)instance);
		}
	}
}
