using UnityEngine;
using System.Collections.Generic;

namespace UniSkin
{
	/// <summary>
	/// A list of skins.
	/// </summary>
	[AddComponentMenu("UniSkin/SkinList")]
	[ExecuteInEditMode]
	public class SkinList : MonoBehaviour 
	{
		/// <summary>
		/// Skins.
		/// </summary>
		public List<Skin> skins = new List<Skin>();

		/// <summary>
		/// Skins candidates for spawn.
		/// </summary>
		public List<Skin> skinSeeds = new List<Skin>();
	}
}
