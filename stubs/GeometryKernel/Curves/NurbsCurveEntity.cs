// Stand-in for the geometry kernel, for this library's tests and example.
// A NURBS curve: control points, weights and knots of a degree, evaluated by its B-spline basis (Cox-de Boor)
// in homogeneous coordinates; a periodic curve repeats its first Degree control points at the end.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.DesignScript.Interfaces;

namespace GeometryKernel
{
    public class NurbsCurveEntity : CurveEntity, INurbsCurveEntity
    {
        private readonly Vec[] points;
        private readonly double[] weights, knots;

        public NurbsCurveEntity(Vec[] points, double[] weights, double[] knots, int degree, bool periodic = false)
        {
            if (degree < 1)
                throw new ArgumentException("The degree of a NURBS curve must be at least 1.");
            if (points.Length < degree + 1)
                throw new ArgumentException($"A NURBS curve of degree {degree} needs at least {degree + 1} control points; {points.Length} given.");
            weights ??= points.Select(_ => 1.0).ToArray();
            if (weights.Length != points.Length || weights.Any(w => w <= 0))
                throw new ArgumentException("A NURBS curve needs one positive weight for each control point.");
            if (knots.Length != points.Length + degree + 1)
                throw new ArgumentException($"A NURBS curve of degree {degree} with {points.Length} control points needs {points.Length + degree + 1} knots; {knots.Length} given.");
            if (knots.Zip(knots.Skip(1), (a, b) => b < a).Any(x => x) || knots[degree] >= knots[points.Length])
                throw new ArgumentException("The knots must not decrease and must span a nonempty range.");
            this.points = points;
            this.weights = weights;
            this.knots = knots;
            Degree = degree;
            IsPeriodic = periodic;
        }

        public int Degree { get; }
        public bool IsPeriodic { get; }
        public bool IsRational => weights.Any(w => Math.Abs(w - weights[0]) > 1e-12);
        public IPointEntity[] ControlPoints() => points.Select(p => p.ToPoint()).ToArray();
        public double[] Knots() => (double[])knots.Clone();
        public double[] Weights() => (double[])weights.Clone();

        public override double T0 => knots[Degree];
        public override double T1 => knots[points.Length];
        public override double[] Breaks => knots.Where(k => k >= T0 && k <= T1).Distinct().ToArray();
        protected override bool Extrapolates => !IsPeriodic;

        private int Span(double u) => Nurbs.Span(knots, Degree, points.Length, u);
        private double[] Basis(int span, double u) => Nurbs.Basis(knots, Degree, span, u);

        public override Vec PointAt(double t)
        {
            int span = Span(t);
            var basis = Basis(span, t);
            Vec sum = Vec.Zero;
            double w = 0;
            for (int r = 0; r <= Degree; r++)
            {
                int i = span - Degree + r;
                sum += points[i] * (basis[r] * weights[i]);
                w += basis[r] * weights[i];
            }
            return sum / w;
        }

        public override ICurveEntity Reverse()
        {
            double a = knots[0], b = knots[^1];
            return new NurbsCurveEntity(points.Reverse().ToArray(), weights.Reverse().ToArray(), knots.Reverse().Select(k => a + b - k).ToArray(), Degree, IsPeriodic);
        }

        /// <summary>
        /// This curve with the knot u inserted once (Boehm), in homogeneous coordinates.
        /// </summary>
        private NurbsCurveEntity Insert(double u)
        {
            int k = Span(u), p = Degree, n = points.Length;
            var pts = new Vec[n + 1];
            var ws = new double[n + 1];
            for (int i = 0; i <= n; i++)
            {
                if (i <= k - p) { pts[i] = points[i] * weights[i]; ws[i] = weights[i]; }
                else if (i > k) { pts[i] = points[i - 1] * weights[i - 1]; ws[i] = weights[i - 1]; }
                else
                {
                    var a = (u - knots[i]) / (knots[i + p] - knots[i]);
                    pts[i] = points[i] * (a * weights[i]) + points[i - 1] * ((1 - a) * weights[i - 1]);
                    ws[i] = a * weights[i] + (1 - a) * weights[i - 1];
                }
            }
            var kn = knots.Take(k + 1).Append(u).Concat(knots.Skip(k + 1)).ToArray();
            return new NurbsCurveEntity(pts.Select((q, i) => q / ws[i]).ToArray(), ws, kn, p, IsPeriodic);
        }

        /// <summary>
        /// The two NURBS curves either side of u, by inserting u until it is a knot of multiplicity Degree.
        /// </summary>
        private (NurbsCurveEntity left, NurbsCurveEntity right) SplitAt(double u)
        {
            var c = this;
            while (c.knots.Count(x => x == u) < Degree) c = c.Insert(u);
            int r = Array.IndexOf(c.knots, u), p = Degree;
            var left = new NurbsCurveEntity(c.points.Take(r).ToArray(), c.weights.Take(r).ToArray(), c.knots.Take(r + p).Append(u).ToArray(), p);
            var right = new NurbsCurveEntity(c.points.Skip(r - 1).ToArray(), c.weights.Skip(r - 1).ToArray(), new[] { u }.Concat(c.knots.Skip(r)).ToArray(), p);
            return (left, right);
        }

        public override CurveEntity Sub(double a, double b)
        {
            if (a < T0 - 1e-12 || b > T1 + 1e-12 || a > b) return b < a ? (CurveEntity)Sub(b, a).Reverse() : base.Sub(a, b);
            var c = a > T0 + 1e-12 ? SplitAt(a).right : this;
            return b < T1 - 1e-12 ? c.SplitAt(b).left : c;
        }

        public override CurveEntity Mapped(Func<Vec, Vec> map) => new NurbsCurveEntity(points.Select(map).ToArray(), weights, knots, Degree, IsPeriodic);

        public override INurbsCurveEntity ToNurbsCurve() => this;

        #region Construction

        /// <summary>
        /// A periodic curve: the control points repeated round, with uniform knots.
        /// </summary>
        public static NurbsCurveEntity Periodic(Vec[] pts, int degree)
        {
            if (pts.Length < degree + 1)
                throw new ArgumentException($"A closed NURBS curve of degree {degree} needs at least {degree + 1} control points; {pts.Length} given.");
            var all = pts.Concat(pts.Take(degree)).ToArray();
            return new NurbsCurveEntity(all, null, Enumerable.Range(0, all.Length + degree + 1).Select(i => (double)(i - degree)).ToArray(), degree, true);
        }

        /// <summary>
        /// The curve of a degree through the points: chord-length parameters and averaged knots (open),
        /// uniform parameters and a cyclic system (closed); end tangents, where given, add two control points.
        /// </summary>
        public static NurbsCurveEntity Interpolate(Vec[] q, int degree, bool closed, Vec? startTangent = null, Vec? endTangent = null)
        {
            if (closed && q.Length > 1 && q[0].AlmostEquals(q[^1])) q = q.Take(q.Length - 1).ToArray();
            bool tangents = startTangent != null;
            if (q.Length < (tangents ? 2 : degree + 1))
                throw new ArgumentException($"A NURBS curve of degree {degree} through points needs at least {degree + 1} of them; {q.Length} given.");
            if (q.Zip(q.Skip(1), (a, b) => a.AlmostEquals(b)).Any(x => x))
                throw new ArgumentException("Consecutive points coincide.");
            if (closed)
            {
                var shape = Periodic(q, degree);
                int m = q.Length;
                var a = new double[m, m];
                for (int k = 0; k < m; k++)
                {
                    int span = shape.Span(k);
                    var basis = shape.Basis(span, k);
                    for (int r = 0; r <= degree; r++)
                        a[k, (span - degree + r) % m] += basis[r];
                }
                return Periodic(Nurbs.Solve(a, q), degree);
            }
            var total = q.Zip(q.Skip(1), (x, y) => x.DistanceTo(y)).Sum();
            var (kn, ctrl) = Nurbs.Interpolate(q, Nurbs.ChordParams(new[] { q }), degree, startTangent?.Normalize() * total, endTangent?.Normalize() * total);
            return new NurbsCurveEntity(ctrl, null, kn, degree);
        }

        /// <summary>
        /// A NURBS form of any curve: each piece interpolated (straight curves by their corners), the pieces joined with corners.
        /// </summary>
        public static NurbsCurveEntity FromCurve(CurveEntity curve)
        {
            var b = curve.Breaks;
            var pieces = Enumerable.Range(0, b.Length - 1)
                .Select(i => Enumerable.Range(0, 17).Select(k => curve.PointAt(b[i] + (b[i + 1] - b[i]) * k / 16)).ToArray()).ToList();
            if (pieces.All(pts => pts.All(p => new LineEntity(pts[0], pts[^1]).ClosestPoint(p).DistanceTo(p) < 1e-9)))
            {
                var corners = pieces.Select(pts => pts[0]).Append(pieces[^1][^1]).ToArray();
                return new NurbsCurveEntity(corners, null, Nurbs.ClampedUniform(corners.Length, 1), 1);
            }
            return Concatenate(pieces.Select(pts => Interpolate(pts, 3, false)).ToList());
        }

        /// <summary>
        /// Clamped curves of one degree, each starting where the one before ends, as one curve.
        /// </summary>
        public static NurbsCurveEntity Concatenate(IReadOnlyList<NurbsCurveEntity> parts)
        {
            int p = parts[0].Degree;
            var pts = new List<Vec>(parts[0].points);
            var ws = new List<double>(parts[0].weights);
            var kn = new List<double>(parts[0].knots.Take(parts[0].knots.Length - 1));
            foreach (var c in parts.Skip(1))
            {
                var shift = kn[^1] - c.knots[0];
                pts.AddRange(c.points.Skip(1));
                var scale = ws[^1] / c.weights[0];
                ws.AddRange(c.weights.Skip(1).Select(w => w * scale).ToArray());
                kn.AddRange(c.knots.Skip(p + 1).SkipLast(1).Select(k => k + shift));
            }
            kn.Add(kn[^1]);
            return new NurbsCurveEntity(pts.ToArray(), ws.ToArray(), kn.ToArray(), p);
        }

        /// <summary>
        /// The Bezier curve from an end of one curve to an end of another, leaving and arriving along their tangents
        /// (cubic), and matching their curvature too (quintic, for G2).
        /// </summary>
        public static NurbsCurveEntity Blend(CurveEntity c1, bool end1, CurveEntity c2, bool end2, bool g2)
        {
            double t1 = end1 ? c1.T1 : c1.T0, t2 = end2 ? c2.T1 : c2.T0;
            Vec p0 = c1.PointAt(t1), p3 = c2.PointAt(t2);
            Vec d0 = c1.UnitTangent(t1) * (end1 ? 1 : -1), d3 = c2.UnitTangent(t2) * (end2 ? -1 : 1);
            var l = p0.DistanceTo(p3);
            if (l < Vec.Tol)
                throw new ArgumentException("The curves' ends meet: there is no gap to blend.");
            if (!g2)
                return new NurbsCurveEntity(new[] { p0, p0 + d0 * (l / 3), p3 - d3 * (l / 3), p3 }, null, Nurbs.ClampedUniform(4, 3), 3);
            Vec Curvature(CurveEntity c, double t)
            {
                Vec d = c.DerivativeAt(t), a = c.SecondDerivativeAt(t), u = d.Normalize();
                return (a - u * a.Dot(u)) / d.Dot(d);
            }
            Vec q1 = p0 + d0 * (l / 5), q4 = p3 - d3 * (l / 5);
            Vec q2 = q1 * 2 - p0 + Curvature(c1, t1) * (l * l / 20), q3 = q4 * 2 - p3 + Curvature(c2, t2) * (l * l / 20);
            return new NurbsCurveEntity(new[] { p0, q1, q2, q3, q4, p3 }, null, Nurbs.ClampedUniform(6, 5), 5);
        }

        #endregion
    }
}
