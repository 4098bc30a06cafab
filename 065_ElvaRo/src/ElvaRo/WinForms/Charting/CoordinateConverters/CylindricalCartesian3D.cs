/*
 * Converts between cylindrical points (a distance and an angle in degrees in the X–Z plane, with Y
 * passed through as height) and 3D Cartesian points. The single-point ToCartesian does the
 * trigonometry. The array and grid overloads call it once per element and copy X, Y and Z into
 * SeriesPoint3D or SurfacePoint results of the same shape. ToCylindrical reverses this, rebuilding
 * the angle from an arctangent and folding it into 0 up to 360 degrees.
 */
using System;

namespace ElvaRo.WinForms.Charting.CoordinateConverters
{
    public static class CylindricalCartesian3D
    {
        public static PointDouble3D ToCartesian(this CylindricalPoint cylindricalPoint)
        {
            PointDouble3D cartesianPoint = new PointDouble3D();
            // The angle is converted from degrees to radians and measured from +X toward +Z, so
            // Distance 2 at 90° gives X≈0 and Z=2.
            double headingRadians = Math.PI * cylindricalPoint.Angle / 180.0;

            cartesianPoint.X = cylindricalPoint.Distance * Math.Cos(headingRadians);
            cartesianPoint.Z = cylindricalPoint.Distance * Math.Sin(headingRadians);
            cartesianPoint.Y = cylindricalPoint.Y;
            return cartesianPoint;
        }

        public static SurfacePoint[,] ToCartesian(this CylindricalPoint[,] cylindricalPoints)
        {
            int sizeX = cylindricalPoints.GetLength(0);
            int sizeZ = cylindricalPoints.GetLength(1);
            SurfacePoint[,] cartesianPoints = new SurfacePoint[sizeX, sizeZ];

            for (int i = 0; i < sizeX; i++)
            {
                for (int j = 0; j < sizeZ; j++)
                {
                    SurfacePoint point = new SurfacePoint();
                    PointDouble3D xyzPoint = ToCartesian(cylindricalPoints[i, j]);
                    point.X = xyzPoint.X;
                    point.Y = xyzPoint.Y;
                    point.Z = xyzPoint.Z;
                    cartesianPoints[i, j] = point;
                }
            }
            return cartesianPoints;
        }


        public static SeriesPoint3D[] ToCartesian(this CylindricalPoint[] cylindricalPoints)
        {
            int Length = cylindricalPoints.Length;
            SeriesPoint3D[] cartesianPoints = new SeriesPoint3D[Length];

            for (int i = 0; i < Length; i++)
            {
                SeriesPoint3D point = new SeriesPoint3D();
                PointDouble3D xyzPoint = ToCartesian(cylindricalPoints[i]);
                point.X = xyzPoint.X;
                point.Y = xyzPoint.Y;
                point.Z = xyzPoint.Z;
                cartesianPoints[i] = point;
            }
            return cartesianPoints;
        }
        public static CylindricalPoint ToCylindrical(this PointDouble3D xyz)
        {
            CylindricalPoint point;
            point.Distance = Math.Sqrt((xyz.X * xyz.X) + (xyz.Z * xyz.Z));
            // Math.Atan returns only -90° to 90°, so the quadrant is recovered from the sign of X.
            // When X and Z are both zero, 0/0 gives NaN and the angle falls back to 0.
            double angleRadians = Math.Atan(xyz.Z / xyz.X);

            if (double.IsNaN(angleRadians))
            {
                angleRadians = 0.0;
            }
            else
            {
                if (angleRadians == 0.0 && xyz.X < 0)
                {
                    angleRadians = Math.PI;
                }
                else if (xyz.X < 0)
                {
                    // A negative X puts the point in the left half-plane, so 180° is added: for
                    // X=-1, Z=-1, Atan(1)=45° becomes 225°.
                    angleRadians += Math.PI;
                }
            }
            if (angleRadians < 0.0)
            {
                // Negative right-half-plane angles wrap into 0–360: for X=1, Z=-1, -45° is stored
                // as 315°.
                angleRadians += 2 * Math.PI;
            }
            point.Angle = ((180.0 * angleRadians / Math.PI) % 360.0);
            point.Y = xyz.Y;

            return point;
        }
    }
}
