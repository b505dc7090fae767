using UnityEngine;
using UnityEngine.UI;

namespace UniSkin
{
	/// <summary>
	/// A string items that can be retrieved from a SkinManager.
	/// </summary>
	[AddComponentMenu("UniSkin/SkinItem_StringBase")]
	public abstract class SkinItem_StringBase : SkinItemBase 
	{	
		/// <summary>
		/// Gets the value.
		/// </summary>
		/// <returns>The value.</returns>
		public abstract string GetString(int index = 0, int count = 1);
	}
}
