using UnityEngine;

namespace UniUtilities
{
	/// <summary>
	/// Angles of directions in the x/y plane, in degrees counter-clockwise from +x.
	/// </summary>
	public static class Angle2DUtility
	{
		/// <summary>
		/// The angle of the vector's x/y part; z is ignored. For example, up gives 90.
		/// </summary>
		public static float Angle(Vector3 vector)
		{
			return Mathf.Atan2(vector.y, vector.x) * Mathf.Rad2Deg;
		}

		/// <summary>
		/// The unit vector at that angle, with z 0.
		/// </summary>
		public static Vector3 VectorFromAngle(float angle)
		{
			float radians = angle * Mathf.Deg2Rad;
			return new Vector3(Mathf.Cos(radians), Mathf.Sin(radians), 0f);
		}
	}
}
