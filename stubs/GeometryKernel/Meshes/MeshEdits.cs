// Stand-in for the geometry kernel, for this library's tests and example.
// Mesh edits beyond the shared PolyMesh: repair, hole filling, offsets and shells, supports,
// decimation, refinement, smoothing, and cuts and sections by a plane.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GeometryKernel
{
    public static class MeshEdits
    {
        private static (int, int) Key(int a, int b) => (Math.Min(a, b), Math.Max(a, b));

        private static IEnumerable<(int A, int B)> Sides(int[] f) => f.Select((a, i) => (a, f[(i + 1) % f.Length]));

        /// <summary>
        /// Welds coincident vertices, drops faces without area and repeated faces, and turns faces
        /// so that neighbours agree and closed meshes face outward.
        /// </summary>
        public static PolyMesh Repair(PolyMesh m)
        {
            m = MeshShapes.Welded(m);
            var seen = new HashSet<string>();
            var faces = m.Faces.Where(f => !m.FaceNormal(f).IsZero(0.5) && seen.Add(string.Join(",", f.OrderBy(i => i)))).ToList();
            return Oriented(new PolyMesh(m.Vertices, faces));
        }

        /// <summary>
        /// Faces turned so that neighbours agree, each closed piece facing outward.
        /// </summary>
        public static PolyMesh Oriented(PolyMesh m)
        {
            var faces = m.Faces.Select(f => f.ToArray()).ToList();
            var byEdge = new Dictionary<(int, int), List<int>>();
            for (int i = 0; i < faces.Count; i++)
                foreach (var (a, b) in Sides(faces[i]))
                {
                    if (!byEdge.TryGetValue(Key(a, b), out var list))
                        byEdge[Key(a, b)] = list = new List<int>();
                    list.Add(i);
                }
            var done = new bool[faces.Count];
            for (int seed = 0; seed < faces.Count; seed++)
            {
                if (done[seed])
                    continue;
                done[seed] = true;
                var part = new List<int> { seed };
                for (int k = 0; k < part.Count; k++)
                    foreach (var (a, b) in Sides(faces[part[k]]))
                        foreach (var g in byEdge[Key(a, b)].Where(g => !done[g]))
                        {
                            if (Sides(faces[g]).Contains((a, b)))
                                Array.Reverse(faces[g]);
                            done[g] = true;
                            part.Add(g);
                        }
                var piece = new PolyMesh(m.Vertices, part.Select(i => faces[i]));
                if (piece.IsClosed && piece.Volume < 0)
                    part.ForEach(i => Array.Reverse(faces[i]));
            }
            return new PolyMesh(m.Vertices, faces);
        }

        /// <summary>
        /// Joins each open-edge vertex to an earlier open-edge vertex within a tenth of the mean edge length.
        /// </summary>
        public static PolyMesh CloseCracks(PolyMesh m)
        {
            var edges = m.Edges();
            if (edges.Count == 0)
                return m;
            double gap = 0.1 * edges.Average(e => m.Vertices[e.Item1].DistanceTo(m.Vertices[e.Item2]));
            var open = m.EdgeUse().Where(e => e.Value == 1).SelectMany(e => new[] { e.Key.Item1, e.Key.Item2 }).Distinct().OrderBy(i => i).ToList();
            var vertices = m.Vertices.ToList();
            var kept = new List<int>();
            foreach (var i in open)
            {
                var near = kept.Where(j => vertices[j].DistanceTo(vertices[i]) < gap).ToList();
                if (near.Count > 0)
                    vertices[i] = vertices[near[0]];
                else
                    kept.Add(i);
            }
            return Repair(new PolyMesh(vertices, m.Faces));
        }

        /// <summary>
        /// Closes each loop of open edges with a fan of triangles about its centroid.
        /// </summary>
        public static PolyMesh CapHoles(PolyMesh m)
        {
            var use = m.EdgeUse();
            var next = new Dictionary<int, int>();
            foreach (var f in m.Faces)
                foreach (var (a, b) in Sides(f))
                    if (use[Key(a, b)] == 1)
                        next[a] = b;
            var vertices = m.Vertices.ToList();
            var faces = m.Faces.ToList();
            while (next.Count > 0)
            {
                var loop = new List<int> { next.Keys.First() };
                while (next.TryGetValue(loop[^1], out var b) && b != loop[0] && !loop.Contains(b))
                    loop.Add(b);
                foreach (var i in loop)
                    next.Remove(i);
                if (loop.Count < 3)
                    continue;
                vertices.Add(loop.Aggregate(Vec.Zero, (s, i) => s + vertices[i]) / loop.Count);
                for (int i = 0; i < loop.Count; i++)
                    faces.Add(new[] { vertices.Count - 1, loop[(i + 1) % loop.Count], loop[i] });
            }
            return new PolyMesh(vertices, faces);
        }

        /// <summary>
        /// Each vertex moved so that the planes of its faces move by the distance along their normals
        /// (least squares, over the directions those normals span).
        /// </summary>
        public static PolyMesh Offset(PolyMesh m, double distance)
        {
            var normals = m.Vertices.Select(_ => new List<Vec>()).ToList();
            foreach (var f in m.Faces)
            {
                var n = m.FaceNormal(f);
                foreach (var i in f)
                    if (!normals[i].Any(o => o.AlmostEquals(n)))
                        normals[i].Add(n);
            }
            return new PolyMesh(m.Vertices.Select((p, i) =>
            {
                var b = normals[i].Aggregate(Vec.Zero, (s, n) => s + n * distance);
                var (values, vectors) = PlaneEntity.SymmetricEigen(PlaneEntity.Scatter(normals[i]));
                return p + Enumerable.Range(0, 3).Where(k => values[k] > 1e-9).Aggregate(Vec.Zero, (s, k) => s + vectors[k] * (vectors[k].Dot(b) / values[k]));
            }), m.Faces);
        }

        /// <summary>
        /// The wall between the closed mesh and its inward offset, with spherical holes through the
        /// wall at the centres of the lowest faces, their spheres finer as the mesh resolution grows (level 2 at 128).
        /// </summary>
        public static PolyMesh Hollow(PolyMesh m, int holeCount, double holeRadius, double wallThickness, double meshResolution)
        {
            if (!m.IsClosed)
                throw new InvalidOperationException("Only a closed mesh can be hollowed.");
            if (holeCount < 0)
                throw new ArgumentException("A number of holes cannot be negative.");
            MeshShapes.Positive(wallThickness, meshResolution);
            var inner = Offset(m, -wallThickness);
            if (inner.Volume <= 0 || inner.Volume >= m.Volume)
                throw new ArgumentException("The wall is too thick for the mesh.");
            var shell = PolyMesh.Append(new[] { m, inner.Reversed() });
            foreach (var f in m.Faces.OrderBy(f => Centre(m, f).Z).ThenBy(f => Centre(m, f).X).ThenBy(f => Centre(m, f).Y).Take(holeCount))
            {
                var sphere = MeshShapes.Icosphere(Centre(m, f) - m.FaceNormal(f) * (wallThickness / 2), holeRadius, Math.Clamp((int)Math.Log2(meshResolution / 32), 0, 3));
                shell = MeshShapes.Fanned(PolyMesh.Boolean(shell, sphere, BooleanOp.Difference));
            }
            return shell;
        }

        private static Vec Centre(PolyMesh m, int[] f) => f.Aggregate(Vec.Zero, (s, i) => s + m.Vertices[i]) / f.Length;

        /// <summary>
        /// Under each triangle that faces down more steeply than 45 degrees above the mesh's lowest
        /// level, a base stand, a post and a tapering tip that reaches the triangle's centroid.
        /// </summary>
        public static PolyMesh Supports(PolyMesh m, double baseHeight, double baseDiameter, double postDiameter, double tipHeight, double tipDiameter)
        {
            MeshShapes.Positive(baseHeight, baseDiameter, postDiameter, tipHeight, tipDiameter);
            double floor = m.Bounds.Min.Z, eps = 1e-9 * Math.Max(1, m.Bounds.Max.DistanceTo(m.Bounds.Min));
            var parts = new List<PolyMesh> { m };
            foreach (var (A, B, C) in m.Triangles())
            {
                var n = PolyMesh.NewellNormal(new[] { A, B, C });
                if (n.Z > -Math.Sqrt(0.5) || Math.Min(A.Z, Math.Min(B.Z, C.Z)) <= floor + eps)
                    continue;
                var top = (A + B + C) / 3;
                var foot = new Vec(top.X, top.Y, floor);
                double postStart = floor + baseHeight, tipStart = Math.Max(postStart, top.Z - tipHeight);
                if (top.Z <= postStart)
                    continue;
                parts.Add(MeshShapes.Cone(foot, baseDiameter / 2, baseDiameter / 2, baseHeight, 16, true));
                if (tipStart > postStart)
                    parts.Add(MeshShapes.Cone(foot + Vec.UnitZ * baseHeight, postDiameter / 2, postDiameter / 2, tipStart - postStart, 16, true));
                parts.Add(MeshShapes.Cone(new Vec(top.X, top.Y, tipStart), postDiameter / 2, tipDiameter / 2, top.Z - tipStart, 16, true));
            }
            return PolyMesh.Append(parts);
        }

        /// <summary>
        /// Collapses the shortest edge into its midpoint until no more than the target number of triangles remain.
        /// </summary>
        public static PolyMesh Reduce(PolyMesh m, double triangleCount)
        {
            if (triangleCount < 1)
                throw new ArgumentException("The target number of triangles must be at least one.");
            var v = m.Vertices.ToList();
            var tris = m.TriangleIndices().ToList();
            while (tris.Count > triangleCount)
            {
                var (a, b) = TriangleEdges(tris).OrderBy(e => v[e.Item1].DistanceTo(v[e.Item2])).First();
                v[a] = (v[a] + v[b]) / 2;
                tris = tris.Select(t => t.Select(i => i == b ? a : i).ToArray()).Where(t => t.Distinct().Count() == 3).ToList();
            }
            return Compact(new PolyMesh(v, tris), out _);
        }

        /// <summary>
        /// Splits every edge longer than 4/3 of the mesh's mean edge length at its midpoint, in each
        /// triangle that uses it, until none is left.
        /// </summary>
        public static PolyMesh Remesh(PolyMesh m)
        {
            var v = m.Vertices.ToList();
            var tris = m.TriangleIndices().ToList();
            if (tris.Count == 0)
                return m;
            double Length((int, int) e) => v[e.Item1].DistanceTo(v[e.Item2]);
            double limit = 4.0 / 3 * TriangleEdges(tris).Average(Length);
            while (true)
            {
                var (a, b) = TriangleEdges(tris).OrderByDescending(Length).First();
                if (Length((a, b)) <= limit)
                    break;
                v.Add((v[a] + v[b]) / 2);
                int mid = v.Count - 1;
                tris = tris.SelectMany(t =>
                {
                    int i = Array.FindIndex(t, x => x == a || x == b);
                    if (i < 0 || !t.Contains(a) || !t.Contains(b))
                        return new[] { t };
                    if (!(t[(i + 1) % 3] == a || t[(i + 1) % 3] == b))
                        i = (i + 2) % 3;
                    int x = t[i], y = t[(i + 1) % 3], c = t[(i + 2) % 3];
                    return new[] { new[] { x, mid, c }, new[] { mid, y, c } };
                }).ToList();
            }
            return new PolyMesh(v, tris);
        }

        private static List<(int, int)> TriangleEdges(List<int[]> tris) => tris.SelectMany(t => Sides(t).Select(s => Key(s.A, s.B))).Distinct().ToList();

        /// <summary>
        /// The mesh without the vertices that no face uses.
        /// </summary>
        public static PolyMesh Compact(PolyMesh m, out int[] map)
        {
            var used = m.Faces.SelectMany(f => f).Distinct().OrderBy(i => i).ToList();
            var index = new int[m.Vertices.Count];
            for (int k = 0; k < used.Count; k++)
                index[used[k]] = k;
            map = index;
            return new PolyMesh(used.Select(i => m.Vertices[i]), m.Faces.Select(f => f.Select(i => index[i]).ToArray()));
        }

        /// <summary>
        /// HC-Laplacian smoothing (Laplacian steps pushed back towards the previous and original
        /// positions), a number of passes.
        /// </summary>
        public static PolyMesh Smooth(PolyMesh m, double passes)
        {
            if (passes < 0)
                throw new ArgumentException("A number of smoothing passes cannot be negative.");
            const double alpha = 0, beta = 0.5;
            var near = m.Vertices.Select(_ => new List<int>()).ToList();
            foreach (var (a, b) in m.Edges())
            {
                near[a].Add(b);
                near[b].Add(a);
            }
            var o = m.Vertices.ToArray();
            var q = o.ToArray();
            Vec Mean(IList<Vec> x, int i) => near[i].Count == 0 ? x[i] : near[i].Aggregate(Vec.Zero, (s, j) => s + x[j]) / near[i].Count;
            for (int pass = 0; pass < (int)passes; pass++)
            {
                var p = q.Select((_, i) => Mean(q, i)).ToArray();
                var d = p.Select((pi, i) => pi - (o[i] * alpha + q[i] * (1 - alpha))).ToArray();
                q = p.Select((pi, i) => pi - (d[i] * beta + Mean(d, i) * (1 - beta))).ToArray();
            }
            return new PolyMesh(q, m.Faces);
        }

        /// <summary>
        /// The part of the mesh behind the plane (away from its normal); closed by caps over the cut when asked.
        /// </summary>
        public static PolyMesh PlaneCut(PolyMesh m, PlaneEntity plane, bool makeSolid)
        {
            var (eps, offset) = PlaneData(m, plane);
            var welder = new PolyMesh.Welder(eps * 10);
            var faces = new List<int[]>();
            foreach (var f in m.Faces)
                foreach (var piece in PolyMesh.SplitByPlane(f.Select(i => m.Vertices[i]).ToList(), plane.Normal, offset, eps))
                    if (plane.Normal.Dot(piece.Aggregate(Vec.Zero, (s, p) => s + p) / piece.Count) - offset < 0)
                        faces.Add(piece.Select(welder.Add).ToArray());
            var cut = MeshShapes.Fanned(new PolyMesh(welder.Points, faces).Weld(eps * 10));
            return makeSolid ? CapHoles(cut) : cut;
        }

        private static (double Eps, double Offset) PlaneData(PolyMesh m, PlaneEntity plane)
        {
            var (min, max) = m.Vertices.Count == 0 ? (Vec.Zero, Vec.Zero) : m.Bounds;
            return (1e-9 * Math.Max(1, max.DistanceTo(min)), plane.Normal.Dot(plane.Origin));
        }

        /// <summary>
        /// Where the plane crosses the faces, as chains of segments, open chains first.
        /// </summary>
        public static List<List<(Vec, Vec)>> Sections(PolyMesh m, PlaneEntity plane)
        {
            var (eps, offset) = PlaneData(m, plane);
            var welder = new PolyMesh.Welder(eps * 10);
            var segments = new HashSet<(int, int)>();
            foreach (var f in m.Faces)
            {
                var points = new List<int>();
                for (int i = 0; i < f.Length; i++)
                {
                    Vec p = m.Vertices[f[i]], q = m.Vertices[f[(i + 1) % f.Length]];
                    double dp = plane.Normal.Dot(p) - offset, dq = plane.Normal.Dot(q) - offset;
                    if (Math.Abs(dp) <= eps)
                        points.Add(welder.Add(p));
                    else if ((dp > eps && dq < -eps) || (dp < -eps && dq > eps))
                        points.Add(welder.Add(p + (q - p) * (dp / (dp - dq))));
                }
                points = points.Distinct().ToList();
                if (points.Count == 2)
                    segments.Add(Key(points[0], points[1]));
            }
            var links = new Dictionary<int, List<int>>();
            foreach (var (a, b) in segments)
            {
                (links.TryGetValue(a, out var la) ? la : links[a] = new List<int>()).Add(b);
                (links.TryGetValue(b, out var lb) ? lb : links[b] = new List<int>()).Add(a);
            }
            var chains = new List<List<(Vec, Vec)>>();
            var starts = links.Keys.OrderBy(k => links[k].Count == 1 ? 0 : 1).ToList();
            foreach (var start in starts)
            {
                var chain = new List<(Vec, Vec)>();
                int at = start;
                while (links[at].Count > 0)
                {
                    int to = links[at][0];
                    links[at].Remove(to);
                    links[to].Remove(at);
                    chain.Add((welder.Points[at], welder.Points[to]));
                    at = to;
                }
                if (chain.Count > 0)
                    chains.Add(chain);
            }
            return chains;
        }

        /// <summary>
        /// The first point where the ray from the point along the direction meets a triangle.
        /// </summary>
        public static Vec Project(PolyMesh m, Vec point, Vec direction)
        {
            return m.RayHit(point, direction.Normalize()) ??
                throw new InvalidOperationException("The point projected along the direction does not meet the mesh.");
        }
    }
}
