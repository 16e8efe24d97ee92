// Stand-in for the geometry kernel, for this library's tests and example.
// The surface of a T-spline cage: box mode is the cage itself; smooth mode is the Catmull-Clark
// limit surface, with creased and border edges kept as sharp curves and creased vertices as corners.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.DesignScript.Interfaces;

namespace GeometryKernel
{
    public partial class TSplineSurfaceEntity
    {
        public static Vec Centroid(IEnumerable<Vec> points) => points.Aggregate((Sum: Vec.Zero, N: 0), (s, p) => (s.Sum + p, s.N + 1), s => s.Sum / s.N);

        /// <summary>
        /// One step of subdivision: the vertices, then a point for each edge, then one for each face;
        /// an n-sided face becomes n quads. Smooth: Catmull-Clark rules; else the points stay on the cage.
        /// </summary>
        public static PolyMesh Subdivide(PolyMesh m, bool smooth, HashSet<(int, int)> creases, HashSet<int> corners, out HashSet<(int, int)> next)
        {
            var t = new Topology(m);
            var V = m.Vertices;
            int nv = V.Count, ne = t.Edges.Count;
            var pts = new Vec[nv + ne + m.Faces.Count];
            for (int f = 0; f < m.Faces.Count; f++)
                pts[nv + ne + f] = Centroid(m.Faces[f].Select(i => V[i]));
            bool Sharp(int e) => t.EdgeFaces[e].Count != 2 || creases.Contains(Key(t.Edges[e].A, t.Edges[e].B));
            for (int e = 0; e < ne; e++)
            {
                var (a, b) = t.Edges[e];
                pts[nv + e] = !smooth || Sharp(e) ? (V[a] + V[b]) / 2 : (V[a] + V[b] + pts[nv + ne + t.EdgeFaces[e][0]] + pts[nv + ne + t.EdgeFaces[e][1]]) / 4;
            }
            for (int v = 0; v < nv; v++)
            {
                var sharp = t.VertexEdges[v].Where(Sharp).ToList();
                int n = t.VertexEdges[v].Count;
                if (!smooth || IsCorner(t, v, sharp.Count, corners))
                    pts[v] = V[v];
                else if (sharp.Count == 2)
                    pts[v] = (V[Other(t, sharp[0], v)] + V[v] * 6 + V[Other(t, sharp[1], v)]) / 8;
                else
                {
                    var q = Centroid(t.VertexFaces[v].Select(f => pts[nv + ne + f]));
                    var r = Centroid(t.VertexEdges[v].Select(e => (V[t.Edges[e].A] + V[t.Edges[e].B]) / 2));
                    pts[v] = (q + r * 2 + V[v] * (n - 3)) / n;
                }
            }
            int EdgePoint(int a, int b) => nv + t.EdgeIndex[Key(a, b)];
            var faces = new List<int[]>();
            for (int f = 0; f < m.Faces.Count; f++)
            {
                var l = m.Faces[f];
                for (int i = 0; i < l.Length; i++)
                {
                    int prev = l[(i + l.Length - 1) % l.Length], following = l[(i + 1) % l.Length];
                    faces.Add(new[] { l[i], EdgePoint(l[i], following), nv + ne + f, EdgePoint(prev, l[i]) });
                }
            }
            next = new HashSet<(int, int)>();
            foreach (var (a, b) in creases.Where(t.EdgeIndex.ContainsKey))
            {
                next.Add(Key(a, EdgePoint(a, b)));
                next.Add(Key(b, EdgePoint(a, b)));
            }
            return new PolyMesh(pts, faces);
        }

        private static int Other(Topology t, int e, int v) => t.Edges[e].A == v ? t.Edges[e].B : t.Edges[e].A;

        private static bool IsCorner(Topology t, int v, int sharp, HashSet<int> corners) =>
            t.VertexFaces[v].Count == 0 || corners.Contains(v) || sharp > 2 || sharp == 2 && t.VertexEdges[v].Count == 2;

        /// <summary>
        /// The limit points of a mesh of quads (one step subdivided): Catmull-Clark's limit stencils.
        /// </summary>
        public static Vec[] Limit(PolyMesh s, HashSet<(int, int)> creases, HashSet<int> corners)
        {
            var t = new Topology(s);
            var V = s.Vertices;
            bool Sharp(int e) => t.EdgeFaces[e].Count != 2 || creases.Contains(Key(t.Edges[e].A, t.Edges[e].B));
            var result = new Vec[V.Count];
            for (int v = 0; v < V.Count; v++)
            {
                var sharp = t.VertexEdges[v].Where(Sharp).ToList();
                int n = t.VertexEdges[v].Count;
                if (IsCorner(t, v, sharp.Count, corners))
                    result[v] = V[v];
                else if (sharp.Count == 2)
                    result[v] = (V[Other(t, sharp[0], v)] + V[v] * 4 + V[Other(t, sharp[1], v)]) / 6;
                else
                {
                    var edges = t.VertexEdges[v].Aggregate(Vec.Zero, (a, e) => a + V[Other(t, e, v)]);
                    var diagonals = t.VertexFaces[v].Aggregate(Vec.Zero, (a, f) => a + V[s.Faces[f][(Array.IndexOf(s.Faces[f], v) + 2) % 4]]);
                    result[v] = (V[v] * (n * n) + edges * 4 + diagonals) / (n * (n + 5));
                }
            }
            return result;
        }

        public static Vec[] LimitPoints(PolyMesh cage, bool smooth, HashSet<(int, int)> creases, HashSet<int> corners)
        {
            var s = Subdivide(cage, smooth, creases, corners, out var next);
            return smooth ? Limit(s, next, corners) : s.Vertices.ToArray();
        }

        /// <summary>
        /// A mesh of the surface; each polygon knows its cage face, its patch (a cage quad, or a corner
        /// of another face) and the patch's (u, v) at its corners.
        /// </summary>
        public sealed class Evaluation
        {
            public PolyMesh Mesh;
            public int[] Label, Patch;
            public (double U, double V)[][] UV;
        }

        private static readonly (double U, double V)[] Unit = { (0, 0), (1, 0), (1, 1), (0, 1) };

        /// <summary>
        /// The surface subdivided until each cage face has at least minSegments spans and, in smooth
        /// mode, the mesh lies within the tolerance of the limit surface; with its reflections.
        /// </summary>
        public Evaluation Evaluate(int minSegments, double tolerance)
        {
            if (minSegments < 1 || tolerance <= 0)
                throw new ArgumentException("A mesh of a T-spline needs at least one segment and a tolerance above zero.");
            var m = MeshEdits.Compact(Cage, out var map);
            var corners = new HashSet<int>(CreasedVertices.Select(v => map[v]));
            var creases = new HashSet<(int, int)>(CreasedEdges.Where(Topo.EdgeIndex.ContainsKey).Select(e => Key(map[e.Item1], map[e.Item2])));
            var e = new Evaluation { Mesh = m, Label = Enumerable.Range(0, m.Faces.Count).ToArray(), UV = new (double, double)[m.Faces.Count][] };
            e.Patch = e.Label.ToArray();
            int patches = m.Faces.Count;
            for (int level = 0; level < 6; level++)
            {
                if (1 << level >= minSegments && !Smooth)
                    break;
                var label = new List<int>();
                var patch = new List<int>();
                var uv = new List<(double, double)[]>();
                for (int f = 0; f < m.Faces.Count; f++)
                {
                    var c = e.UV[f] ?? (m.Faces[f].Length == 4 ? Unit : null);
                    (double, double) Mid((double U, double V) a, (double U, double V) b) => ((a.U + b.U) / 2, (a.V + b.V) / 2);
                    for (int i = 0; i < m.Faces[f].Length; i++)
                    {
                        label.Add(e.Label[f]);
                        patch.Add(c == null ? patches++ : e.Patch[f]);
                        uv.Add(c == null ? Unit : new[] { c[i], Mid(c[i], c[(i + 1) % 4]), Mid(c[0], c[2]), Mid(c[(i + 3) % 4], c[i]) });
                    }
                }
                e.Mesh = m = Subdivide(m, Smooth, creases, corners, out creases);
                (e.Label, e.Patch, e.UV) = (label.ToArray(), patch.ToArray(), uv.ToArray());
                if (!Smooth)
                    continue;
                var limit = Limit(m, creases, corners);
                double deviation = limit.Select((p, i) => p.DistanceTo(m.Vertices[i])).Max();
                e.Mesh = new PolyMesh(limit, m.Faces);
                if (1 << level + 1 >= minSegments && deviation <= tolerance)
                    break;
            }
            var copies = ReflectionList.SelectMany(r => r.Copies()).ToList();
            int n = copies.Count + 1;
            var all = PolyMesh.Append(new[] { e.Mesh }.Concat(copies.Select(e.Mesh.Transform)));
            e.Mesh = WeldReflections ? all.Weld(WeldTolerance) : all;
            e.Label = Enumerable.Range(0, n).SelectMany(c => e.Label.Select(l => l + c * FacesCount)).ToArray();
            e.Patch = Enumerable.Range(0, n).SelectMany(c => e.Patch.Select(p => p + c * patches)).ToArray();
            e.UV = Enumerable.Range(0, n).SelectMany(c => e.UV).ToArray();
            return e;
        }

        public PolyMesh Evaluated(int minSegments, double tolerance) => Evaluate(minSegments, tolerance).Mesh;

        /// <summary>
        /// A closed surface becomes a solid (whose faces are the cage's faces when the topology is to
        /// match, else one face); an open one a polysurface of its patches.
        /// </summary>
        public ITopologyEntity[] ToBRep(bool matchTopology)
        {
            var e = Evaluate(2, 1e-3 * Math.Max(1, Size));
            if (e.Mesh.IsClosed)
                return new ITopologyEntity[] { e.Label.Length != e.Mesh.Faces.Count ? new SolidEntity(e.Mesh) : new SolidEntity(e.Mesh, matchTopology ? e.Label : new int[e.Label.Length]) };
            var parts = e.Patch.Select((p, f) => (p, f)).GroupBy(x => x.p).Select(g => PatchSurface(e, g.Select(x => x.f).ToList())).ToList();
            return new ITopologyEntity[] { parts.Count == 1 ? parts[0] : new PolySurfaceEntity(parts) };
        }

        /// <summary>
        /// The patch's mesh, a regular grid in (u, v), read back bilinearly.
        /// </summary>
        private static SurfaceEntity PatchSurface(Evaluation e, List<int> faces)
        {
            int n = (int)Math.Round(Math.Sqrt(faces.Count));
            var grid = new Dictionary<(int, int), Vec>();
            foreach (var f in faces)
                for (int k = 0; k < 4; k++)
                    grid[((int)Math.Round(e.UV[f][k].U * n), (int)Math.Round(e.UV[f][k].V * n))] = e.Mesh.Vertices[e.Mesh.Faces[f][k]];
            return new FuncSurfaceEntity((u, v) =>
            {
                double x = Math.Clamp(u, 0, 1) * n, y = Math.Clamp(v, 0, 1) * n;
                int i = Math.Min(n - 1, (int)x), j = Math.Min(n - 1, (int)y);
                double s = x - i, t = y - j;
                return grid[(i, j)] * ((1 - s) * (1 - t)) + grid[(i + 1, j)] * (s * (1 - t)) + grid[(i + 1, j + 1)] * (s * t) + grid[(i, j + 1)] * ((1 - s) * t);
            });
        }

        public IMeshEntity ToMesh(int minSegments, double tolerance) => new MeshEntity(Evaluated(minSegments, tolerance));

        /// <summary>
        /// Offsets every vertex along its normal by the distance and joins the two sheets along the border.
        /// </summary>
        public ITSplineSurfaceEntity Thicken(double distance, bool softEdges)
        {
            if (distance == 0)
                throw new ArgumentException("A thickness of zero makes no shell.");
            return Thickened(Cage.Vertices.Select((p, v) => Topo.VertexFaces[v].Count == 0 ? Vec.Zero : NormalAround(Topo.VertexFaces[v]).Normalize() * distance).ToList(), softEdges);
        }

        public ITSplineSurfaceEntity Thicken(IVectorEntity vector, bool softEdges)
        {
            var d = vector.ToVec();
            if (d.IsZero())
                throw new ArgumentException("A zero vector makes no shell.");
            return Thickened(Cage.Vertices.Select(_ => d).ToList(), softEdges);
        }

        private TSplineSurfaceEntity Thickened(List<Vec> offsets, bool softEdges)
        {
            int n = Cage.Vertices.Count;
            var faces = Cage.Faces.Select(f => f.Reverse().ToArray()).Concat(Cage.Faces.Select(f => f.Select(i => i + n).ToArray())).ToList();
            var border = Topo.Edges.Where((e, i) => Topo.EdgeFaces[i].Count == 1).ToList();
            faces.AddRange(border.Select(e => new[] { e.A, e.B, e.B + n, e.A + n }));
            var s = Copy(new PolyMesh(Cage.Vertices.Concat(Cage.Vertices.Select((p, i) => p + offsets[i])), faces));
            s.CreasedVertices.UnionWith(CreasedVertices.Select(v => v + n));
            s.CreasedEdges.UnionWith(CreasedEdges.Select(e => (e.Item1 + n, e.Item2 + n)));
            if (!softEdges)
                s.CreasedEdges.UnionWith(border.SelectMany(e => new[] { Key(e.A, e.B), Key(e.A + n, e.B + n) }));
            return s.Cage.Volume < 0 ? (TSplineSurfaceEntity)s.FlipNormals() : s;
        }
    }
}
