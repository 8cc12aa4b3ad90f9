using System;
using System.Windows;

namespace Fentanor.Controls
{
    /// <summary>
    /// The pie menu that holds the PieMenuItems
    /// </summary>
    public class PieMenu
    {
        #region helpers
        /// <summary>
        /// Computes the point at the given angle and radius, relative to the centre of the menu
        /// </summary>
        /// <param name="dAngle">Angle in degrees, measured as WPF measures angles</param>
        /// <param name="dRadius">Distance from the centre</param>
        /// <returns>The point relative to the centre of the menu</returns>
        public static Point ComputeCartesianCoordinate(double dAngle, double dRadius)
        {
            double dRadians = dAngle * Math.PI / 180.0;
            return new Point(dRadius * Math.Cos(dRadians), dRadius * Math.Sin(dRadians));
        }
        #endregion // helpers
    }
}
