// Stand-in for the geometry kernel, for this library's tests and example.
// The factory that the library loads; each area's constructors sit in a part of their own.
using System.Collections.Generic;
using System.Linq;
using Autodesk.DesignScript.Interfaces;

namespace GeometryKernel
{
    public partial class GeometryFactory : IGeometryFactory
    {
        public IPointEntity PointByCoordinates(double x, double y) => new Vec(x, y, 0).ToPoint();
        public IPointEntity PointByCoordinates(double x, double y, double z) => new Vec(x, y, z).ToPoint();
        public IPointEntity PointOrigin() => Vec.Zero.ToPoint();
        public IPointEntity PointByCartesianCoordinates(ICoordinateSystemEntity cs, double x, double y, double z) => cs.ToXform().Apply(new Vec(x, y, z)).ToPoint();

        public IPointEntity PointByCylindricalCoordinates(ICoordinateSystemEntity cs, double angle, double elevation, double radius)
        {
            var a = Vec.Radians(angle);
            return cs.ToXform().Apply(new Vec(radius * System.Math.Cos(a), radius * System.Math.Sin(a), elevation)).ToPoint();
        }

        /// <summary>
        /// Theta turns about the local Z axis; phi is the angle down from it.
        /// </summary>
        public IPointEntity PointBySphericalCoordinates(ICoordinateSystemEntity cs, double phi, double theta, double radius)
        {
            return cs.ToXform().Apply(Spherical(radius, theta, phi)).ToPoint();
        }

        private static Vec Spherical(double radius, double theta, double phi)
        {
            double t = Vec.Radians(theta), p = Vec.Radians(phi);
            return new Vec(radius * System.Math.Sin(p) * System.Math.Cos(t), radius * System.Math.Sin(p) * System.Math.Sin(t), radius * System.Math.Cos(p));
        }

        /// <summary>
        /// Keeps each point that is not within the tolerance of a point kept before it.
        /// </summary>
        public IPointEntity[] PointPruneDuplicates(IPointEntity[] points, double tolerance)
        {
            var kept = new List<IPointEntity>();
            foreach (var p in points)
                if (!kept.Any(k => k.ToVec().DistanceTo(p.ToVec()) <= tolerance))
                    kept.Add(p);
            return kept.ToArray();
        }

        public IVectorEntity VectorByCoordinates(double x, double y, double z) => new Vec(x, y, z).ToVector();
        public IVectorEntity VectorByTwoPoints(IPointEntity start, IPointEntity end) => (end.ToVec() - start.ToVec()).ToVector();
        public IVectorEntity VectorXAxis() => Vec.UnitX.ToVector();
        public IVectorEntity VectorYAxis() => Vec.UnitY.ToVector();
        public IVectorEntity VectorZAxis() => Vec.UnitZ.ToVector();
        public IVectorEntity VectorFromJson(string json, double scaleFactor) => VectorEntity.FromJson(json, scaleFactor);

        public IUVEntity UVByCoordinates(double u, double v) => new UVEntity(u, v);

        public ICoordinateSystemEntity CoordinateSystemIdentity() => new CoordinateSystemEntity(Xform.Identity);
        public ICoordinateSystemEntity CoordinateSystemByOrigin(double x, double y) => CoordinateSystemByOrigin(x, y, 0);
        public ICoordinateSystemEntity CoordinateSystemByOrigin(double x, double y, double z) => new CoordinateSystemEntity(Xform.Translation(new Vec(x, y, z)));
        public ICoordinateSystemEntity CoordinateSystemByOrigin(IPointEntity origin) => new CoordinateSystemEntity(Xform.Translation(origin.ToVec()));
        public ICoordinateSystemEntity CoordinateSystemByPlane(IPlaneEntity plane) => plane.ToCoordinateSystem();
        public ICoordinateSystemEntity CoordinateSystemFromJson(string json, double scaleFactor) => CoordinateSystemEntity.FromJson(json, scaleFactor);

        /// <summary>
        /// Twelve numbers, X axis, Y axis, Z axis and origin; or sixteen, a row-major 4x4 matrix with those rows.
        /// </summary>
        public ICoordinateSystemEntity CoordinateSystemByMatrix(double[] matrix)
        {
            int stride = matrix.Length == 16 ? 4 : matrix.Length == 12 ? 3 : 0;
            if (stride == 0)
                throw new System.ArgumentException("A coordinate system matrix has 12 or 16 numbers.");
            Vec Row(int i) => new Vec(matrix[i * stride], matrix[i * stride + 1], matrix[i * stride + 2]);
            return new CoordinateSystemEntity(new Xform(Row(3), Row(0), Row(1), Row(2)));
        }

        /// <summary>
        /// The Z axis is the cross product of the X and Y axes, as long as the X axis.
        /// </summary>
        public ICoordinateSystemEntity CoordinateSystemByOriginVectors(IPointEntity origin, IVectorEntity xAxis, IVectorEntity yAxis)
        {
            Vec x = xAxis.ToVec(), y = yAxis.ToVec();
            var z = x.Cross(y);
            if (z.IsZero())
                throw new System.ArgumentException("The X and Y axes are parallel.");
            return new CoordinateSystemEntity(new Xform(origin.ToVec(), x, y, z.Normalize() * x.Length));
        }

        public ICoordinateSystemEntity CoordinateSystemByOriginVectors(IPointEntity origin, IVectorEntity xAxis, IVectorEntity yAxis, IVectorEntity zAxis)
        {
            return new CoordinateSystemEntity(new Xform(origin.ToVec(), xAxis.ToVec(), yAxis.ToVec(), zAxis.ToVec()));
        }

        /// <summary>
        /// The given system moved to the point at the cylindrical coordinates, turned by theta about its Z axis.
        /// </summary>
        public ICoordinateSystemEntity CoordinateSystemByCylindricalCoordinates(ICoordinateSystemEntity cs, double radius, double theta, double height)
        {
            var frame = cs.ToXform();
            var t = Vec.Radians(theta);
            var origin = frame.Apply(new Vec(radius * System.Math.Cos(t), radius * System.Math.Sin(t), height));
            var turned = frame.Then(Xform.Rotation(frame.Origin, frame.ZAxis, theta));
            return new CoordinateSystemEntity(new Xform(origin, turned.XAxis, turned.YAxis, turned.ZAxis));
        }

        /// <summary>
        /// The given system moved to the point at the spherical coordinates.
        /// </summary>
        public ICoordinateSystemEntity CoordinateSystemBySphericalCoordinates(ICoordinateSystemEntity cs, double radius, double theta, double phi)
        {
            var frame = cs.ToXform();
            return new CoordinateSystemEntity(new Xform(frame.Apply(Spherical(radius, theta, phi)), frame.XAxis, frame.YAxis, frame.ZAxis));
        }

        public IPlaneEntity PlaneXY() => PlaneEntity.ByOriginNormalXAxis(Vec.Zero, Vec.UnitZ, Vec.UnitX);
        public IPlaneEntity PlaneXZ() => PlaneEntity.ByOriginNormalXAxis(Vec.Zero, -Vec.UnitY, Vec.UnitX);
        public IPlaneEntity PlaneYZ() => PlaneEntity.ByOriginNormalXAxis(Vec.Zero, Vec.UnitX, Vec.UnitY);
        public IPlaneEntity PlaneByOriginNormal(IPointEntity origin, IVectorEntity normal) => PlaneEntity.ByOriginNormal(origin.ToVec(), normal.ToVec());
        public IPlaneEntity PlaneByOriginNormalXAxis(IPointEntity origin, IVectorEntity normal, IVectorEntity xAxis) => PlaneEntity.ByOriginNormalXAxis(origin.ToVec(), normal.ToVec(), xAxis.ToVec());
        public IPlaneEntity PlaneByOriginXAxisYAxis(IPointEntity origin, IVectorEntity xAxis, IVectorEntity yAxis) => PlaneEntity.ByOriginXAxisYAxis(origin.ToVec(), xAxis.ToVec(), yAxis.ToVec());
        public IPlaneEntity PlaneByThreePoints(IPointEntity origin, IPointEntity planePoint, IPointEntity xAxisPoint) => PlaneEntity.ByThreePoints(origin.ToVec(), planePoint.ToVec(), xAxisPoint.ToVec());
        public IPlaneEntity PlaneByBestFitThroughPoints(IPointEntity[] points) => PlaneEntity.ByBestFit(points.Select(p => p.ToVec()).ToList());
    }
}
