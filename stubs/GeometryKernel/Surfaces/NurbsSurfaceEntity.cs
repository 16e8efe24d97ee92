// Stand-in for the geometry kernel, for this library's tests and example.
// A NURBS surface: a grid of control points (first index u) with weights, a knot vector and a degree
// in each direction, evaluated by the Cox-de Boor basis in u and v; plus the interpolation that
// makes one through a grid of points.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.DesignScript.Interfaces;

namespace GeometryKernel
{
    public class NurbsSurfaceEntity : SurfaceEntity, INurbsSurfaceEntity
    {
        private readonly Vec[][] points;
        private readonly double[][] weights;
        private readonly double[] uKnots, vKnots;

        public NurbsSurfaceEntity(Vec[][] points, double[][] weights, double[] uKnots, double[] vKnots, int uDegree, int vDegree)
        {
            if (points.Length == 0 || points[0].Length == 0 || points.Any(r => r.Length != points[0].Length))
                throw new ArgumentException("The control points must form a full grid.");
            if (weights.Length != points.Length || weights.Any(r => r.Length != points[0].Length) || weights.Any(r => r.Any(w => w <= 0)))
                throw new ArgumentException("There must be one positive weight per control point.");
            Nurbs.Check(uKnots, uDegree, points.Length);
            Nurbs.Check(vKnots, vDegree, points[0].Length);
            (this.points, this.weights, this.uKnots, this.vKnots, DegreeU, DegreeV) = (points, weights, uKnots, vKnots, uDegree, vDegree);
        }

        public int DegreeU { get; }
        public int DegreeV { get; }
        public int NumControlPointsU => points.Length;
        public int NumControlPointsV => points[0].Length;
        public override double U0 => uKnots[DegreeU];
        public override double U1 => uKnots[NumControlPointsU];
        public override double V0 => vKnots[DegreeV];
        public override double V1 => vKnots[NumControlPointsV];
        public bool IsRational => weights.SelectMany(r => r).Any(w => Math.Abs(w - weights[0][0]) > 1e-12);
        public bool IsPeriodicInU => Nurbs.Periodic(uKnots, DegreeU, points);
        public bool IsPeriodicInV => Nurbs.Periodic(vKnots, DegreeV, Enumerable.Range(0, NumControlPointsV).Select(j => points.Select(r => r[j]).ToArray()).ToArray());
        public IPointEntity[][] ControlPoints() => points.Select(r => r.Select(p => (IPointEntity)p.ToPoint()).ToArray()).ToArray();
        public double[][] Weights() => weights.Select(r => r.ToArray()).ToArray();
        public double[] UKnots() => uKnots.ToArray();
        public double[] VKnots() => vKnots.ToArray();
        public override INurbsSurfaceEntity ToNurbsSurface(bool limitSurface) => this;

        public override Vec PointAt(double u, double v)
        {
            int su = Nurbs.Span(uKnots, DegreeU, NumControlPointsU, u), sv = Nurbs.Span(vKnots, DegreeV, NumControlPointsV, v);
            double[] bu = Nurbs.Basis(uKnots, DegreeU, su, u), bv = Nurbs.Basis(vKnots, DegreeV, sv, v);
            var sum = Vec.Zero;
            double w = 0;
            for (int a = 0; a <= DegreeU; a++)
                for (int b = 0; b <= DegreeV; b++)
                {
                    int i = su - DegreeU + a, j = sv - DegreeV + b;
                    var f = bu[a] * bv[b] * weights[i][j];
                    sum += points[i][j] * f;
                    w += f;
                }
            return sum / w;
        }

        private static double[][] Ones(int n, int m) => Enumerable.Range(0, n).Select(_ => Enumerable.Repeat(1.0, m).ToArray()).ToArray();

        public static NurbsSurfaceEntity ByControlPoints(Vec[][] cv, int uDegree, int vDegree)
        {
            if (cv.Length == 0 || cv[0].Length == 0)
                throw new ArgumentException("The control points must form a full grid.");
            return new NurbsSurfaceEntity(cv, Ones(cv.Length, cv[0].Length), Nurbs.ClampedUniform(cv.Length, uDegree), Nurbs.ClampedUniform(cv[0].Length, vDegree), uDegree, vDegree);
        }

        /// <summary>
        /// Interpolation of the grid, one direction after the other: each column along u, then each row of
        /// the result along v. The fits are told the index of the column or row they fit.
        /// </summary>
        private static NurbsSurfaceEntity Grid(Vec[][] q, Func<int, Vec[], (double[] Knots, Vec[] Ctrl)> alongU, Func<int, Vec[], (double[] Knots, Vec[] Ctrl)> alongV, int p, int r)
        {
            if (q.Length == 0 || q[0].Length == 0 || q.Any(x => x.Length != q[0].Length))
                throw new ArgumentException("The points must form a full grid.");
            var cols = Enumerable.Range(0, q[0].Length).Select(j => alongU(j, q.Select(x => x[j]).ToArray())).ToArray();
            var rows = Enumerable.Range(0, cols[0].Ctrl.Length).Select(i => alongV(i, cols.Select(c => c.Ctrl[i]).ToArray())).ToArray();
            var ctrl = rows.Select(x => x.Ctrl).ToArray();
            return new NurbsSurfaceEntity(ctrl, Ones(ctrl.Length, ctrl[0].Length), cols[0].Knots, rows[0].Knots, p, r);
        }

        private static Vec[][] Columns(Vec[][] q) => Enumerable.Range(0, q[0].Length).Select(j => q.Select(x => x[j]).ToArray()).ToArray();

        public static NurbsSurfaceEntity ByPoints(Vec[][] q, int uDegree, int vDegree)
        {
            var tu = Nurbs.ChordParams(Columns(q));
            var tv = Nurbs.ChordParams(q);
            return Grid(q, (_, x) => Nurbs.Interpolate(x, tu, uDegree), (_, x) => Nurbs.Interpolate(x, tv, vDegree), uDegree, vDegree);
        }

        /// <summary>
        /// Cubic in both directions with the given end tangents. The v tangents are carried to the control
        /// rows by fitting them along u, whose end slopes are the corner twists (from the tangents when not given:
        /// order (u0, v0), (u1, v0), (u0, v1), (u1, v1)).
        /// </summary>
        public static NurbsSurfaceEntity ByPointsTangents(Vec[][] q, Vec[] startU, Vec[] endU, Vec[] startV, Vec[] endV, double[] uKnots = null, double[] vKnots = null, Vec[] twists = null)
        {
            if (q.Length < 2 || q[0].Length < 2 || startU.Length != q[0].Length || endU.Length != q[0].Length || startV.Length != q.Length || endV.Length != q.Length)
                throw new ArgumentException("There must be a u tangent for each point of the first and last rows and a v tangent for each of the first and last columns.");
            if (twists != null && twists.Length != 4)
                throw new ArgumentException("There must be four corner twists.");
            var tu = Nurbs.Params(uKnots, Columns(q), q.Length);
            var tv = Nurbs.Params(vKnots, q, q[0].Length);
            Vec Slope(Vec[] t, int at) => twists != null ? twists[at] : at % 2 == 0 ? (t[1] - t[0]) / (tu[1] - tu[0]) : (t[^1] - t[^2]) / (tu[^1] - tu[^2]);
            var sv = Nurbs.Interpolate(startV, tu, 3, Slope(startV, 0), Slope(startV, 1)).Ctrl;
            var ev = Nurbs.Interpolate(endV, tu, 3, Slope(endV, 2), Slope(endV, 3)).Ctrl;
            return Grid(q, (j, x) => Nurbs.Interpolate(x, tu, 3, startU[j], endU[j]), (i, x) => Nurbs.Interpolate(x, tv, 3, sv[i], ev[i]), 3, 3);
        }

        /// <summary>
        /// The cubic interpolant of an (n + 1) x (n + 1) grid of the surface at even parameters (a closed
        /// direction made periodic when asked), on the surface's own parameter range.
        /// </summary>
        public static NurbsSurfaceEntity Sampled(SurfaceEntity s, int n, bool periodic)
        {
            bool pu = periodic && s.ClosedInU, pv = periodic && s.ClosedInV;
            var q = Enumerable.Range(0, pu ? n : n + 1).Select(i => Enumerable.Range(0, pv ? n : n + 1)
                .Select(j => s.PointAt(s.U0 + (s.U1 - s.U0) * i / n, s.V0 + (s.V1 - s.V0) * j / n)).ToArray()).ToArray();
            Func<int, Vec[], (double[], Vec[])> Fit(bool closed, double a, double b) =>
                (_, x) => closed ? Nurbs.InterpolatePeriodic(x, a, b) : Nurbs.Interpolate(x, Enumerable.Range(0, n + 1).Select(i => a + (b - a) * i / n).ToArray(), 3);
            return Grid(q, Fit(pu, s.U0, s.U1), Fit(pv, s.V0, s.V1), 3, 3);
        }
    }

    /// <summary>
    /// B-spline arithmetic: knot spans, basis functions, knot vectors, interpolation.
    /// </summary>
    public static class Nurbs
    {
        public static void Check(double[] knots, int degree, int count)
        {
            if (degree < 1 || degree >= count)
                throw new ArgumentException("The degree must be at least 1 and less than the number of control points.");
            if (knots.Length != count + degree + 1)
                throw new ArgumentException("There must be as many knots as control points plus the degree plus one.");
            if (knots.Zip(knots.Skip(1)).Any(k => k.Second < k.First) || knots[count] <= knots[degree])
                throw new ArgumentException("The knots must not decrease and must span a range.");
        }

        public static int Span(double[] knots, int p, int n, double t)
        {
            int i = p;
            while (i < n - 1 && t >= knots[i + 1]) i++;
            return i;
        }

        /// <summary>
        /// The p + 1 basis functions that are not zero on the span (Cox-de Boor).
        /// </summary>
        public static double[] Basis(double[] knots, int p, int span, double t)
        {
            var n = new double[p + 1];
            var left = new double[p + 1];
            var right = new double[p + 1];
            n[0] = 1;
            for (int j = 1; j <= p; j++)
            {
                left[j] = t - knots[span + 1 - j];
                right[j] = knots[span + j] - t;
                double saved = 0;
                for (int r = 0; r < j; r++)
                {
                    var temp = n[r] / (right[r + 1] + left[j - r]);
                    n[r] = saved + right[r + 1] * temp;
                    saved = left[j - r] * temp;
                }
                n[j] = saved;
            }
            return n;
        }

        public static double[] ClampedUniform(int count, int p)
        {
            if (p < 1 || p >= count)
                throw new ArgumentException("The degree must be at least 1 and less than the number of control points.");
            return Enumerable.Range(0, count + p + 1).Select(i => Math.Clamp((double)(i - p) / (count - p), 0, 1)).ToArray();
        }

        /// <summary>
        /// Unclamped knots, and the last p control points repeating the first p.
        /// </summary>
        public static bool Periodic(double[] knots, int p, Vec[][] rows) =>
            knots[0] < knots[p] && Enumerable.Range(0, p).All(i => rows[i].Zip(rows[rows.Length - p + i]).All(x => x.First.AlmostEquals(x.Second)));

        /// <summary>
        /// Parameters of the points of each sequence by chord length, averaged over the sequences, on [0, 1].
        /// </summary>
        public static double[] ChordParams(Vec[][] sequences)
        {
            int n = sequences[0].Length;
            var sum = new double[n];
            int used = 0;
            foreach (var s in sequences)
            {
                var acc = new double[n];
                for (int i = 1; i < n; i++) acc[i] = acc[i - 1] + s[i].DistanceTo(s[i - 1]);
                if (acc[n - 1] < 1e-12) continue;
                used++;
                for (int i = 1; i < n; i++) sum[i] += acc[i] / acc[n - 1];
            }
            if (used == 0)
                throw new ArgumentException("The points coincide.");
            return sum.Select(x => x / used).ToArray();
        }

        /// <summary>
        /// Data parameters from knots: n values are the parameters, a cubic's full vector (n + 6) holds them
        /// from its fourth knot on; without knots, by chord length.
        /// </summary>
        public static double[] Params(double[] knots, Vec[][] sequences, int n)
        {
            if (knots == null) return ChordParams(sequences);
            if (knots.Length == n) return knots.ToArray();
            if (knots.Length == n + 6) return knots.Skip(3).Take(n).ToArray();
            throw new ArgumentException("The knot vector does not match the points.");
        }

        /// <summary>
        /// The clamped B-spline of degree p through the points at the parameters, with knots by averaging; with
        /// end derivatives, a cubic whose inner knots are the inner parameters.
        /// </summary>
        public static (double[] Knots, Vec[] Ctrl) Interpolate(Vec[] q, double[] t, int p, Vec? d0 = null, Vec? d1 = null)
        {
            int n = q.Length, m = d0 == null ? n : n + 2;
            if (p < 1 || p >= m)
                throw new ArgumentException("The degree must be at least 1 and less than the number of points.");
            if (t.Zip(t.Skip(1)).Any(x => x.Second <= x.First))
                throw new ArgumentException("The points' parameters must increase.");
            var knots = new double[m + p + 1];
            for (int i = 0; i <= p; i++) (knots[i], knots[m + i]) = (t[0], t[n - 1]);
            for (int j = 1; j < m - p; j++)
                knots[j + p] = d0 == null ? Enumerable.Range(j, p).Average(i => t[i]) : t[j];
            var a = new double[m, m];
            var rhs = new Vec[m];
            int row = 0;
            for (int k = 0; k < n; k++, row++)
            {
                int span = Span(knots, p, m, t[k]);
                var b = Basis(knots, p, span, t[k]);
                for (int i = 0; i <= p; i++) a[row, span - p + i] = b[i];
                rhs[row] = q[k];
            }
            if (d0 != null)
            {
                double c0 = p / (knots[p + 1] - knots[p]), c1 = p / (knots[m] - knots[m - 1]);
                (a[row, 0], a[row, 1], rhs[row++]) = (-c0, c0, d0.Value);
                (a[row, m - 2], a[row, m - 1], rhs[row]) = (-c1, c1, d1.Value);
            }
            return (knots, Solve(a, rhs));
        }

        /// <summary>
        /// The periodic uniform cubic through n points at even parameters on [a, b): control points
        /// C0 … Cn-1 then C0, C1, C2 again.
        /// </summary>
        public static (double[] Knots, Vec[] Ctrl) InterpolatePeriodic(Vec[] q, double a, double b)
        {
            int n = q.Length;
            var m = new double[n, n];
            for (int k = 0; k < n; k++)
            {
                m[k, k] += 1.0 / 6;
                m[k, (k + 1) % n] += 4.0 / 6;
                m[k, (k + 2) % n] += 1.0 / 6;
            }
            var c = Solve(m, q);
            return (Enumerable.Range(0, n + 7).Select(j => a + (b - a) * (j - 3) / n).ToArray(), c.Concat(c.Take(3)).ToArray());
        }

        /// <summary>
        /// Gaussian elimination with partial pivoting, for a vector right-hand side.
        /// </summary>
        public static Vec[] Solve(double[,] a, Vec[] b)
        {
            int n = b.Length;
            a = (double[,])a.Clone();
            b = b.ToArray();
            for (int c = 0; c < n; c++)
            {
                int pivot = Enumerable.Range(c, n - c).OrderByDescending(r => Math.Abs(a[r, c])).First();
                if (Math.Abs(a[pivot, c]) < 1e-14)
                    throw new InvalidOperationException("The interpolation has no unique solution.");
                for (int k = 0; k < n; k++) (a[c, k], a[pivot, k]) = (a[pivot, k], a[c, k]);
                (b[c], b[pivot]) = (b[pivot], b[c]);
                for (int r = 0; r < n; r++)
                {
                    if (r == c || a[r, c] == 0) continue;
                    var f = a[r, c] / a[c, c];
                    for (int k = c; k < n; k++) a[r, k] -= f * a[c, k];
                    b[r] -= b[c] * f;
                }
            }
            return Enumerable.Range(0, n).Select(i => b[i] / a[i, i]).ToArray();
        }
    }
}
