using System.Windows;
using Xunit;

namespace Fentanor.Controls.Tests
{
    /// <summary>
    /// Tests of the geometry that places an item's label around the menu's centre
    /// </summary>
    public class PieMenuTests
    {
        /// <summary>
        /// The angle is in degrees, X follows the cosine and Y the sine
        /// </summary>
        [Theory]
        [InlineData(0, 10, 10, 0)]
        [InlineData(90, 10, 0, 10)]
        public void ComputeCartesianCoordinate_TurnsDegreesAndRadiusIntoPoint(double dAngle, double dRadius, double dX, double dY)
        {
            Point point = PieMenu.ComputeCartesianCoordinate(dAngle, dRadius);

            Assert.Equal(dX, point.X, 9);
            Assert.Equal(dY, point.Y, 9);
        }
    }
}
