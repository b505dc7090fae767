using UnityEngine;

namespace UniUtilities
{
    /// <summary>
    /// Useful functions to manipulate 3D space axis.
    /// </summary>
    public static class _3DSpaceUtility
    {
        /// <summary>
        /// The axis count.
        /// </summary>
        public const int mc_i3DSpaceAxisCount = 3;

        /// <summary>
        /// Gets the axis value.
        /// </summary>
        /// <returns>The axis value.</returns>
        /// <param name="a_f3Vector">A f3 vector.</param>
        /// <param name="a_iAxisIndex">A i axis index.</param>
        public static float GetAxisValue(Vector3 a_f3Vector, int a_iAxisIndex)
        {
            // The int is cast straight to E3DSpaceAxis, so what an index means follows that enum's
            // values.
            return GetAxisValue(a_f3Vector, (E3DSpaceAxis)a_iAxisIndex);
        }
        
        /// <summary>
        /// Gets the axis value.
        /// </summary>
        /// <returns>The axis value.</returns>
        /// <param name="a_f3Vector">A f3 vector.</param>
        /// <param name="a_iAxis">A i axis.</param>
        public static float GetAxisValue(Vector3 a_f3Vector, E3DSpaceAxis a_eAxis)
        {
            // An axis that matches no case falls through to 0.
            switch (a_eAxis)
            {
            case (E3DSpaceAxis.X):
                return a_f3Vector.x;
            case (E3DSpaceAxis.Y):
                return a_f3Vector.y;
            case (E3DSpaceAxis.Z):
                return a_f3Vector.z;
            }
            // Returned for any value that is not X, Y or Z, including casts of out-of-range ints.
            return 0.0f;
        }

        /// <summary>
        /// Sets the axis value.
        /// </summary>
        /// <param name="a_f3Vector">The a vector.</param>
        /// <param name="a_iAxisIndex">The i axis index.</param>
        /// <param name="a_fValue">The f value.</param>
        public static void SetAxisValue(ref Vector3 a_f3Vector, int a_iAxisIndex, float a_fValue)
        {
            // The int is cast to E3DSpaceAxis in the same way as GetAxisValue does.
            SetAxisValue(ref a_f3Vector, (E3DSpaceAxis)a_iAxisIndex, a_fValue);
        }
        
        /// <summary>
        /// Sets the axis value.
        /// </summary>
        /// <returns>The axis value.</returns>
        /// <param name="a_f3Vector">The a vector.</param>
        /// <param name="a_eAxis">The axis.</param>
        /// <param name="a_fValue">The f value.</param>
        public static void SetAxisValue(ref Vector3 a_f3Vector, E3DSpaceAxis a_eAxis, float a_fValue)
        {
            // An axis that matches no case leaves every component unchanged.
            switch (a_eAxis)
            {
            case (E3DSpaceAxis.X):
                a_f3Vector.x = a_fValue;
                break;
            case (E3DSpaceAxis.Y):
                a_f3Vector.y = a_fValue;
                break;
            case (E3DSpaceAxis.Z):
                a_f3Vector.z = a_fValue;
                break;
            }
        }
    }
}
