// Stand-in for the geometry kernel, for this library's tests and example.
// The curve constructors.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.DesignScript.Interfaces;

namespace GeometryKernel
{
    public partial class GeometryFactory
    {
        private static Vec[] Vecs(IEnumerable<IPointEntity> points) => points.Select(p => p.ToVec()).ToArray();
        private static CurveEntity C(ICurveEntity curve) => (CurveEntity)curve;

        private static void Positive(params double[] values)
        {
            if (values.Any(v => !(v > 0)))
                throw new ArgumentException("Radii, lengths and widths must be positive.");
        }

        /// <summary>
        /// The least-squares circle of points: their best-fit plane, then the algebraic fit x² + y² + Dx + Ey + F = 0 in it;
        /// the normal is turned so that the points run counterclockwise.
        /// </summary>
        private static (Vec center, Vec normal, double radius) FitCircle(Vec[] pts)
        {
            var plane = PlaneEntity.ByBestFit(pts);
            var n = plane.Normal;
            var turn = Vec.Zero;
            for (int i = 0; i + 1 < pts.Length; i++) turn += (pts[i] - plane.Origin).Cross(pts[i + 1] - plane.Origin);
            if (turn.Dot(n) < 0) n = -n;
            var (x, y) = ConicEntity.Axes(n);
            var m = new double[3, 3];
            var rhs = Vec.Zero;
            foreach (var p in pts)
            {
                var d = p - plane.Origin;
                double[] row = { d.Dot(x), d.Dot(y), 1 };
                var b = -(row[0] * row[0] + row[1] * row[1]);
                for (int i = 0; i < 3; i++)
                    for (int j = 0; j < 3; j++)
                        m[i, j] += row[i] * row[j];
                rhs += new Vec(row[0] * b, row[1] * b, b);
            }
            var s = Nurbs.Solve(m, new[] { new Vec(rhs.X, 0, 0), new Vec(rhs.Y, 0, 0), new Vec(rhs.Z, 0, 0) });
            double dx = -s[0].X / 2, dy = -s[1].X / 2;
            return (plane.Origin + x * dx + y * dy, n, Math.Sqrt(dx * dx + dy * dy - s[2].X));
        }

        public IArcEntity ArcByBestFitThroughPoints(IPointEntity[] points)
        {
            var pts = Vecs(points);
            var (c, n, r) = FitCircle(pts);
            Vec On(Vec p) { var d = p - c; return c + (d - n * d.Dot(n)).Normalize() * r; }
            return ArcEntity.ByThreePoints(On(pts[0]), On(pts[pts.Length / 2]), On(pts[^1]));
        }

        public IArcEntity ArcByCenterPointRadiusAngle(IPointEntity center, double radius, double startAngle, double endAngle, IVectorEntity normal)
        {
            Positive(radius);
            var sweep = (endAngle - startAngle) % 360;
            if (sweep <= 0) sweep += 360;
            var (x, y) = ConicEntity.Axes(normal.ToVec());
            return new ArcEntity(center.ToVec(), x * radius, y * radius, Vec.Radians(startAngle), Vec.Radians(sweep));
        }

        public IArcEntity ArcByCenterPointStartPointEndPoint(IPointEntity centerPoint, IPointEntity startPoint, IPointEntity endPoint)
        {
            Vec c = centerPoint.ToVec(), s = startPoint.ToVec(), e = endPoint.ToVec();
            var n = (s - c).Cross(e - c);
            if (n.IsZero(1e-12))
                throw new ArgumentException("The center, start and end points are colinear: they don't fix the arc's plane.");
            return ArcEntity.FromTo(c, n, s, e);
        }

        public IArcEntity ArcByCenterPointStartPointSweepAngle(IPointEntity centerPoint, IPointEntity startPoint, double sweepAngle, IVectorEntity normal)
        {
            Vec n = normal.ToVec().Normalize(), s = startPoint.ToVec(), c = centerPoint.ToVec();
            c += n * (s - c).Dot(n);
            return ArcEntity.Make(c, n, (s - c).Length, s - c, Vec.Radians(sweepAngle));
        }

        /// <summary>
        /// The plane normal shared by two curves: across their tangents at their nearest ends, else the first curve's.
        /// </summary>
        private static Vec CommonNormal(CurveEntity a, CurveEntity b)
        {
            var n = a.UnitTangent((a.T0 + a.T1) / 2).Cross(b.UnitTangent((b.T0 + b.T1) / 2));
            return n.IsZero(1e-9) ? a.Fit.normal : n.Normalize();
        }

        /// <summary>
        /// The arc of the radius tangent to both curves: its centre is where their offsets by the radius cross;
        /// of the four choices of sides, the one nearest the curves' nearest ends.
        /// </summary>
        public IArcEntity ArcByFillet(ICurveEntity curve1, ICurveEntity curve2, double radius)
        {
            Positive(radius);
            CurveEntity a = C(curve1), b = C(curve2);
            var n = CommonNormal(a, b);
            var corner = new[] { (a.Start, b.Start), (a.Start, b.End), (a.End, b.Start), (a.End, b.End) }.OrderBy(p => p.Item1.DistanceTo(p.Item2)).First();
            var near = (corner.Item1 + corner.Item2) / 2;
            var best = new[] { 1, -1 }.SelectMany(s1 => new[] { 1, -1 }.Select(s2 => (s1, s2)))
                .Select(s =>
                {
                    CurveEntity oa = a.OffsetBy(s.s1 * radius, n), ob = b.OffsetBy(s.s2 * radius, n);
                    var (ta, tb, d) = CurveEntity.ClosestPair(oa, ob);
                    var center = oa.PointAt(ta);
                    Vec f1 = a.ClosestPoint(center), f2 = b.ClosestPoint(center);
                    return (d, center, f1, f2, score: f1.DistanceTo(near) + f2.DistanceTo(near));
                })
                .Where(x => x.d < Vec.Tol && Math.Abs(x.f1.DistanceTo(x.center) - radius) < Vec.Tol && Math.Abs(x.f2.DistanceTo(x.center) - radius) < Vec.Tol)
                .OrderBy(x => x.score).ToList();
            if (best.Count == 0)
                throw new InvalidOperationException("No arc of that radius touches both curves.");
            var f = best[0];
            return ArcEntity.FromTo(f.center, (f.f1 - f.center).Cross(f.f2 - f.center), f.f1, f.f2);
        }

        /// <summary>
        /// The circle touching all three curves, by Newton steps on its centre (in the curves' plane) and radius;
        /// the arc runs from its touching point on the first curve through the one on the middle curve to the last.
        /// </summary>
        public IArcEntity ArcByFilletTangentToCurve(ICurveEntity curve1, ICurveEntity curveTangentTo, ICurveEntity curve2)
        {
            var cs = new[] { C(curve1), C(curveTangentTo), C(curve2) };
            var n = CommonNormal(cs[0], cs[2]);
            var (ex, ey) = ConicEntity.Axes(n);
            var origin = cs.Select(c => c.PointAt((c.T0 + c.T1) / 2)).Aggregate((p, q) => p + q) / 3;
            Vec At(double[] v) => origin + ex * v[0] + ey * v[1];
            double[] F(double[] v) => cs.Select(c => c.ClosestPoint(At(v)).DistanceTo(At(v)) - v[2]).ToArray();
            var x = new[] { 0, 0, cs.Average(c => c.ClosestPoint(origin).DistanceTo(origin)) };
            for (int k = 0; k < 50; k++)
            {
                var f = F(x);
                if (f.All(v => Math.Abs(v) < 1e-10)) break;
                var jac = new double[3, 3];
                for (int j = 0; j < 3; j++)
                {
                    var h = 1e-7 * Math.Max(1, Math.Abs(x[2]));
                    var xh = (double[])x.Clone();
                    xh[j] += h;
                    var fh = F(xh);
                    for (int i = 0; i < 3; i++) jac[i, j] = (fh[i] - f[i]) / h;
                }
                var step = Nurbs.Solve(jac, f.Select(v => new Vec(v, 0, 0)).ToArray());
                for (int j = 0; j < 3; j++) x[j] -= step[j].X;
            }
            if (F(x).Any(v => Math.Abs(v) > Vec.Tol) || x[2] <= 0)
                throw new InvalidOperationException("No circle touches all three curves.");
            var feet = cs.Select(c => c.ClosestPoint(At(x))).ToArray();
            return ArcEntity.ByThreePoints(feet[0], feet[1], feet[2]);
        }

        /// <summary>
        /// A biarc: two arcs meeting tangentially, leaving point1 along vector1 and reaching point2 along vector2,
        /// with equal tangent lengths d from either end to the joint.
        /// </summary>
        public IArcEntity[] ArcByStartEndAndTangencies(IPointEntity point1, IVectorEntity vector1, IPointEntity point2, IVectorEntity vector2)
        {
            Vec p1 = point1.ToVec(), p2 = point2.ToVec(), t1 = vector1.ToVec().Normalize(), t2 = vector2.ToVec().Normalize();
            Vec v = p2 - p1, t = t1 + t2;
            double vt = v.Dot(t), a = t.Dot(t) - 4;
            var d = Math.Abs(a) < 1e-12 ? v.Dot(v) / (2 * vt) : (vt - Math.Sqrt(vt * vt - a * v.Dot(v))) / a;
            if (!(d > 0) || double.IsInfinity(d))
                throw new ArgumentException("No pair of arcs joins the points along those tangents.");
            Vec q1 = p1 + t1 * d, q2 = p2 - t2 * d, m = (q1 + q2) / 2;
            return new IArcEntity[] { PolyCurveEntity.ArcFromTangent(p1, m, t1), PolyCurveEntity.ArcFromTangent(m, p2, q2 - q1) };
        }

        public IArcEntity ArcByStartPointEndPointStartTangent(IPointEntity startPoint, IPointEntity endPoint, IVectorEntity startTangent) =>
            PolyCurveEntity.ArcFromTangent(startPoint.ToVec(), endPoint.ToVec(), startTangent.ToVec().Normalize());

        public IArcEntity ArcByThreePoints(IPointEntity firstPoint, IPointEntity secondPoint, IPointEntity thirdPoint) =>
            ArcEntity.ByThreePoints(firstPoint.ToVec(), secondPoint.ToVec(), thirdPoint.ToVec());

        public ICircleEntity CircleByBestFitThroughPoints(IPointEntity[] points)
        {
            var (c, n, r) = FitCircle(Vecs(points));
            return CircleEntity.Make(c, n, r);
        }

        public ICircleEntity CircleByCenterPointRadius(IPointEntity centerPoint, double radius) => CircleEntity.Make(centerPoint.ToVec(), Vec.UnitZ, radius);
        public ICircleEntity CircleByCenterPointRadiusNormal(IPointEntity centerPoint, double radius, IVectorEntity normal) => CircleEntity.Make(centerPoint.ToVec(), normal.ToVec(), radius);

        public ICircleEntity CircleByPlaneRadius(IPlaneEntity plane, double radius)
        {
            Positive(radius);
            var pl = plane.ToPlane();
            return new CircleEntity(pl.Origin, pl.XAxis * radius, pl.YAxis * radius);
        }

        public ICircleEntity CircleByThreePoints(IPointEntity p1, IPointEntity p2, IPointEntity p3) => CircleEntity.ByThreePoints(p1.ToVec(), p2.ToVec(), p3.ToVec());

        public ICurveEntity CurveByBlendBetweenCurves(ICurveEntity curve1, ICurveEntity curve2, bool endOrStart1, bool endOrStart2, bool isG2Continuous) =>
            NurbsCurveEntity.Blend(C(curve1), endOrStart1, C(curve2), endOrStart2, isG2Continuous);

        public IEllipseArcEntity EllipseArcByPlaneRadiiAngles(IPlaneEntity plane, double xRadius, double yRadius, double startAngle, double sweepAngle)
        {
            Positive(xRadius, yRadius);
            var pl = plane.ToPlane();
            return new EllipseArcEntity(pl.Origin, pl.XAxis * xRadius, pl.YAxis * yRadius, Vec.Radians(startAngle), Vec.Radians(sweepAngle));
        }

        private static IEllipseEntity Ellipse(Vec origin, Vec x, Vec y, double xRadius, double yRadius)
        {
            Positive(xRadius, yRadius);
            return new EllipseEntity(origin, x.Normalize() * xRadius, y.Normalize() * yRadius);
        }

        public IEllipseEntity EllipseByCoordinateSystemRadii(ICoordinateSystemEntity origin, double xAxisRadius, double yAxisRadius) =>
            Ellipse(origin.ToXform().Origin, origin.ToXform().XAxis, origin.ToXform().YAxis, xAxisRadius, yAxisRadius);

        public IEllipseEntity EllipseByOriginRadii(IPointEntity origin, double xAxisRadius, double yAxisRadius) =>
            Ellipse(origin.ToVec(), Vec.UnitX, Vec.UnitY, xAxisRadius, yAxisRadius);

        public IEllipseEntity EllipseByOriginVectors(IPointEntity origin, IVectorEntity xAxisRadius, IVectorEntity yAxisRadius) =>
            new EllipseEntity(origin.ToVec(), xAxisRadius.ToVec(), yAxisRadius.ToVec());

        public IEllipseEntity EllipseByPlaneRadii(IPlaneEntity plane, double xAxisRadius, double yAxisRadius) =>
            Ellipse(plane.ToPlane().Origin, plane.ToPlane().XAxis, plane.ToPlane().YAxis, xAxisRadius, yAxisRadius);

        public IHelixEntity HelixByAxis(IPointEntity axisPoint, IVectorEntity axisDirection, IPointEntity startPoint, double pitch, double angleTurns) =>
            new HelixEntity(axisPoint.ToVec(), axisDirection.ToVec(), startPoint.ToVec(), pitch, angleTurns);

        private static int DefaultDegree(IPointEntity[] points) => Math.Clamp(points.Length - 1, 1, 3);

        public INurbsCurveEntity NurbsCurveByControlPoints(IPointEntity[] points) => NurbsCurveByControlPoints(points, DefaultDegree(points));
        public INurbsCurveEntity NurbsCurveByControlPoints(IPointEntity[] points, int degree) => NurbsCurveByControlPoints(points, degree, false);

        public INurbsCurveEntity NurbsCurveByControlPoints(IPointEntity[] points, int degree, bool closeCurve)
        {
            var pts = Vecs(points);
            if (degree < 1 || pts.Length < degree + 1)
                throw new ArgumentException($"A NURBS curve of degree {degree} needs at least {Math.Max(degree, 1) + 1} control points; {pts.Length} given.");
            return closeCurve ? NurbsCurveEntity.Periodic(pts, degree) : new NurbsCurveEntity(pts, null, Nurbs.ClampedUniform(pts.Length, degree), degree);
        }

        public INurbsCurveEntity NurbsCurveByControlPointsWeightsKnots(IPointEntity[] points, double[] weights, double[] knots, int degree) =>
            new NurbsCurveEntity(Vecs(points), weights, knots, degree);

        public INurbsCurveEntity NurbsCurveByPoints(IPointEntity[] points) => NurbsCurveByPoints(points, false);
        public INurbsCurveEntity NurbsCurveByPoints(IPointEntity[] points, bool closeCurve) => NurbsCurveEntity.Interpolate(Vecs(points), DefaultDegree(points), closeCurve);
        public INurbsCurveEntity NurbsCurveByPoints(IPointEntity[] points, int degree) => NurbsCurveEntity.Interpolate(Vecs(points), degree, false);

        public INurbsCurveEntity NurbsCurveByPointsTangents(IPointEntity[] points, IVectorEntity startTangent, IVectorEntity endTangent) =>
            NurbsCurveEntity.Interpolate(Vecs(points), 3, false, startTangent.ToVec(), endTangent.ToVec());

        public IPlaneEntity PlaneByLineAndPoint(ILineEntity line, IPointEntity point)
        {
            var l = (LineEntity)line;
            return PlaneEntity.ByThreePoints(l.Start, point.ToVec(), l.End);
        }

        private static List<List<CurveEntity>> Grouped(ICurveEntity[] curves, double joinTolerance, bool trimCurves, double trimLength)
        {
            if (curves.Length == 0)
                throw new ArgumentException("There are no curves to join.");
            return PolyCurveEntity.Group(curves.Select(C), Math.Max(joinTolerance, Vec.Tol))
                .Select(g => trimCurves ? ((PolyCurveEntity)new PolyCurveEntity(g).Heal(trimLength)).Segments : g).ToList();
        }

        public IPolyCurveEntity[] PolyCurveByGroupedCurves(ICurveEntity[] curves, double joinTolerance) => PolyCurveByGroupedCurves(curves, joinTolerance, false, 0);

        public IPolyCurveEntity[] PolyCurveByGroupedCurves(ICurveEntity[] curves, double joinTolerance, bool trimCurves, double trimLength) =>
            Grouped(curves, joinTolerance, trimCurves, trimLength).Select(g => (IPolyCurveEntity)new PolyCurveEntity(g)).ToArray();

        public IPolyCurveEntity PolyCurveByJoinedCurves(ICurveEntity[] curves, double joinTolerance) => PolyCurveByJoinedCurves(curves, joinTolerance, false, 0);

        public IPolyCurveEntity PolyCurveByJoinedCurves(ICurveEntity[] curves, double joinTolerance, bool trimCurves, double trimLength)
        {
            var groups = Grouped(curves, joinTolerance, trimCurves, trimLength);
            if (groups.Count != 1)
                throw new InvalidOperationException($"The curves' ends don't meet within {joinTolerance}: they make {groups.Count} separate chains.");
            return new PolyCurveEntity(groups[0]);
        }

        public IPolyCurveEntity PolyCurveByPoints(IPointEntity[] points, bool connectLastToFirst)
        {
            var pts = Vecs(points).Aggregate(new List<Vec>(), (l, p) => { if (l.Count == 0 || !l[^1].AlmostEquals(p)) l.Add(p); return l; });
            if (connectLastToFirst && pts.Count > 2 && !pts[0].AlmostEquals(pts[^1])) pts.Add(pts[0]);
            if (pts.Count < 2)
                throw new ArgumentException("A polycurve through points needs at least two distinct points.");
            return new PolyCurveEntity(pts.Zip(pts.Skip(1), (a, b) => (CurveEntity)new LineEntity(a, b)).ToList());
        }

        /// <summary>
        /// The closed outline of the curve and its offset by the thickness in the plane with the normal, joined by lines.
        /// </summary>
        private static IPolyCurveEntity Thicken(ICurveEntity curve, double thickness, IVectorEntity normal)
        {
            if (thickness == 0)
                throw new ArgumentException("The thickness must not be zero.");
            var c = C(curve);
            var o = c.OffsetBy(thickness, normal?.ToVec().Normalize() ?? c.PlaneNormal);
            var back = (CurveEntity)o.Reverse();
            return new PolyCurveEntity(new[] { c, new LineEntity(c.End, o.End), back, new LineEntity(o.Start, c.Start) });
        }

        public IPolyCurveEntity PolyCurveByThickeningCurve(ICurveEntity curve, double thickness, IVectorEntity nor) => Thicken(curve, thickness, nor);
        public IPolyCurveEntity PolyCurveByThickeningCurveNormal(ICurveEntity curve, double thickness, IVectorEntity normal) => Thicken(curve, thickness, normal);

        public IPolygonEntity PolygonByPoints(IPointEntity[] points) => new PolygonEntity(Vecs(points));

        public IPolygonEntity PolygonRegularPolygon(ICircleEntity circle, int numberSides)
        {
            if (numberSides < 3)
                throw new ArgumentException("A regular polygon needs at least three sides.");
            var c = (CircleEntity)circle;
            return new PolygonEntity(Enumerable.Range(0, numberSides).Select(i => c.PointAt((double)i / numberSides)).ToArray());
        }

        public IRectangleEntity RectangleByCornerPoints(IPointEntity[] points)
        {
            if (points.Length != 4)
                throw new ArgumentException("A rectangle needs four corner points.");
            return RectangleByCornerPoints(points[0], points[1], points[2], points[3]);
        }

        public IRectangleEntity RectangleByCornerPoints(IPointEntity p1, IPointEntity p2, IPointEntity p3, IPointEntity p4) =>
            new RectangleEntity(p1.ToVec(), p2.ToVec(), p3.ToVec(), p4.ToVec());

        public IRectangleEntity RectangleByWidthLength(double width, double length) => RectangleEntity.Centered(Vec.Zero, Vec.UnitX, Vec.UnitY, width, length);
        public IRectangleEntity RectangleByWidthLength(IPlaneEntity plane, double width, double length) =>
            RectangleEntity.Centered(plane.ToPlane().Origin, plane.ToPlane().XAxis, plane.ToPlane().YAxis, width, length);

        public IRectangleEntity RectangleByWidthLength(ICoordinateSystemEntity coordinateSystem, double width, double length)
        {
            var f = coordinateSystem.ToXform();
            return RectangleEntity.Centered(f.Origin, f.XAxis, f.YAxis, width, length);
        }
    }
}
