// Stand-in for the geometry kernel, for this library's tests and example.
// The kinds of surface: one given by a function of (u, v), a parallelogram of a plane, a surface
// trimmed by boundary loops, and a curve that runs on a surface.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.DesignScript.Interfaces;

namespace GeometryKernel
{
    /// <summary>
    /// Lofts, sweeps, revolves, extrusions and offsets: the point of (u, v) is computed by a function.
    /// </summary>
    public class FuncSurfaceEntity : SurfaceEntity
    {
        private readonly Func<double, double, Vec> f;
        private readonly double u0, u1, v0, v1;

        public FuncSurfaceEntity(Func<double, double, Vec> f, double u0 = 0, double u1 = 1, double v0 = 0, double v1 = 1)
        {
            this.f = f;
            (this.u0, this.u1, this.v0, this.v1) = (u0, u1, v0, v1);
        }

        public override double U0 => u0;
        public override double U1 => u1;
        public override double V0 => v0;
        public override double V1 => v1;
        public override Vec PointAt(double u, double v) => f(u, v);
    }

    /// <summary>
    /// Corner + u X + v Y on [0, 1] x [0, 1]: exact derivatives, closest points and area.
    /// </summary>
    public class PlaneSurfaceEntity : SurfaceEntity
    {
        public PlaneSurfaceEntity(Vec corner, Vec x, Vec y)
        {
            (Corner, X, Y) = (corner, x, y);
            Normal = x.Cross(y).Normalize();
        }

        public Vec Corner { get; }
        public Vec X { get; }
        public Vec Y { get; }
        public Vec Normal { get; }
        public override double U0 => 0;
        public override double U1 => 1;
        public override double V0 => 0;
        public override double V1 => 1;
        public override Vec PointAt(double u, double v) => Corner + X * u + Y * v;
        public override Jet Derivatives(double u, double v, bool second = true) => new Jet(PointAt(u, v), X, Y, Vec.Zero, Vec.Zero, Vec.Zero);
        public override double AreaIntegral(double u, double v) => u * X.Cross(Y).Length;
        public override ISurfaceEntity Offset(double distance) => new PlaneSurfaceEntity(Corner + Normal * distance, X, Y);

        public override (double U, double V) ClosestUV(Vec p)
        {
            var r = p - Corner;
            double a = X.Dot(X), b = X.Dot(Y), c = Y.Dot(Y), det = a * c - b * b;
            return ((c * r.Dot(X) - b * r.Dot(Y)) / det, (a * r.Dot(Y) - b * r.Dot(X)) / det);
        }

        public override List<(double U, double V, double S)> LineHits(Vec p, Vec d)
        {
            var hits = new List<(double U, double V, double S)>();
            if (Math.Abs(d.Dot(Normal)) < 1e-12) return hits;
            var s = (Corner - p).Dot(Normal) / d.Dot(Normal);
            var (u, v) = ClosestUV(p + d * s);
            if (u >= -1e-9 && u <= 1 + 1e-9 && v >= -1e-9 && v <= 1 + 1e-9) hits.Add((u, v, s));
            return hits;
        }
    }

    /// <summary>
    /// A surface cut down to the region inside its boundary loops (even-odd), which it keeps both as the
    /// given curves and as polylines in the base's (u, v).
    /// </summary>
    public class TrimmedSurfaceEntity : SurfaceEntity
    {
        public TrimmedSurfaceEntity(SurfaceEntity b, List<List<CurveEntity>> loops, double tolerance)
        {
            Base = b;
            Loops = loops;
            var tol = Math.Max(tolerance, Vec.Tol);
            EdgeUV = loops.Select(loop =>
            {
                for (int i = 0; i < loop.Count; i++)
                    if (!loop[i].End.AlmostEquals(loop[(i + 1) % loop.Count].Start, tol))
                        throw new ArgumentException("The loop is not closed.");
                return loop.Select(c => Samples(c).Select(p =>
                {
                    var uv = b.ClosestUV(p);
                    if (b.PointAt(uv.U, uv.V).DistanceTo(p) > Math.Max(tolerance, OnSurfaceTol))
                        throw new ArgumentException("The loop does not lie on the surface.");
                    return uv;
                }).ToArray()).ToList();
            }).ToList();
            uvLoops = EdgeUV.Select(l => l.SelectMany(e => e).ToList()).ToList();
        }

        private TrimmedSurfaceEntity(SurfaceEntity b, List<List<CurveEntity>> loops, List<List<(double U, double V)[]>> edgeUV)
        {
            (Base, Loops, EdgeUV) = (b, loops, edgeUV);
            uvLoops = EdgeUV.Select(l => l.SelectMany(e => e).ToList()).ToList();
        }

        private readonly List<List<(double U, double V)>> uvLoops;

        public SurfaceEntity Base { get; }
        public List<List<CurveEntity>> Loops { get; }
        public List<List<(double U, double V)[]>> EdgeUV { get; }

        internal static Vec At(CurveEntity c, double s) => c.PointAt(c.T0 + s * (c.T1 - c.T0));

        internal static IEnumerable<Vec> Samples(CurveEntity c)
        {
            int n = c is LineEntity ? 1 : 512;
            return Enumerable.Range(0, n + 1).Select(i => At(c, (double)i / n));
        }

        public override double U0 => Base.U0;
        public override double U1 => Base.U1;
        public override double V0 => Base.V0;
        public override double V1 => Base.V1;
        public override Vec PointAt(double u, double v) => Base.PointAt(u, v);
        public override Jet Derivatives(double u, double v, bool second = true) => Base.Derivatives(u, v, second);
        public override double AreaIntegral(double u, double v) => Base.AreaIntegral(u, v);
        public override bool ClosedInU => false;
        public override bool ClosedInV => false;
        public override List<List<(double U, double V)>> UVLoops => uvLoops;
        public override List<(double U, double V, double S)> LineHits(Vec p, Vec d) => Base.LineHits(p, d).Where(h => Inside(h.U, h.V)).ToList();

        /// <summary>
        /// Where the base's closest point falls outside the loops, the closest point of the loops.
        /// </summary>
        public override (double U, double V) ClosestUV(Vec p)
        {
            var uv = Base.ClosestUV(p);
            if (Inside(uv.U, uv.V)) return uv;
            var edge = Loops.SelectMany(l => l).Select(c => c.ClosestPoint(p)).MinBy(q => q.DistanceTo(p));
            return Base.ClosestUV(edge);
        }
        public override ICurveEntity[] PerimeterCurves() => Loops.SelectMany(l => l).ToArray<ICurveEntity>();
        public override INurbsSurfaceEntity ToNurbsSurface(bool limitSurface) => Base.ToNurbsSurface(limitSurface);

        public override bool Inside(double u, double v)
        {
            bool inside = false;
            foreach (var loop in uvLoops)
                for (int i = 0, k = loop.Count - 1; i < loop.Count; k = i++)
                    if ((loop[i].V > v) != (loop[k].V > v) &&
                        u < loop[k].U + (loop[i].U - loop[k].U) * (v - loop[k].V) / (loop[i].V - loop[k].V))
                        inside = !inside;
            return inside;
        }

        /// <summary>
        /// The vertices of a planar polygon face in loop order, or null for any other trimmed surface.
        /// </summary>
        public List<Vec> Polygon =>
            Base is PlaneSurfaceEntity && Loops.Count == 1 && Loops[0].All(c => c is LineEntity)
                ? Loops[0].Select(c => ((LineEntity)c).Start).ToList() : null;

        public override PolyMesh Tessellate(int nu, int nv)
        {
            if (Base is not PlaneSurfaceEntity || Loops.Count != 1)
                return base.Tessellate(nu, nv);
            var uv = UVLoops[0];
            var points = new List<Vec>();
            for (int i = 0; i < uv.Count; i++)
                if (!points.Any() || !PointAt(uv[i].U, uv[i].V).AlmostEquals(points[^1], 1e-9))
                    points.Add(PointAt(uv[i].U, uv[i].V));
            if (points.Count > 1 && points[0].AlmostEquals(points[^1], 1e-9)) points.RemoveAt(points.Count - 1);
            double signed = Enumerable.Range(0, uv.Count).Sum(i => uv[i].U * uv[(i + 1) % uv.Count].V - uv[(i + 1) % uv.Count].U * uv[i].V);
            if (signed < 0) points.Reverse();
            return new PolyMesh(points, new[] { Enumerable.Range(0, points.Count).ToArray() });
        }

        public override ISurfaceEntity FlipNormalDirection()
        {
            var flipped = (SurfaceEntity)Base.FlipNormalDirection();
            return new TrimmedSurfaceEntity(flipped, Loops, EdgeUV.Select(l => l.Select(e => e.Select(x => (U0 + U1 - x.U, x.V)).ToArray()).ToList()).ToList());
        }

        public override ISurfaceEntity Offset(double distance)
        {
            var moved = (SurfaceEntity)Base.Offset(distance);
            return new TrimmedSurfaceEntity(moved, EdgeUV.Select(l => l.Select(e => (CurveEntity)new SurfaceCurveEntity(moved, e)).ToList()).ToList(), EdgeUV);
        }
    }

    /// <summary>
    /// A curve on a surface: the surface's points along a polyline in its (u, v), on [0, 1].
    /// </summary>
    public class SurfaceCurveEntity : CurveEntity
    {
        public SurfaceCurveEntity(SurfaceEntity surface, IReadOnlyList<(double U, double V)> uv)
        {
            if (uv.Count < 2)
                throw new ArgumentException("A curve on a surface needs at least two parameter points.");
            Surface = surface;
            UV = uv.ToArray();
        }

        public SurfaceEntity Surface { get; }
        public (double U, double V)[] UV { get; }
        public override double T0 => 0;
        public override double T1 => 1;
        public override double[] Breaks => Enumerable.Range(0, UV.Length).Select(i => (double)i / (UV.Length - 1)).ToArray();

        public (double U, double V) UVAt(double t)
        {
            var x = Math.Clamp(t, 0, 1) * (UV.Length - 1);
            int i = Math.Min((int)x, UV.Length - 2);
            var f = x - i;
            return (UV[i].U + (UV[i + 1].U - UV[i].U) * f, UV[i].V + (UV[i + 1].V - UV[i].V) * f);
        }

        public override Vec PointAt(double t)
        {
            var (u, v) = UVAt(t);
            return Surface.PointAt(u, v);
        }

        public bool IsPoint => Enumerable.Range(1, 16).All(i => PointAt(i / 16.0).AlmostEquals(PointAt(0)));
    }
}
