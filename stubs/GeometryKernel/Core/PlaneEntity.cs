// Stand-in for the geometry kernel, for this library's tests and example.
// A plane: an origin, a unit normal and unit X and Y axes in it.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.DesignScript.Interfaces;

namespace GeometryKernel
{
    public class PlaneEntity : GeometryEntity, IPlaneEntity
    {
        private PlaneEntity(Vec origin, Vec normal, Vec xAxis)
        {
            Origin = origin;
            Normal = normal;
            XAxis = xAxis;
            YAxis = normal.Cross(xAxis);
        }

        public Vec Origin { get; }
        public Vec Normal { get; }
        public Vec XAxis { get; }
        public Vec YAxis { get; }

        /// <summary>
        /// The plane's frame: origin, X, Y and normal as Z.
        /// </summary>
        public Xform Frame => new Xform(Origin, XAxis, YAxis, Normal);

        IPointEntity IPlaneEntity.Origin => Origin.ToPoint();
        IVectorEntity IPlaneEntity.Normal => Normal.ToVector();
        IVectorEntity IPlaneEntity.XAxis => XAxis.ToVector();
        IVectorEntity IPlaneEntity.YAxis => YAxis.ToVector();

        public IPlaneEntity Offset(double distance) => new PlaneEntity(Origin + Normal * distance, Normal, XAxis);
        public ICoordinateSystemEntity ToCoordinateSystem() => new CoordinateSystemEntity(Frame);

        public static PlaneEntity ByOriginNormal(Vec origin, Vec normal)
        {
            var n = normal.Normalize();
            return new PlaneEntity(origin, n, n.AnyPerpendicular());
        }

        /// <summary>
        /// The X axis is the given one made perpendicular to the normal.
        /// </summary>
        public static PlaneEntity ByOriginNormalXAxis(Vec origin, Vec normal, Vec xAxis)
        {
            var n = normal.Normalize();
            var x = xAxis - n * xAxis.Dot(n);
            if (x.IsZero())
                throw new ArgumentException("The X axis is parallel to the normal.");
            return new PlaneEntity(origin, n, x.Normalize());
        }

        public static PlaneEntity ByOriginXAxisYAxis(Vec origin, Vec xAxis, Vec yAxis)
        {
            var n = xAxis.Cross(yAxis);
            if (n.IsZero())
                throw new ArgumentException("The X and Y axes are parallel.");
            return ByOriginNormalXAxis(origin, n, xAxis);
        }

        /// <summary>
        /// The plane through the origin that holds the X axis point on its X axis and the plane point on its positive Y side.
        /// </summary>
        public static PlaneEntity ByThreePoints(Vec origin, Vec planePoint, Vec xAxisPoint)
        {
            var x = xAxisPoint - origin;
            var n = x.Cross(planePoint - origin);
            if (n.IsZero())
                throw new ArgumentException("The three points are colinear: they span no plane.");
            return ByOriginNormalXAxis(origin, n, x);
        }

        /// <summary>
        /// Least-squares plane: through the centroid, normal along the direction of least spread.
        /// </summary>
        public static PlaneEntity ByBestFit(IReadOnlyList<Vec> points)
        {
            if (points.Count < 3)
                throw new ArgumentException("A best-fit plane needs at least three points.");
            var c = points.Aggregate(Vec.Zero, (a, p) => a + p) / points.Count;
            var (values, vectors) = SymmetricEigen(Scatter(points.Select(p => p - c)));
            if (values.OrderBy(v => v).ElementAt(1) < Vec.Tol * Vec.Tol)
                throw new ArgumentException("The points are colinear or coincident: they span no plane.");
            int min = Array.IndexOf(values, values.Min());
            return ByOriginNormal(c, vectors[min]);
        }

        /// <summary>
        /// The sum of the vectors' outer products with themselves.
        /// </summary>
        public static double[,] Scatter(IEnumerable<Vec> vectors)
        {
            var m = new double[3, 3];
            foreach (var v in vectors)
            {
                var d = v.ToArray();
                for (int i = 0; i < 3; i++)
                    for (int j = 0; j < 3; j++)
                        m[i, j] += d[i] * d[j];
            }
            return m;
        }

        /// <summary>
        /// Eigenvalues and eigenvectors of a symmetric 3x3 matrix by Jacobi rotations.
        /// </summary>
        public static (double[] values, Vec[] vectors) SymmetricEigen(double[,] a)
        {
            var m = (double[,])a.Clone();
            var v = new double[3, 3] { { 1, 0, 0 }, { 0, 1, 0 }, { 0, 0, 1 } };
            for (int sweep = 0; sweep < 50; sweep++)
            {
                for (int p = 0; p < 2; p++)
                    for (int q = p + 1; q < 3; q++)
                    {
                        if (Math.Abs(m[p, q]) < 1e-15)
                            continue;
                        double theta = (m[q, q] - m[p, p]) / (2 * m[p, q]);
                        double t = Math.Sign(theta == 0 ? 1 : theta) / (Math.Abs(theta) + Math.Sqrt(theta * theta + 1));
                        double c = 1 / Math.Sqrt(t * t + 1), s = t * c;
                        for (int k = 0; k < 3; k++)
                        {
                            double mkp = m[k, p], mkq = m[k, q];
                            m[k, p] = c * mkp - s * mkq;
                            m[k, q] = s * mkp + c * mkq;
                        }
                        for (int k = 0; k < 3; k++)
                        {
                            double mpk = m[p, k], mqk = m[q, k];
                            m[p, k] = c * mpk - s * mqk;
                            m[q, k] = s * mpk + c * mqk;
                        }
                        for (int k = 0; k < 3; k++)
                        {
                            double vkp = v[k, p], vkq = v[k, q];
                            v[k, p] = c * vkp - s * vkq;
                            v[k, q] = s * vkp + c * vkq;
                        }
                    }
            }
            return (new[] { m[0, 0], m[1, 1], m[2, 2] },
                Enumerable.Range(0, 3).Select(i => new Vec(v[0, i], v[1, i], v[2, i])).ToArray());
        }
    }
}
