// Stand-in for the geometry kernel, for this library's tests and example.
// Mesh work behind the solids: closed meshes whose polygons carry the id of the B-rep face they
// belong to (a label), curves sampled as polygons, caps, offsets, T-junction repair and ray hits.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GeometryKernel
{
    /// <summary>
    /// Collects labelled polygons, welding their corners; polygons that collapse are dropped.
    /// </summary>
    public class MeshBuilder
    {
        private readonly PolyMesh.Welder welder = new PolyMesh.Welder(1e-9);
        private readonly List<int[]> faces = new List<int[]>();
        private readonly List<int> labels = new List<int>();

        public void Add(int label, IEnumerable<Vec> polygon)
        {
            var loop = new List<int>();
            foreach (var i in polygon.Select(welder.Add))
                if (loop.Count == 0 || loop[^1] != i)
                    loop.Add(i);
            while (loop.Count > 1 && loop[0] == loop[^1])
                loop.RemoveAt(loop.Count - 1);
            if (loop.Distinct().Count() < 3)
                return;
            var corners = loop.Select(i => welder.Points[i]).ToList();
            var n = PolyMesh.NewellNormal(corners);
            if (loop.Count > 3 && Enumerable.Range(0, loop.Count).Any(i => (corners[(i + 1) % loop.Count] - corners[i]).Cross(corners[(i + 2) % loop.Count] - corners[(i + 1) % loop.Count]).Dot(n) < -1e-12))
            {
                foreach (var t in Meshing.Triangulate(corners))
                    Add(label, t);
                return;
            }
            faces.Add(loop.ToArray());
            labels.Add(label);
        }

        /// <summary>
        /// The mesh with its T-junctions closed, its faces turned consistently (and each part outwards where asked).
        /// </summary>
        public (PolyMesh Mesh, int[] Labels) Result(bool outwards)
        {
            return (Meshing.Orient(Meshing.Conform(new PolyMesh(welder.Points, faces)), outwards), labels.ToArray());
        }

        public SolidEntity Build()
        {
            var (mesh, faceLabels) = Result(true);
            return new SolidEntity(mesh, faceLabels);
        }
    }

    public static class Meshing
    {
        public const int Segments = 128;

        public static List<CurveEntity> Parts(CurveEntity curve) => curve is PolyCurveEntity poly ? poly.Segments : new List<CurveEntity> { curve };

        /// <summary>
        /// A curve as points with, for each span to the next point, the index of the piece of the curve it
        /// lies on: lines give their ends (unless all are split evenly), polycurves their pieces in turn,
        /// other curves even samples. A closed curve gives no repeated end point.
        /// </summary>
        public static (List<Vec> Points, List<int> Pieces) Sample(CurveEntity curve, int count = Segments, bool splitLines = false)
        {
            var parts = Parts(curve);
            return Sample(curve, parts.Select(c => c is LineEntity && !splitLines ? 1 : Math.Max(8, count / parts.Count)).ToArray());
        }

        public static (List<Vec> Points, List<int> Pieces) Sample(CurveEntity curve, int[] counts)
        {
            var parts = Parts(curve);
            var points = new List<Vec>();
            var pieces = new List<int>();
            for (int k = 0; k < parts.Count; k++)
            {
                var c = parts[k];
                for (int i = 0; i < counts[k]; i++)
                {
                    var p = c.PointAt(c.T0 + (c.T1 - c.T0) * i / counts[k]);
                    if (points.Count > 0 && p.AlmostEquals(points[^1], 1e-9))
                        continue;
                    points.Add(p);
                    pieces.Add(k);
                }
            }
            var end = parts[^1].PointAt(parts[^1].T1);
            if (!end.AlmostEquals(points[0], 1e-9))
                points.Add(end);
            return (points, pieces);
        }

        /// <summary>
        /// A closed planar curve as a polygon and its plane's normal (the polygon runs counterclockwise about it).
        /// </summary>
        public static (List<Vec> Points, List<int> Pieces, Vec Normal) Profile(CurveEntity curve)
        {
            var (points, pieces) = Sample(curve);
            if (points.Count != pieces.Count)
                throw new ArgumentException("The curve is not closed, so it bounds no solid.");
            var normal = PolyMesh.NewellNormal(points);
            if (normal.IsZero(0.5))
                throw new ArgumentException("The curve encloses no area.");
            var size = PolyMesh.BoundsOf(points);
            if (points.Any(p => Math.Abs((p - points[0]).Dot(normal)) > 1e-6 * Math.Max(1, size.Max.DistanceTo(size.Min))))
                throw new ArgumentException("The curve is not planar.");
            return (points, pieces, normal);
        }

        /// <summary>
        /// A solid through closed sections of equal point counts: each span of the sections' edges with one
        /// piece index becomes one face; the ends are capped unless the sections run round a closed path.
        /// </summary>
        public static SolidEntity Stack(IReadOnlyList<IReadOnlyList<Vec>> sections, IReadOnlyList<int> pieces, bool closedPath)
        {
            var b = new MeshBuilder();
            int n = sections[0].Count, count = sections.Count, capLabel = pieces.Max() + 1;
            for (int k = 0; k + 1 < count || (closedPath && k < count); k++)
            {
                var s = sections[k];
                var t = sections[(k + 1) % count];
                for (int i = 0; i < n; i++)
                {
                    int j = (i + 1) % n;
                    b.Add(pieces[i], new[] { s[i], s[j], t[j], t[i] });
                }
            }
            if (!closedPath)
            {
                b.Add(capLabel, sections[0].Reverse());
                b.Add(capLabel + 1, sections[^1]);
            }
            return b.Build();
        }

        /// <summary>
        /// Surfaces' meshes welded into one, each surface's faces kept apart.
        /// </summary>
        public static (PolyMesh Mesh, int[] Labels) Joined(IEnumerable<SurfaceEntity> surfaces, bool outwards)
        {
            var b = new MeshBuilder();
            int k = 0;
            foreach (var s in surfaces)
            {
                var (mesh, labels) = s.Faceted();
                for (int f = 0; f < mesh.Faces.Count; f++)
                    b.Add(k + labels[f], mesh.Faces[f].Select(i => mesh.Vertices[i]));
                k += labels.Max() + 1;
            }
            return b.Result(outwards);
        }

        /// <summary>
        /// Ear clipping of a planar polygon, in its own winding.
        /// </summary>
        public static List<Vec[]> Triangulate(IReadOnlyList<Vec> polygon)
        {
            var normal = PolyMesh.NewellNormal(polygon);
            var left = Enumerable.Range(0, polygon.Count).ToList();
            var result = new List<Vec[]>();
            while (left.Count > 3)
            {
                int ear = -1;
                for (int k = 0; k < left.Count && ear < 0; k++)
                {
                    Vec a = polygon[left[(k + left.Count - 1) % left.Count]], b = polygon[left[k]], c = polygon[left[(k + 1) % left.Count]];
                    if ((b - a).Cross(c - b).Dot(normal) <= 1e-14)
                        continue;
                    if (!left.Select(i => polygon[i]).Any(p => !p.AlmostEquals(a, 1e-12) && !p.AlmostEquals(b, 1e-12) && !p.AlmostEquals(c, 1e-12) && Inside(p, a, b, c, normal)))
                        ear = k;
                }
                if (ear < 0)
                    ear = 0;
                int prev = (ear + left.Count - 1) % left.Count, next = (ear + 1) % left.Count;
                result.Add(new[] { polygon[left[prev]], polygon[left[ear]], polygon[left[next]] });
                left.RemoveAt(ear);
            }
            result.Add(left.Select(i => polygon[i]).ToArray());
            return result;
        }

        private static bool Inside(Vec p, Vec a, Vec b, Vec c, Vec n)
        {
            return (b - a).Cross(p - a).Dot(n) >= 0 && (c - b).Cross(p - b).Dot(n) >= 0 && (a - c).Cross(p - c).Dot(n) >= 0;
        }

        /// <summary>
        /// Turns faces so that neighbours agree, and, where asked, each part so that it encloses a positive volume.
        /// </summary>
        public static PolyMesh Orient(PolyMesh mesh, bool outwards)
        {
            var faces = mesh.Faces.Select(f => f.ToArray()).ToList();
            var byEdge = new Dictionary<(int, int), List<int>>();
            for (int f = 0; f < faces.Count; f++)
                foreach (var e in Sides(faces[f]))
                {
                    var key = (Math.Min(e.Item1, e.Item2), Math.Max(e.Item1, e.Item2));
                    if (!byEdge.TryGetValue(key, out var list))
                        byEdge[key] = list = new List<int>();
                    list.Add(f);
                }
            var done = new bool[faces.Count];
            for (int seed = 0; seed < faces.Count; seed++)
            {
                if (done[seed])
                    continue;
                var part = new List<int> { seed };
                done[seed] = true;
                for (int k = 0; k < part.Count; k++)
                    foreach (var (a, b) in Sides(faces[part[k]]))
                        foreach (var g in byEdge[(Math.Min(a, b), Math.Max(a, b))])
                        {
                            if (done[g])
                                continue;
                            done[g] = true;
                            if (Sides(faces[g]).Contains((a, b)))
                                Array.Reverse(faces[g]);
                            part.Add(g);
                        }
                var volume = new PolyMesh(mesh.Vertices, part.Select(f => faces[f])).Volume;
                if (outwards && volume < 0)
                    foreach (var f in part)
                        Array.Reverse(faces[f]);
            }
            return new PolyMesh(mesh.Vertices, faces);
        }

        public static IEnumerable<(int, int)> Sides(int[] face)
        {
            for (int i = 0; i < face.Length; i++)
                yield return (face[i], face[(i + 1) % face.Length]);
        }

        /// <summary>
        /// Removes T-junctions: a vertex lying inside an unmatched edge of a face is put into that face.
        /// </summary>
        public static PolyMesh Conform(PolyMesh mesh)
        {
            var used = new HashSet<(int, int)>(mesh.Faces.SelectMany(Sides));
            var open = used.Where(e => !used.Contains((e.Item2, e.Item1))).ToList();
            if (open.Count == 0)
                return mesh;
            var (min, max) = mesh.Bounds;
            double eps = 1e-7 * Math.Max(1, max.DistanceTo(min));
            var candidates = open.SelectMany(e => new[] { e.Item1, e.Item2 }).Distinct().ToList();
            var openSet = new HashSet<(int, int)>(open);
            var faces = mesh.Faces.Select(f =>
            {
                var loop = new List<int>();
                foreach (var (a, b) in Sides(f))
                {
                    loop.Add(a);
                    if (!openSet.Contains((a, b)))
                        continue;
                    Vec p = mesh.Vertices[a], d = mesh.Vertices[b] - p;
                    var inner = candidates.Where(c => c != a && c != b)
                        .Select(c => (c, t: (mesh.Vertices[c] - p).Dot(d) / d.Dot(d)))
                        .Where(x => x.t > 1e-9 && x.t < 1 - 1e-9 && (p + d * x.t).DistanceTo(mesh.Vertices[x.c]) < eps)
                        .OrderBy(x => x.t).Select(x => x.c);
                    loop.AddRange(inner);
                }
                return loop.ToArray();
            });
            return new PolyMesh(mesh.Vertices, faces);
        }

        /// <summary>
        /// Each vertex moved so that it lies the distance off the planes of the faces around it.
        /// </summary>
        public static PolyMesh Offset(PolyMesh mesh, double distance)
        {
            var normals = mesh.Vertices.Select(_ => new List<Vec>()).ToList();
            foreach (var f in mesh.Faces)
            {
                var n = mesh.FaceNormal(f);
                if (!n.IsZero(0.5))
                    foreach (var i in f)
                        if (!normals[i].Any(m => m.Dot(n) > 1 - 1e-9))
                            normals[i].Add(n);
            }
            return new PolyMesh(mesh.Vertices.Select((p, i) => p + Solve(normals[i], distance)), mesh.Faces);
        }

        /// <summary>
        /// The shortest x with n.x = d for every n, in the least-squares sense.
        /// </summary>
        private static Vec Solve(List<Vec> normals, double d)
        {
            if (normals.Count == 0)
                return Vec.Zero;
            Vec c0 = new Vec(1e-12, 0, 0), c1 = new Vec(0, 1e-12, 0), c2 = new Vec(0, 0, 1e-12), b = Vec.Zero;
            foreach (var n in normals)
            {
                c0 += n * n.X;
                c1 += n * n.Y;
                c2 += n * n.Z;
                b += n * d;
            }
            var det = c0.Dot(c1.Cross(c2));
            return new Vec(b.Dot(c1.Cross(c2)), c0.Dot(b.Cross(c2)), c0.Dot(c1.Cross(b))) / det;
        }

        /// <summary>
        /// Labels for a mesh made from others: each polygon takes the label of the nearest polygon of the sources.
        /// </summary>
        public static int[] MapLabels(PolyMesh mesh, IEnumerable<SolidEntity> sources)
        {
            var triangles = new List<(Vec A, Vec B, Vec C, Vec N, (int, int) Key)>();
            int s = 0;
            foreach (var source in sources)
            {
                var labels = source.Labels;
                var m = source.Mesh;
                for (int f = 0; f < m.Faces.Count; f++)
                    for (int i = 1; i + 1 < m.Faces[f].Length; i++)
                    {
                        Vec a = m.Vertices[m.Faces[f][0]], b = m.Vertices[m.Faces[f][i]], c = m.Vertices[m.Faces[f][i + 1]];
                        triangles.Add((a, b, c, PolyMesh.NewellNormal(new[] { a, b, c }), (s, labels[f])));
                    }
                s++;
            }
            var ids = new Dictionary<(int, int), int>();
            var mapped = mesh.Faces.Select(f =>
            {
                var c = f.Aggregate(Vec.Zero, (sum, i) => sum + mesh.Vertices[i]) / f.Length;
                var (best, nearest) = ((0, 0), double.MaxValue);
                foreach (var t in triangles)
                {
                    if (Math.Abs(t.N.Dot(c - t.A)) >= nearest)
                        continue;
                    var d = PolyMesh.ClosestPointOnTriangle(c, t.A, t.B, t.C).DistanceTo(c);
                    if (d < nearest)
                        (best, nearest) = (t.Key, d);
                }
                if (!ids.TryGetValue(best, out var id))
                    ids[best] = id = ids.Count;
                return id;
            }).ToArray();
            var planar = PlanarLabels(mesh);
            var parent = Enumerable.Range(0, ids.Count).ToArray();
            int Find(int i) => parent[i] == i ? i : parent[i] = Find(parent[i]);
            var first = new Dictionary<int, int>();
            for (int f = 0; f < mapped.Length; f++)
                if (!first.TryAdd(planar[f], mapped[f]))
                    parent[Find(mapped[f])] = Find(first[planar[f]]);
            return mapped.Select(Find).ToArray();
        }

        /// <summary>
        /// Labels that join neighbouring polygons lying in one plane.
        /// </summary>
        public static int[] PlanarLabels(PolyMesh mesh)
        {
            var normals = mesh.Faces.Select(mesh.FaceNormal).ToList();
            var owner = new Dictionary<(int, int), int>();
            for (int f = 0; f < mesh.Faces.Count; f++)
                foreach (var e in Sides(mesh.Faces[f]))
                    owner.TryAdd(e, f);
            return Flood(mesh, owner, (g, seed) => normals[g].Dot(normals[seed]) > 1 - 1e-9);
        }

        /// <summary>
        /// Groups of polygons reached from a seed across shared sides (owner: the polygon of each directed side)
        /// through neighbours alike to the seed.
        /// </summary>
        public static int[] Flood(PolyMesh mesh, Dictionary<(int, int), int> owner, Func<int, int, bool> alike)
        {
            var group = Enumerable.Repeat(-1, mesh.Faces.Count).ToArray();
            int next = 0;
            for (int seed = 0; seed < group.Length; seed++)
            {
                if (group[seed] >= 0)
                    continue;
                group[seed] = next;
                var stack = new Stack<int>(new[] { seed });
                while (stack.Count > 0)
                    foreach (var (a, b) in Sides(mesh.Faces[stack.Pop()]))
                        if (owner.TryGetValue((b, a), out var g) && group[g] < 0 && alike(g, seed))
                        {
                            group[g] = next;
                            stack.Push(g);
                        }
                next++;
            }
            return group;
        }
    }
}
