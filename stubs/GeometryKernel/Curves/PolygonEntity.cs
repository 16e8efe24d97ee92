// Stand-in for the geometry kernel, for this library's tests and example.
// A polygon: the closed chain of lines through its corners; a rectangle is one with four right angles.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.DesignScript.Interfaces;

namespace GeometryKernel
{
    public class PolygonEntity : PolyCurveEntity, IPolygonEntity
    {
        public PolygonEntity(IReadOnlyList<Vec> corners) : base(Edges(corners))
        {
            CornerPoints = corners.ToArray();
        }

        public Vec[] CornerPoints { get; }

        private static List<CurveEntity> Edges(IReadOnlyList<Vec> corners)
        {
            if (corners.Count < 3)
                throw new ArgumentException("A polygon needs at least three corners.");
            var edges = corners.Select((p, i) => (CurveEntity)new LineEntity(p, corners[(i + 1) % corners.Count])).ToList();
            if (edges.Any(e => e.Start.AlmostEquals(e.End)))
                throw new ArgumentException("Two consecutive corners of the polygon coincide.");
            return edges;
        }

        public IPointEntity[] Corners() => CornerPoints.Select(p => p.ToPoint()).ToArray();
        public override IPointEntity[] Points => Corners();

        /// <summary>
        /// Gives the midpoint of the corners' bounding box in this stub, unlike the DesignScript
        /// library's Polygon.Center, which gives the mean of the corners. The two agree for a
        /// rectangle but not for a triangle. With corners (0,0,0), (3,0,0) and (0,3,0), this stub
        /// gives (1.5,1.5,0), while the library gives (1,1,0).
        /// </summary>
        public IPointEntity Center()
        {
            Vec min = new Vec(CornerPoints.Min(p => p.X), CornerPoints.Min(p => p.Y), CornerPoints.Min(p => p.Z));
            Vec max = new Vec(CornerPoints.Max(p => p.X), CornerPoints.Max(p => p.Y), CornerPoints.Max(p => p.Z));
            return ((min + max) / 2).ToPoint();
        }

        public double PlaneDeviation
        {
            get
            {
                var plane = PlaneEntity.ByBestFit(CornerPoints);
                return CornerPoints.Max(p => Math.Abs((p - plane.Origin).Dot(plane.Normal)));
            }
        }

        /// <summary>
        /// Where two edges that are not neighbours cross or touch.
        /// </summary>
        public IPointEntity[] SelfIntersections()
        {
            var edges = Segments.Cast<LineEntity>().ToArray();
            int n = edges.Length;
            var result = new List<Vec>();
            for (int i = 0; i < n; i++)
                for (int j = i + 2; j < n; j++)
                {
                    if (i == 0 && j == n - 1) continue;
                    var meet = PolyCurveEntity.LineMeet(edges[i], edges[j]);
                    var found = meet is Vec m ? new[] { m } : new[] { edges[j].Start, edges[j].End, edges[i].Start, edges[i].End };
                    foreach (var p in found)
                        if (edges[i].ClosestPoint(p).AlmostEquals(p) && edges[j].ClosestPoint(p).AlmostEquals(p) && !result.Any(r => r.AlmostEquals(p)))
                            result.Add(p);
                }
            return result.Select(p => p.ToPoint()).ToArray();
        }

        /// <summary>
        /// Inside or on the boundary, judged in the polygon's plane by the crossing rule.
        /// </summary>
        public bool ContainmentTest(IPointEntity point)
        {
            var q = point.ToVec();
            if (Segments.Any(e => e.ClosestPoint(q).DistanceTo(q) < Vec.Tol && Math.Abs((q - Fit.origin).Dot(Fit.normal)) < Vec.Tol))
                return true;
            var (x, y) = ConicEntity.Axes(Fit.normal);
            var pts = CornerPoints.Select(p => (X: p.Dot(x), Y: p.Dot(y))).ToArray();
            double qx = q.Dot(x), qy = q.Dot(y);
            bool inside = false;
            for (int i = 0, j = pts.Length - 1; i < pts.Length; j = i++)
                if ((pts[i].Y > qy) != (pts[j].Y > qy) &&
                    qx < (pts[j].X - pts[i].X) * (qy - pts[i].Y) / (pts[j].Y - pts[i].Y) + pts[i].X)
                    inside = !inside;
            return inside;
        }
    }

    public class RectangleEntity : PolygonEntity, IRectangleEntity
    {
        public RectangleEntity(Vec c0, Vec c1, Vec c2, Vec c3) : base(new[] { c0, c1, c2, c3 })
        {
            Vec a = c1 - c0, b = c2 - c1;
            if (!(c0 + b).AlmostEquals(c3, 1e-6 * Math.Max(1, a.Length + b.Length)) || Math.Abs(a.Normalize().Dot(b.Normalize())) > 1e-6)
                throw new ArgumentException("The four points are not the corners of a rectangle, in order.");
        }

        /// <summary>
        /// The rectangle centred on the frame's origin, its width along the X axis and its length along Y.
        /// </summary>
        public static RectangleEntity Centered(Vec origin, Vec x, Vec y, double width, double length)
        {
            if (width <= 0 || length <= 0)
                throw new ArgumentException("The width and the length must be positive.");
            Vec u = x.Normalize() * (width / 2), v = y.Normalize() * (length / 2);
            return new RectangleEntity(origin - u - v, origin + u - v, origin + u + v, origin - u + v);
        }

        public double Width => CornerPoints[0].DistanceTo(CornerPoints[1]);
        public double Height => CornerPoints[1].DistanceTo(CornerPoints[2]);
    }
}
