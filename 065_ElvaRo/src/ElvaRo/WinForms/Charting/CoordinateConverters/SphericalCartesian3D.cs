/*
 * Converts between spherical points and 3D Cartesian points. A spherical point is a distance, a
 * heading in degrees around the vertical Y axis and an elevation in degrees above the X–Z plane.
 * The per-point ToCartesian does the trigonometry, and the array and grid overloads apply it
 * element by element into SeriesPoint3D and SurfacePoint results of the same shape. ToSpherical
 * reverses this, taking elevation from an arccosine of Y over the distance and heading from the
 * same arctangent quadrant handling as the cylindrical converter.
 */
using System;

namespace ElvaRo.WinForms.Charting.CoordinateConverters
{
    public static class SphericalCartesian3D
    {
        public static PointDouble3D ToCartesian(this SphericalPoint sphericalPoint)
        {
            PointDouble3D cartesianPoint = new PointDouble3D();
            double headingRadians = Math.PI * sphericalPoint.HeadingAngle / 180.0;
            // Elevation is turned into inclination from the +Y axis. Elevation 90° gives
            // inclination 0, so the point is (0, Distance, 0). Elevation 0 keeps the point in the
            // X–Z plane.
            double inclinationRadians = (Math.PI / 2.0) - (Math.PI * sphericalPoint.ElevationAngle / 180.0);
            double sinInclinationRadians = Math.Sin(inclinationRadians);

            cartesianPoint.X = sphericalPoint.Distance * sinInclinationRadians * Math.Cos(headingRadians);
            cartesianPoint.Z = sphericalPoint.Distance * sinInclinationRadians * Math.Sin(headingRadians);
            cartesianPoint.Y = sphericalPoint.Distance * Math.Cos(inclinationRadians);
            return cartesianPoint;
        }

        public static SurfacePoint[,] ToCartesian(this SphericalPoint[,] sphericalPoints)
        {
            int sizeX = sphericalPoints.GetLength(0);
            int sizeZ = sphericalPoints.GetLength(1);
            SurfacePoint[,] cartesianPoints = new SurfacePoint[sizeX, sizeZ];

            for (int i = 0; i < sizeX; i++)
            {
                for (int j = 0; j < sizeZ; j++)
                {
                    SurfacePoint point = new SurfacePoint();
                    PointDouble3D xyzPoint = ToCartesian(sphericalPoints[i, j]);
                    point.X = xyzPoint.X;
                    point.Y = xyzPoint.Y;
                    point.Z = xyzPoint.Z;
                    cartesianPoints[i, j] = point;
                }
            }
            return cartesianPoints;
        }


        public static SeriesPoint3D[] ToCartesian(this SphericalPoint[] sphericalPoints)
        {
            int Length = sphericalPoints.Length;
            SeriesPoint3D[] cartesianPoints = new SeriesPoint3D[Length];

            for (int i = 0; i < Length; i++)
            {
                SeriesPoint3D point = new SeriesPoint3D();
                PointDouble3D xyzPoint = ToCartesian(sphericalPoints[i]);
                point.X = xyzPoint.X;
                point.Y = xyzPoint.Y;
                point.Z = xyzPoint.Z;
                cartesianPoints[i] = point;
            }
            return cartesianPoints;
        }


        public static SphericalPoint ToSpherical(this PointDouble3D xyz)
        {
            SphericalPoint point = new SphericalPoint();
            point.Distance = Math.Sqrt(xyz.X * xyz.X + xyz.Y * xyz.Y + xyz.Z * xyz.Z);

            // Math.Acos yields 0 to π, so ElevationAngle ends between -90° and 90°. For (1, 1, 0),
            // the distance is √2, the inclination is 45° and the elevation is 45°.
            double inclinationRadians = Math.Acos(xyz.Y / point.Distance);
            double elevationRadians = (Math.PI / 2) - inclinationRadians;
            point.ElevationAngle = (180.0 * elevationRadians / Math.PI);

            // Atan covers only -90° to 90°. Below, a negative X adds 180° and any remaining
            // negative angle adds 360°. For X=0, Z=-1, Atan(-∞)=-90° becomes 270°.
            double azimuthRadians = Math.Atan(xyz.Z / xyz.X);
            if (double.IsNaN(azimuthRadians))
            {
                // When X and Z are both zero (a point on the Y axis), Z/X is 0/0, which gives NaN,
                // so the heading falls back to 0.
                azimuthRadians = 0.0;
            }
            else
            {
                if (azimuthRadians == 0.0 && xyz.X < 0)
                {
                    azimuthRadians = Math.PI;
                }
                else if (xyz.X < 0)
                {
                    azimuthRadians += Math.PI;
                }
            }
            if (azimuthRadians < 0.0)
            {
                azimuthRadians += 2 * Math.PI;
            }
            point.HeadingAngle = ((180.0 * azimuthRadians / Math.PI) % 360.0);

            return point;
        }
    }
}
