// Stand-in for the geometry kernel, for this library's tests and example.
// A surface: an evaluator on its (u, v) range [U0, U1] x [V0, V1] plus its boundary loops.
// Every query here works from the evaluator alone; subclasses override where they know better.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.DesignScript.Interfaces;

namespace GeometryKernel
{
    /// <summary>
    /// A point of a surface with its first and second partial derivatives.
    /// </summary>
    public readonly record struct Jet(Vec P, Vec Su, Vec Sv, Vec Suu, Vec Suv, Vec Svv)
    {
        public Vec Normal => Su.Cross(Sv).Normalize();
    }

    public abstract partial class SurfaceEntity : GeometryEntity, ISurfaceEntity
    {
        public const double OnSurfaceTol = 1e-4;
        private const int GridN = 32;
        private Vec[,] grid;

        public abstract double U0 { get; }
        public abstract double U1 { get; }
        public abstract double V0 { get; }
        public abstract double V1 { get; }
        public abstract Vec PointAt(double u, double v);

        /// <summary>
        /// The surface sampled on an nu x nv grid of its range, as quads.
        /// </summary>
        public virtual PolyMesh Tessellate(int nu, int nv)
        {
            var vertices = new List<Vec>();
            for (int j = 0; j <= nv; j++)
                for (int i = 0; i <= nu; i++)
                    vertices.Add(PointAt(U0 + (U1 - U0) * i / nu, V0 + (V1 - V0) * j / nv));
            var faces = new List<int[]>();
            for (int j = 0; j < nv; j++)
                for (int i = 0; i < nu; i++)
                {
                    int k = j * (nu + 1) + i;
                    if (Inside(U0 + (U1 - U0) * (i + 0.5) / nu, V0 + (V1 - V0) * (j + 0.5) / nv))
                        faces.Add(new[] { k, k + 1, k + nu + 2, k + nu + 1 });
                }
            return new PolyMesh(vertices, faces);
        }

        /// <summary>
        /// A planar surface bounded by a polygon.
        /// </summary>
        public static SurfaceEntity ByPolygon(IReadOnlyList<Vec> corners)
        {
            if (corners.Count < 3)
                throw new ArgumentException("A polygon needs at least three corners.");
            return Planar(corners.Select((c, i) => (CurveEntity)new LineEntity(c, corners[(i + 1) % corners.Count])).ToList());
        }

        /// <summary>
        /// Point and partial derivatives by central differences, on a stencil kept inside the range
        /// (first derivatives carried back to (u, v) by Taylor).
        /// </summary>
        public virtual Jet Derivatives(double u, double v, bool second = true)
        {
            double hu = 1e-4 * (U1 - U0), hv = 1e-4 * (V1 - V0);
            double cu = Math.Clamp(u, U0 + hu, U1 - hu), cv = Math.Clamp(v, V0 + hv, V1 - hv);
            Vec P(int i, int j) => PointAt(cu + i * hu, cv + j * hv);
            var su = (P(1, 0) - P(-1, 0)) / (2 * hu);
            var sv = (P(0, 1) - P(0, -1)) / (2 * hv);
            if (!second && cu == u && cv == v)
                return new Jet(PointAt(u, v), su, sv, Vec.Zero, Vec.Zero, Vec.Zero);
            var c = P(0, 0);
            var suu = (P(1, 0) - 2 * c + P(-1, 0)) / (hu * hu);
            var svv = (P(0, 1) - 2 * c + P(0, -1)) / (hv * hv);
            var suv = (P(1, 1) - P(1, -1) - P(-1, 1) + P(-1, -1)) / (4 * hu * hv);
            double du = u - cu, dv = v - cv;
            return new Jet(PointAt(u, v), su + suu * du + suv * dv, sv + suv * du + svv * dv, suu, suv, svv);
        }

        /// <summary>
        /// The region's boundary in (u, v), as closed polylines; the whole range unless trimmed.
        /// </summary>
        public virtual List<List<(double U, double V)>> UVLoops =>
            new List<List<(double U, double V)>> { new List<(double U, double V)> { (U0, V0), (U1, V0), (U1, V1), (U0, V1) } };

        public virtual bool Inside(double u, double v) => true;

        /// <summary>
        /// The integral of the area element |Su x Sv| over [U0, u] at v (Gauss-Legendre on 8 pieces).
        /// </summary>
        public virtual double AreaIntegral(double u, double v)
        {
            double sum = 0, h = (u - U0) / 8;
            for (int k = 0; k < 8 && h != 0; k++)
                foreach (var (x, w) in Gauss3)
                {
                    var j = Derivatives(U0 + h * (k + x), v, false);
                    sum += w * h * j.Su.Cross(j.Sv).Length;
                }
            return sum;
        }

        private static readonly (double X, double W)[] Gauss3 =
            { (0.5 - Math.Sqrt(0.15), 5.0 / 18), (0.5, 8.0 / 18), (0.5 + Math.Sqrt(0.15), 5.0 / 18) };

        /// <summary>
        /// Green's theorem over the (u, v) loops: the largest loop bounds the region, the others are holes.
        /// </summary>
        public virtual double Area
        {
            get
            {
                var loops = UVLoops.Select(loop =>
                {
                    double sum = 0, du = (U1 - U0) / 16, dv = (V1 - V0) / 16;
                    for (int i = 0; i < loop.Count; i++)
                    {
                        var (a, b) = (loop[i], loop[(i + 1) % loop.Count]);
                        if (a.V == b.V) continue;
                        int pieces = Math.Max(1, (int)Math.Ceiling(Math.Max(Math.Abs(b.U - a.U) / du, Math.Abs(b.V - a.V) / dv)));
                        for (int k = 0; k < pieces; k++)
                            foreach (var (x, w) in Gauss3)
                            {
                                double t = (k + x) / pieces;
                                sum += w * AreaIntegral(a.U + (b.U - a.U) * t, a.V + (b.V - a.V) * t) * (b.V - a.V) / pieces;
                            }
                    }
                    return Math.Abs(sum);
                }).ToList();
                return 2 * loops.Max() - loops.Sum();
            }
        }

        public virtual double Perimeter => PerimeterCurves().Sum(c => ((CurveEntity)c).Length);

        /// <summary>
        /// The four sides of the range, less those that collapse to a point and the seams of a closed direction.
        /// </summary>
        public virtual ICurveEntity[] PerimeterCurves()
        {
            var corners = new[] { (U0, V0), (U1, V0), (U1, V1), (U0, V1) };
            var curves = new List<ICurveEntity>();
            for (int i = 0; i < 4; i++)
            {
                if (i % 2 == 0 ? ClosedInV : ClosedInU) continue;
                var c = new SurfaceCurveEntity(this, new[] { corners[i], corners[(i + 1) % 4] });
                if (!c.IsPoint) curves.Add(c);
            }
            return curves.ToArray();
        }

        public virtual bool ClosedInU => Enumerable.Range(0, 9).All(j => PointAt(U0, V0 + (V1 - V0) * j / 8).AlmostEquals(PointAt(U1, V0 + (V1 - V0) * j / 8)));
        public virtual bool ClosedInV => Enumerable.Range(0, 9).All(i => PointAt(U0 + (U1 - U0) * i / 8, V0).AlmostEquals(PointAt(U0 + (U1 - U0) * i / 8, V1)));
        public virtual bool Closed => ClosedInU || ClosedInV;

        public IPointEntity PointAtParameter(double u, double v) => PointAt(u, v).ToPoint();
        public IVectorEntity NormalAtParameter(double u, double v) => Derivatives(u, v, false).Normal.ToVector();
        public IVectorEntity TangentAtUParameter(double u, double v) => Derivatives(u, v, false).Su.ToVector();
        public IVectorEntity TangentAtVParameter(double u, double v) => Derivatives(u, v, false).Sv.ToVector();

        /// <summary>
        /// The partial derivatives in the order the library documents: v, then u.
        /// </summary>
        public IVectorEntity[] DerivativesAtParameter(double u, double v)
        {
            var j = Derivatives(u, v, false);
            return new IVectorEntity[] { j.Sv.ToVector(), j.Su.ToVector() };
        }

        /// <summary>
        /// X along the u tangent, Z along the normal.
        /// </summary>
        public ICoordinateSystemEntity CoordinateSystemAtParameter(double u, double v)
        {
            var j = Derivatives(u, v, false);
            var x = j.Su.Normalize();
            var z = j.Normal;
            return new CoordinateSystemEntity(new Xform(j.P, x, z.Cross(x), z));
        }

        /// <summary>
        /// Principal curvatures (largest first) and their unit directions (the first along u rather than
        /// against it, the second the normal cross the first), from the first and second fundamental forms;
        /// a curvature is positive where the surface bends towards its normal.
        /// </summary>
        public (double K1, double K2, Vec D1, Vec D2, Jet J) Curvature(double u, double v)
        {
            var j = Derivatives(u, v);
            var n = j.Normal;
            double e = j.Su.Dot(j.Su), f = j.Su.Dot(j.Sv), g = j.Sv.Dot(j.Sv);
            double l = j.Suu.Dot(n), m = j.Suv.Dot(n), nn = j.Svv.Dot(n);
            double det = e * g - f * f, gauss = (l * nn - m * m) / det, mean = (e * nn - 2 * f * m + g * l) / (2 * det);
            double root = Math.Sqrt(Math.Max(0, mean * mean - gauss)), k1 = mean + root, k2 = mean - root;
            // (II - k I) x = 0; either row gives the direction, the longer one is the better conditioned.
            var a = (m - k1 * f, -(l - k1 * e));
            var b = (nn - k1 * g, -(m - k1 * f));
            var (x, y) = a.Item1 * a.Item1 + a.Item2 * a.Item2 >= b.Item1 * b.Item1 + b.Item2 * b.Item2 ? a : b;
            var d1 = j.Su * x + j.Sv * y;
            d1 = root <= 1e-6 * Math.Max(Math.Abs(k1), Math.Abs(k2)) || d1.IsZero(1e-12) ? j.Su.Normalize() : d1.Normalize();
            if (d1.Dot(j.Su) < -1e-12 || Math.Abs(d1.Dot(j.Su)) <= 1e-12 && d1.Dot(j.Sv) < 0) d1 = -d1;
            return (k1, k2, d1, n.Cross(d1), j);
        }

        public double GaussianCurvatureAtParameter(double u, double v)
        {
            var c = Curvature(u, v);
            return c.K1 * c.K2;
        }

        public double[] PrincipalCurvaturesAtParameter(double u, double v)
        {
            var c = Curvature(u, v);
            return new[] { c.K1, c.K2 };
        }

        public IVectorEntity[] PrincipalDirectionsAtParameter(double u, double v)
        {
            var c = Curvature(u, v);
            return new IVectorEntity[] { c.D1.ToVector(), c.D2.ToVector() };
        }

        /// <summary>
        /// The principal directions and the normal, at the point.
        /// </summary>
        public ICoordinateSystemEntity CurvatureAtParameter(double u, double v)
        {
            var c = Curvature(u, v);
            return new CoordinateSystemEntity(new Xform(c.J.P, c.D1, c.D2, c.D1.Cross(c.D2)));
        }

        public virtual ICurveEntity GetIsoline(int isoDirection, double parameter)
        {
            if (isoDirection == 0)
                return new SurfaceCurveEntity(this, new[] { (U0, parameter), (U1, parameter) });
            if (isoDirection == 1)
                return new SurfaceCurveEntity(this, new[] { (parameter, V0), (parameter, V1) });
            throw new ArgumentException("The isoline direction is 0 (along u) or 1 (along v).");
        }

        private Vec[,] Grid()
        {
            if (grid != null) return grid;
            var g = new Vec[GridN + 1, GridN + 1];
            for (int i = 0; i <= GridN; i++)
                for (int j = 0; j <= GridN; j++)
                    g[i, j] = PointAt(GridU(i), GridV(j));
            return grid = g;
        }

        private double GridU(double i) => U0 + (U1 - U0) * i / GridN;
        private double GridV(double j) => V0 + (V1 - V0) * j / GridN;

        /// <summary>
        /// The parameters of the point of the surface closest to p: the best grid sample, refined by
        /// Gauss-Newton steps.
        /// </summary>
        public virtual (double U, double V) ClosestUV(Vec p)
        {
            var g = Grid();
            double u = U0, v = V0, best = double.MaxValue;
            for (int i = 0; i <= GridN; i++)
                for (int j = 0; j <= GridN; j++)
                    if (g[i, j].DistanceTo(p) < best)
                        (best, u, v) = (g[i, j].DistanceTo(p), GridU(i), GridV(j));
            for (int k = 0; k < 50; k++)
            {
                var j = Derivatives(u, v, false);
                var r = j.P - p;
                double a = j.Su.Dot(j.Su), b = j.Su.Dot(j.Sv), c = j.Sv.Dot(j.Sv), det = a * c - b * b;
                if (det < 1e-300) break;
                double du = -(c * j.Su.Dot(r) - b * j.Sv.Dot(r)) / det, dv = -(a * j.Sv.Dot(r) - b * j.Su.Dot(r)) / det;
                bool moved = false;
                for (int half = 0; half < 12 && !moved; half++, du /= 2, dv /= 2)
                {
                    double nu = Math.Clamp(u + du, U0, U1), nv = Math.Clamp(v + dv, V0, V1);
                    if (PointAt(nu, nv).DistanceTo(p) < r.Length)
                        (u, v, moved) = (nu, nv, true);
                }
                if (!moved || Math.Abs(du) + Math.Abs(dv) < 1e-15 * (U1 - U0 + V1 - V0)) break;
            }
            return (u, v);
        }

        public IUVEntity UVParameterAtPoint(IPointEntity point)
        {
            var (u, v) = OnSurface(point.ToVec());
            return new UVEntity(u, v);
        }

        private (double U, double V) OnSurface(Vec p)
        {
            var (u, v) = ClosestUV(p);
            if (PointAt(u, v).DistanceTo(p) > OnSurfaceTol)
                throw new ArgumentException("The point is not on the surface.");
            return (u, v);
        }

        public IVectorEntity NormalAtPoint(IPointEntity point)
        {
            var (u, v) = OnSurface(point.ToVec());
            return NormalAtParameter(u, v);
        }

        /// <summary>
        /// Where the line p + s d meets the surface (within its trims): each grid triangle that the line
        /// crosses gives a start for Newton's method on S(u, v) = p + s d.
        /// </summary>
        public virtual List<(double U, double V, double S)> LineHits(Vec p, Vec d)
        {
            var g = Grid();
            var hits = new List<(double U, double V, double S)>();
            for (int i = 0; i < GridN; i++)
                for (int j = 0; j < GridN; j++)
                    foreach (var t in new[] { new[] { (0, 0), (1, 0), (1, 1) }, new[] { (0, 0), (1, 1), (0, 1) } })
                    {
                        Vec a = g[i + t[0].Item1, j + t[0].Item2], e1 = g[i + t[1].Item1, j + t[1].Item2] - a, e2 = g[i + t[2].Item1, j + t[2].Item2] - a;
                        var h = d.Cross(e2);
                        double det = e1.Dot(h);
                        if (Math.Abs(det) < 1e-300) continue;
                        var q = p - a;
                        double b1 = q.Dot(h) / det, b2 = d.Dot(q.Cross(e1)) / det;
                        if (b1 < -0.01 || b2 < -0.01 || b1 + b2 > 1.02) continue;
                        double u = GridU(i + t[0].Item1 + b1 * (t[1].Item1 - t[0].Item1) + b2 * (t[2].Item1 - t[0].Item1));
                        double v = GridV(j + t[0].Item2 + b1 * (t[1].Item2 - t[0].Item2) + b2 * (t[2].Item2 - t[0].Item2));
                        double s = e2.Dot(q.Cross(e1)) / det;
                        if (Refine(p, d, ref u, ref v, ref s) && Inside(u, v) && !hits.Any(x => PointAt(x.U, x.V).AlmostEquals(PointAt(u, v), 1e-7)))
                            hits.Add((u, v, s));
                    }
            return hits;
        }

        private bool Refine(Vec p, Vec d, ref double u, ref double v, ref double s)
        {
            for (int k = 0; k < 30; k++)
            {
                var j = Derivatives(u, v, false);
                var r = j.P - p - d * s;
                if (r.Length < 1e-10) return true;
                var det = j.Su.Dot(j.Sv.Cross(-d));
                if (Math.Abs(det) < 1e-300) return false;
                // Cramer's rule for Su du + Sv dv - d ds = -r.
                u = Math.Clamp(u - r.Dot(j.Sv.Cross(-d)) / det, U0, U1);
                v = Math.Clamp(v - j.Su.Dot(r.Cross(-d)) / det, V0, V1);
                s -= j.Su.Dot(j.Sv.Cross(r)) / det;
            }
            return (PointAt(u, v) - p - d * s).Length < 1e-7;
        }

        public virtual ISurfaceEntity FlipNormalDirection()
        {
            var s = this;
            return new FuncSurfaceEntity((u, v) => s.PointAt(s.U0 + s.U1 - u, v), U0, U1, V0, V1);
        }

        public virtual ISurfaceEntity Offset(double distance)
        {
            var s = this;
            return new FuncSurfaceEntity((u, v) => s.PointAt(u, v) + s.Derivatives(u, v, false).Normal * distance, U0, U1, V0, V1);
        }

        public virtual INurbsSurfaceEntity ToNurbsSurface() => ToNurbsSurface(true);
        public virtual INurbsSurfaceEntity ToNurbsSurface(bool limitSurface) => NurbsSurfaceEntity.Sampled(this, 16, !limitSurface);

        /// <summary>
        /// Cubic interpolants of ever finer grids, until the middles of the cells are within the tolerance.
        /// </summary>
        public virtual INurbsSurfaceEntity ApproximateWithTolerance(double tolerance)
        {
            if (tolerance <= 0)
                throw new ArgumentException("The tolerance must be positive.");
            for (int n = 4; ; n *= 2)
            {
                var fit = NurbsSurfaceEntity.Sampled(this, n, false);
                double worst = 0;
                for (int i = 0; i < n; i++)
                    for (int j = 0; j < n; j++)
                    {
                        double u = U0 + (U1 - U0) * (i + 0.5) / n, v = V0 + (V1 - V0) * (j + 0.5) / n;
                        worst = Math.Max(worst, fit.PointAt(u, v).DistanceTo(PointAt(u, v)));
                    }
                if (worst <= tolerance || n >= 64) return fit;
            }
        }

        public virtual IPolySurfaceEntity Join(ISurfaceEntity[] otherSurfaces) =>
            new PolySurfaceEntity(otherSurfaces.Cast<SurfaceEntity>().Prepend(this));

        public IGeometryEntity[] ProjectInputOnto(IGeometryEntity geometryToProject, IVectorEntity projectionDirection)
        {
            return geometryToProject switch
            {
                PointEntity p => p.Project(this, projectionDirection),
                CurveEntity c => c.Project(this, projectionDirection),
                _ => throw new ArgumentException("Only points and curves are projected onto a surface."),
            };
        }

        /// <summary>
        /// A surface whose evaluator and loops are sound needs no repair; a collapsed one has none.
        /// </summary>
        public virtual IGeometryEntity Repair()
        {
            if (Area < 1e-12)
                throw new InvalidOperationException("The surface has no area left to repair.");
            return this;
        }

        public ISurfaceEntity TrimWithEdgeLoops(IPolyCurveEntity[] loops) => TrimWithEdgeLoops(loops, 0);

        public virtual ISurfaceEntity TrimWithEdgeLoops(IPolyCurveEntity[] loops, double tolerance)
        {
            if (loops.Length == 0)
                throw new ArgumentException("Trimming needs at least one loop.");
            var b = this is TrimmedSurfaceEntity t ? t.Base : this;
            return new TrimmedSurfaceEntity(b, loops.Select(l => Meshing.Parts((CurveEntity)l)).ToList(), tolerance);
        }
    }
}
