// Stand-in for the geometry kernel, for this library's tests and example.
// The surfaces made from curves: planar patches, lofts, sweeps, revolves and extrusions.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GeometryKernel
{
    public abstract partial class SurfaceEntity
    {
        private static Vec At(CurveEntity c, double s) => TrimmedSurfaceEntity.At(c, s);

        /// <summary>
        /// The plane region inside a closed planar loop; the loop's turning sense gives the normal.
        /// </summary>
        public static SurfaceEntity Planar(List<CurveEntity> loop)
        {
            var points = loop.SelectMany(TrimmedSurfaceEntity.Samples).ToList();
            var n = PolyMesh.NewellNormal(points);
            var (min, max) = PolyMesh.BoundsOf(points);
            var size = Math.Max(1, min.DistanceTo(max));
            if (n.IsZero(0.5))
                throw new ArgumentException("The boundary encloses no area.");
            if (points.Any(p => Math.Abs((p - points[0]).Dot(n)) > 1e-6 * size))
                throw new ArgumentException("The boundary is not planar.");
            var x = n.AnyPerpendicular();
            var y = n.Cross(x);
            double u0 = points.Min(p => p.Dot(x)), u1 = points.Max(p => p.Dot(x)), v0 = points.Min(p => p.Dot(y)), v1 = points.Max(p => p.Dot(y));
            var corner = n * points[0].Dot(n) + x * u0 + y * v0;
            return new TrimmedSurfaceEntity(new PlaneSurfaceEntity(corner, x * (u1 - u0), y * (v1 - v0)), new List<List<CurveEntity>> { loop }, 0);
        }

        public static SurfaceEntity Patch(CurveEntity closedCurve) => Planar(Meshing.Parts(closedCurve));

        /// <summary>
        /// Through the sections in turn (v = i / (n - 1) at section i): straight between two sections or
        /// when ruled, else a cubic Hermite blend with central-difference tangents.
        /// </summary>
        public static SurfaceEntity Loft(IReadOnlyList<CurveEntity> sections, bool ruled = false)
        {
            int n = sections.Count;
            if (n < 2)
                throw new ArgumentException("A loft needs at least two cross sections.");
            return new FuncSurfaceEntity((u, v) =>
            {
                double x = v * (n - 1);
                int k = Math.Clamp((int)Math.Floor(x), 0, n - 2);
                double t = x - k;
                Vec P(int i) => At(sections[i], u);
                if (ruled || n == 2)
                    return P(k) + (P(k + 1) - P(k)) * t;
                Vec M(int i) => i == 0 ? P(1) - P(0) : i == n - 1 ? P(n - 1) - P(n - 2) : (P(i + 1) - P(i - 1)) / 2;
                double t2 = t * t, t3 = t2 * t;
                return P(k) * (2 * t3 - 3 * t2 + 1) + M(k) * (t3 - 2 * t2 + t) + P(k + 1) * (3 * t2 - 2 * t3) + M(k + 1) * (t3 - t2);
            });
        }

        /// <summary>
        /// The loft bent so that its u-lines at the guides follow them: each guide gives the gap between
        /// itself and the loft along v, and the gaps are blended linearly across u between guides.
        /// </summary>
        public static SurfaceEntity Loft(IReadOnlyList<CurveEntity> sections, IReadOnlyList<CurveEntity> guides)
        {
            var loft = Loft(sections);
            if (guides.Count == 0) return loft;
            int n = sections.Count;
            var gaps = guides.Select(g =>
            {
                var cross = sections.Select(c => Crossing(c, g)).ToArray();
                double ug = cross.Average(x => x.S);
                Vec Gap(double v)
                {
                    double x = Math.Clamp(v, 0, 1) * (n - 1);
                    int k = Math.Min((int)x, n - 2);
                    return At(g, cross[k].T + (cross[k + 1].T - cross[k].T) * (x - k)) - loft.PointAt(ug, v);
                }
                return (U: ug, Gap: (Func<double, Vec>)Gap);
            }).OrderBy(x => x.U).ToList();
            return new FuncSurfaceEntity((u, v) =>
            {
                int i = gaps.FindIndex(x => x.U > u);
                Vec gap = i == 0 ? gaps[0].Gap(v) : i < 0 ? gaps[^1].Gap(v)
                    : gaps[i - 1].Gap(v) + (gaps[i].Gap(v) - gaps[i - 1].Gap(v)) * ((u - gaps[i - 1].U) / (gaps[i].U - gaps[i - 1].U));
                return loft.PointAt(u, v) + gap;
            });
        }

        /// <summary>
        /// Normalised parameters (s on a, t on b) where two curves meet.
        /// </summary>
        private static (double S, double T) Crossing(CurveEntity a, CurveEntity b)
        {
            var (ta, tb, d) = CurveEntity.ClosestPair(a, b);
            if (d > OnSurfaceTol)
                throw new ArgumentException("A guide curve does not meet every cross section.");
            return ((ta - a.T0) / (a.T1 - a.T0), (tb - b.T0) / (b.T1 - b.T0));
        }

        /// <summary>
        /// The profile carried along the path (v) by the path's rotation-minimising frames; with a rail, by
        /// frames whose X axis points at the rail and which scale with the distance to it.
        /// </summary>
        public static SurfaceEntity Sweep(CurveEntity profile, CurveEntity path, bool cutEndOff, CurveEntity rail = null)
        {
            Vec Tangent(double s) => path.DerivativeAt(path.T0 + s * (path.T1 - path.T0)).Normalize();
            Func<double, Xform> frame;
            if (rail == null)
            {
                const int n = 256;
                var r = new Vec[n + 1];
                r[0] = Tangent(0).AnyPerpendicular();
                for (int i = 0; i < n; i++)
                {
                    // Double reflection (Wang et al.).
                    var v1 = At(path, (i + 1.0) / n) - At(path, (double)i / n);
                    double c1 = v1.Dot(v1);
                    if (c1 < 1e-24) { r[i + 1] = r[i]; continue; }
                    var rl = r[i] - v1 * (2 / c1 * v1.Dot(r[i]));
                    var tl = Tangent((double)i / n) - v1 * (2 / c1 * v1.Dot(Tangent((double)i / n)));
                    var v2 = Tangent((i + 1.0) / n) - tl;
                    double c2 = v2.Dot(v2);
                    r[i + 1] = c2 < 1e-24 ? rl : rl - v2 * (2 / c2 * v2.Dot(rl));
                }
                frame = s =>
                {
                    double x = Math.Clamp(s, 0, 1) * n;
                    int i = Math.Min((int)x, n - 1);
                    var t = Tangent(s);
                    var ri = r[i] + (r[i + 1] - r[i]) * (x - i);
                    ri = (ri - t * ri.Dot(t)).Normalize();
                    return new Xform(At(path, s), ri, t.Cross(ri), t);
                };
            }
            else
            {
                double d0 = At(rail, 0).DistanceTo(At(path, 0));
                if (d0 < Vec.Tol)
                    throw new ArgumentException("The guide rail must not start on the path.");
                frame = s =>
                {
                    var t = Tangent(s);
                    var d = At(rail, s) - At(path, s);
                    var x = (d - t * d.Dot(t)).Normalize();
                    var k = d.Length / d0;
                    return new Xform(At(path, s), x * k, t.Cross(x) * k, t * k);
                };
            }
            var start = frame(0).Inverse();
            Vec Local(double u)
            {
                var p = start.Apply(At(profile, u));
                return cutEndOff ? new Vec(p.X, p.Y, 0) : p;
            }
            return new FuncSurfaceEntity((u, v) => frame(v).Apply(Local(u)));
        }

        /// <summary>
        /// The profile (u) turned about the axis from the start angle through the sweep angle (v), in degrees.
        /// </summary>
        public static SurfaceEntity Revolve(CurveEntity profile, Vec origin, Vec axis, double startAngle, double sweepAngle)
        {
            var k = axis.Normalize();
            if (Math.Abs(sweepAngle) < 1e-9 || Math.Abs(sweepAngle) > 360 + 1e-9)
                throw new ArgumentException("A revolve sweeps an angle that is not zero and at most 360 degrees.");
            Vec Off(Vec p) => p - origin - k * (p - origin).Dot(k);
            Vec a0 = At(profile, 0), a1 = At(profile, 1);
            const int n = 256;
            for (int i = 0; i < n; i++)
            {
                Vec a = At(profile, (double)i / n), b = At(profile, (i + 1.0) / n), e = Off(b) - Off(a);
                double t = e.Dot(e) < 1e-24 ? 0 : Math.Clamp(-Off(a).Dot(e) / e.Dot(e), 0, 1);
                var q = a + (b - a) * t;
                if ((Off(a) + e * t).Length < Vec.Tol && !q.AlmostEquals(a0) && !q.AlmostEquals(a1))
                    throw new ArgumentException("The profile crosses the revolve axis.");
            }
            return new FuncSurfaceEntity((u, v) => origin + (At(profile, u) - origin).RotateAbout(k, Vec.Radians(startAngle + v * sweepAngle)));
        }

        public static SurfaceEntity Extrude(CurveEntity curve, Vec direction)
        {
            if (direction.IsZero(1e-12))
                throw new ArgumentException("An extrusion needs a direction that is not zero.");
            return new FuncSurfaceEntity((u, v) => At(curve, u) + direction * v);
        }
    }
}
