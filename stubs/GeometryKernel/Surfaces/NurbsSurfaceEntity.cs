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
}
