namespace UniUtilities
{
	/// <summary>
	/// The three axes, numbered as _3DSpaceUtility's axis indices (0 to 2).
	/// </summary>
	public enum E3DSpaceAxis
	{
		X = 0,
		Y = 1,
		Z = 2
	}
}
