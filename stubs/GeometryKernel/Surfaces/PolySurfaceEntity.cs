// Stand-in for the geometry kernel, for this library's tests and example.
// A polysurface: surfaces joined along their edges. Surface i spans parameters u in [i, i + 1], v in [0, 1].
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.DesignScript.Interfaces;

namespace GeometryKernel
{
    public partial class PolySurfaceEntity : SurfaceEntity, IPolySurfaceEntity
    {
        private const double EdgeTol = 1e-6;

        public PolySurfaceEntity(IEnumerable<SurfaceEntity> parts)
        {
            Parts = parts.SelectMany(p => p is PolySurfaceEntity ps ? ps.Parts : new List<SurfaceEntity> { p }).ToList();
            if (Parts.Count == 0)
                throw new ArgumentException("A polysurface needs at least one surface.");
        }

        public List<SurfaceEntity> Parts { get; }
        public override double U0 => 0;
        public override double U1 => Parts.Count;
        public override double V0 => 0;
        public override double V1 => 1;

        private (SurfaceEntity S, double U, double V, int I) Local(double u, double v)
        {
            int i = Math.Clamp((int)Math.Floor(u), 0, Parts.Count - 1);
            var s = Parts[i];
            return (s, s.U0 + (u - i) * (s.U1 - s.U0), s.V0 + v * (s.V1 - s.V0), i);
        }

        private (double U, double V) Global(int i, (double U, double V) uv)
        {
            var s = Parts[i];
            return (i + (uv.U - s.U0) / (s.U1 - s.U0), (uv.V - s.V0) / (s.V1 - s.V0));
        }

        public override Vec PointAt(double u, double v)
        {
            var l = Local(u, v);
            return l.S.PointAt(l.U, l.V);
        }

        public override Jet Derivatives(double u, double v, bool second = true)
        {
            var l = Local(u, v);
            double a = l.S.U1 - l.S.U0, b = l.S.V1 - l.S.V0;
            var j = l.S.Derivatives(l.U, l.V, second);
            return new Jet(j.P, j.Su * a, j.Sv * b, j.Suu * (a * a), j.Suv * (a * b), j.Svv * (b * b));
        }

        public override bool Inside(double u, double v)
        {
            var l = Local(u, v);
            return l.S.Inside(l.U, l.V);
        }

        public override (double U, double V) ClosestUV(Vec p) =>
            Enumerable.Range(0, Parts.Count).Select(i => Global(i, Parts[i].ClosestUV(p))).OrderBy(uv => PointAt(uv.U, uv.V).DistanceTo(p)).First();

        public override List<(double U, double V, double S)> LineHits(Vec p, Vec d) =>
            Enumerable.Range(0, Parts.Count).SelectMany(i => Parts[i].LineHits(p, d).Select(h =>
            {
                var (u, v) = Global(i, (h.U, h.V));
                return (u, v, h.S);
            })).ToList();

        public override double Area => Parts.Sum(s => s.Area);
        public override double Perimeter => UnconnectedBoundaries().Sum(c => ((CurveEntity)c).Length);
        public override ICurveEntity[] PerimeterCurves() => EdgeTable().Where(e => e.Uses == 1).Select(e => (ICurveEntity)e.Curve).ToArray();
        public override PolyMesh Tessellate(int nu, int nv) => PolyMesh.Append(Parts.Select(s => s.Tessellate(nu, nv)));
        public override ISurfaceEntity FlipNormalDirection() => new PolySurfaceEntity(Parts.Select(s => (SurfaceEntity)s.FlipNormalDirection()));
        public override ISurfaceEntity Offset(double distance) => new PolySurfaceEntity(Parts.Select(s => (SurfaceEntity)s.Offset(distance)));

        public override INurbsSurfaceEntity ToNurbsSurface(bool limitSurface) => Parts.Count == 1
            ? Parts[0].ToNurbsSurface(limitSurface)
            : throw new InvalidOperationException("A polysurface of several surfaces has no single NURBS form.");

        /// <summary>
        /// Drops the surfaces that have collapsed to no area.
        /// </summary>
        public override IGeometryEntity Repair()
        {
            var kept = Parts.Where(s => s.Area > 1e-12).ToList();
            if (kept.Count == 0)
                throw new InvalidOperationException("The polysurface has no area left to repair.");
            return kept.Count == Parts.Count ? this : new PolySurfaceEntity(kept);
        }

        public ISurfaceEntity[] Surfaces() => Parts.ToArray<ISurfaceEntity>();
        public int SurfaceCount() => Parts.Count;
        public int EdgeCount() => EdgeTable().Count;

        public int VertexCount()
        {
            var welder = new PolyMesh.Welder(EdgeTol);
            foreach (var (c, _) in EdgeTable())
            {
                welder.Add(c.Start);
                welder.Add(c.End);
            }
            return welder.Points.Count;
        }

        /// <summary>
        /// The distinct edges of the surfaces and how many surfaces use each: two edges are one where their
        /// ends match either way round and the middle of one lies on the other.
        /// </summary>
        public List<(CurveEntity Curve, int Uses)> EdgeTable()
        {
            var edges = new List<(CurveEntity Curve, int Uses)>();
            foreach (var c in Parts.SelectMany(s => s.PerimeterCurves()).Cast<CurveEntity>())
            {
                // This stub finds shared edges by geometry alone: it compares end points and three
                // interior points within a fixed tolerance. A full kernel instead reads edge
                // sharing from the polysurface's stored topology, so the two can disagree on
                // nearly coincident edges.
                int i = edges.FindIndex(e => Same(e.Curve, c));
                if (i >= 0) edges[i] = (edges[i].Curve, edges[i].Uses + 1);
                else edges.Add((c, 1));
            }
            return edges;
        }

        private static bool Same(CurveEntity a, CurveEntity b)
        {
            Vec a0 = a.Start, a1 = a.End, b0 = b.Start, b1 = b.End;
            if (!(a0.AlmostEquals(b0, EdgeTol) && a1.AlmostEquals(b1, EdgeTol) || a0.AlmostEquals(b1, EdgeTol) && a1.AlmostEquals(b0, EdgeTol)))
                return false;
            return Enumerable.Range(1, 3).Select(k => TrimmedSurfaceEntity.At(a, k / 4.0)).All(p => b.ClosestPoint(p).DistanceTo(p) < 10 * EdgeTol);
        }

        /// <summary>
        /// The edges that only one surface uses, chained end to start into polycurves.
        /// </summary>
        public IPolyCurveEntity[] UnconnectedBoundaries()
        {
            var free = PerimeterCurves().Cast<CurveEntity>().ToList();
            var loops = new List<IPolyCurveEntity>();
            while (free.Count > 0)
            {
                var chain = new List<CurveEntity> { free[0] };
                free.RemoveAt(0);
                while (true)
                {
                    var end = chain[^1].End;
                    int i = free.FindIndex(c => c.Start.AlmostEquals(end, EdgeTol) || c.End.AlmostEquals(end, EdgeTol));
                    if (i < 0) break;
                    var next = free[i];
                    free.RemoveAt(i);
                    chain.Add(next.Start.AlmostEquals(end, EdgeTol) ? next : (CurveEntity)next.Reverse());
                }
                loops.Add(new PolyCurveEntity(chain));
            }
            return loops.ToArray();
        }

        /// <summary>
        /// The surfaces that the ray from the point along the direction meets.
        /// </summary>
        public ISurfaceEntity[] LocateSurfacesByPoint(IPointEntity point, IVectorEntity direction) =>
            Parts.Where(s => s.LineHits(point.ToVec(), direction.ToVec().Normalize()).Any(h => h.S >= -EdgeTol)).ToArray<ISurfaceEntity>();

        /// <summary>
        /// The surfaces that the line segment meets.
        /// </summary>
        public ISurfaceEntity[] LocateSurfacesByLine(ILineEntity line)
        {
            var c = (CurveEntity)line;
            Vec a = c.Start, d = c.End - a;
            return Parts.Where(s => s.LineHits(a, d).Any(h => h.S >= -EdgeTol && h.S <= 1 + EdgeTol)).ToArray<ISurfaceEntity>();
        }

        public IPolySurfaceEntity Fillet(IEdgeEntity[] edges, double radius) => Blend(edges, radius, true);
        public IPolySurfaceEntity Chamfer(IEdgeEntity[] edges, double offset) => Blend(edges, offset, false);

        /// <summary>
        /// Each edge shared by two planar polygon faces is cut back on both faces to the lines where a
        /// circular arc of the radius touches both (fillet) or to the offset from the edge (chamfer), and the
        /// strip between them becomes a new surface: the arc swept along the edge, or a flat band; the faces
        /// at the edge's ends lose their corner to the strip's ends.
        /// </summary>
        private IPolySurfaceEntity Blend(IEdgeEntity[] edges, double size, bool round)
        {
            if (size <= 0)
                throw new ArgumentException("The fillet radius or chamfer offset must be positive.");
            var parts = Parts.ToList();
            foreach (var edge in edges)
            {
                var c = (CurveEntity)edge.CurveGeometry;
                Vec a = c.Start, b = c.End;
                var faces = new List<(int Part, List<Vec> Poly, int At, Vec W)>();
                for (int k = 0; k < parts.Count; k++)
                {
                    // This stub can only fillet or chamfer an edge between two planar polygon
                    // faces, found by matching the edge's end points against polygon sides, and
                    // throws for any other face, whereas a full geometry kernel also blends edges
                    // between curved faces. The curved fillet strip is a sampled function surface
                    // rather than an exact cylindrical face.
                    var poly = (parts[k] as TrimmedSurfaceEntity)?.Polygon;
                    if (poly == null) continue;
                    for (int i = 0; i < poly.Count; i++)
                    {
                        Vec p = poly[i], q = poly[(i + 1) % poly.Count];
                        if (p.AlmostEquals(a, EdgeTol) && q.AlmostEquals(b, EdgeTol) || p.AlmostEquals(b, EdgeTol) && q.AlmostEquals(a, EdgeTol))
                            faces.Add((k, poly, i, PolyMesh.NewellNormal(poly).Normalize().Cross(q - p).Normalize()));
                    }
                }
                if (faces.Count != 2)
                    throw new ArgumentException("A filleted or chamfered edge must be shared by two planar polygon faces.");
                Vec w1 = faces[0].W, w2 = faces[1].W;
                double phi = w1.AngleTo(w2);
                if (phi < 1e-6 || phi > Math.PI - 1e-6)
                    throw new ArgumentException("The faces at the edge are flat or folded onto each other.");
                double setback = round ? size / Math.Tan(phi / 2) : size;
                foreach (var (k, poly, i, w) in faces)
                {
                    int n = poly.Count, i1 = (i + 1) % n;
                    var cut = poly.ToList();
                    foreach (var (at, from) in new[] { (i, (i + n - 1) % n), (i1, (i1 + 1) % n) })
                    {
                        var side = poly[from] - poly[at];
                        if (side.Dot(w) <= setback + EdgeTol)
                            throw new ArgumentException("The fillet or chamfer is too large for the faces.");
                        cut[at] = poly[at] + side * (setback / side.Dot(w));
                    }
                    parts[k] = ByPolygon(cut);
                }
                var strip = ByPolygon(new[] { a + w1 * setback, b + w1 * setback, b + w2 * setback, a + w2 * setback });
                if (round)
                {
                    var centre = (w1 + w2).Normalize() * (size / Math.Sin(phi / 2));
                    Vec t1 = w1 * setback - centre, t2 = w2 * setback - centre, axis = t1.Cross(t2).Normalize();
                    double sweep = Math.PI - phi;
                    strip = new FuncSurfaceEntity((u, v) => a + (b - a) * v + centre + t1.RotateAbout(axis, u * sweep));
                }
                // The faces at the edge's ends lose their corner to the strip's end, drawn as finely as the strip is faceted.
                for (int k = 0; k < parts.Count; k++)
                {
                    var poly = (parts[k] as TrimmedSurfaceEntity)?.Polygon;
                    int j = poly?.FindIndex(p => p.AlmostEquals(a, EdgeTol) || p.AlmostEquals(b, EdgeTol)) ?? -1;
                    if (j < 0) continue;
                    Vec e = poly[j], prev = poly[(j + poly.Count - 1) % poly.Count];
                    var end = strip.PerimeterCurves().Cast<CurveEntity>().First(c => new[] { c.Start, c.End }.All(p => Math.Abs((p - e).Dot(b - a)) < EdgeTol));
                    var arc = Meshing.Sample(end, 64).Points;
                    if (arc[^1].DistanceTo(prev) < arc[0].DistanceTo(prev)) arc.Reverse();
                    var chain = poly.Skip(j + 1).Concat(poly.Take(j)).Prepend(arc[^1]).Append(arc[0]).ToList();
                    parts[k] = Planar(chain.Skip(1).Select((q, i) => (CurveEntity)new LineEntity(chain[i], q)).Prepend(EdgeEntity.Polyline(arc)).ToList());
                }
                parts.Add(strip);
            }
            return new PolySurfaceEntity(parts);
        }
    }
}
