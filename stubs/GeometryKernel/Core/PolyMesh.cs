// Stand-in for the geometry kernel, for this library's tests and example.
// A polygon mesh: vertices and faces (vertex loops, counterclockwise seen from outside). Solids,
// meshes and T-spline cages keep their shape in one; these are the triangle helpers they share.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GeometryKernel
{
    public enum BooleanOp { Union, Difference, Intersection }

    public class PolyMesh
    {
        public PolyMesh(IEnumerable<Vec> vertices, IEnumerable<int[]> faces)
        {
            Vertices = vertices.ToList();
            Faces = faces.Select(f => f.ToArray()).ToList();
            foreach (var f in Faces)
            {
                if (f.Length < 3)
                    throw new ArgumentException("A face needs at least three vertices.");
                if (f.Any(i => i < 0 || i >= Vertices.Count))
                    throw new ArgumentException("A face names a vertex index beyond the " + Vertices.Count + " vertices given.");
            }
        }

        public List<Vec> Vertices { get; }
        public List<int[]> Faces { get; }

        /// <summary>
        /// Each face split into a fan of triangles, as vertex indices.
        /// </summary>
        public IEnumerable<int[]> TriangleIndices()
        {
            foreach (var f in Faces)
                for (int i = 1; i + 1 < f.Length; i++)
                    yield return new[] { f[0], f[i], f[i + 1] };
        }

        public IEnumerable<(Vec A, Vec B, Vec C)> Triangles()
        {
            return TriangleIndices().Select(t => (Vertices[t[0]], Vertices[t[1]], Vertices[t[2]]));
        }

        public double Area => Triangles().Sum(t => (t.B - t.A).Cross(t.C - t.A).Length / 2);

        /// <summary>
        /// Enclosed volume by the divergence theorem; positive for outward-facing faces.
        /// </summary>
        public double Volume => Triangles().Sum(t => t.A.Dot(t.B.Cross(t.C)) / 6);

        /// <summary>
        /// Centroid of the enclosed volume, or of the surface where it encloses none.
        /// </summary>
        public Vec Centroid
        {
            get
            {
                var volume = Volume;
                if (Math.Abs(volume) > 1e-12)
                    return Triangles().Aggregate(Vec.Zero, (s, t) => s + (t.A + t.B + t.C) * (t.A.Dot(t.B.Cross(t.C)) / 24)) / volume;
                var area = Area;
                return Triangles().Aggregate(Vec.Zero, (s, t) => s + (t.A + t.B + t.C) * ((t.B - t.A).Cross(t.C - t.A).Length / 6)) / area;
            }
        }

        /// <summary>
        /// Unit normal of a face (Newell's method).
        /// </summary>
        public Vec FaceNormal(int[] face) => NewellNormal(face.Select(i => Vertices[i]).ToList());

        public static Vec NewellNormal(IReadOnlyList<Vec> polygon)
        {
            var n = Vec.Zero;
            for (int i = 0; i < polygon.Count; i++)
            {
                var a = polygon[i];
                var b = polygon[(i + 1) % polygon.Count];
                n += new Vec((a.Y - b.Y) * (a.Z + b.Z), (a.Z - b.Z) * (a.X + b.X), (a.X - b.X) * (a.Y + b.Y));
            }
            return n.IsZero(1e-15) ? Vec.Zero : n.Normalize();
        }

        public (Vec Min, Vec Max) Bounds => BoundsOf(Vertices);

        public static (Vec Min, Vec Max) BoundsOf(IEnumerable<Vec> points)
        {
            var list = points.ToList();
            return (new Vec(list.Min(p => p.X), list.Min(p => p.Y), list.Min(p => p.Z)),
                    new Vec(list.Max(p => p.X), list.Max(p => p.Y), list.Max(p => p.Z)));
        }

        /// <summary>
        /// The mesh moved by a transform; faces are turned over where it mirrors.
        /// </summary>
        public PolyMesh Transform(Xform x)
        {
            var flip = x.Determinant < 0;
            return new PolyMesh(Vertices.Select(x.Apply), flip ? Faces.Select(f => f.Reverse().ToArray()) : Faces);
        }

        public PolyMesh Reversed() => new PolyMesh(Vertices, Faces.Select(f => f.Reverse().ToArray()));

        public static PolyMesh Append(IEnumerable<PolyMesh> meshes)
        {
            var vertices = new List<Vec>();
            var faces = new List<int[]>();
            foreach (var m in meshes)
            {
                int offset = vertices.Count;
                vertices.AddRange(m.Vertices);
                faces.AddRange(m.Faces.Select(f => f.Select(i => i + offset).ToArray()));
            }
            return new PolyMesh(vertices, faces);
        }

        /// <summary>
        /// Merges vertices closer than the tolerance and drops faces that collapse.
        /// </summary>
        public PolyMesh Weld(double tolerance = 1e-9)
        {
            var welder = new Welder(tolerance);
            var map = Vertices.Select(welder.Add).ToArray();
            return new PolyMesh(welder.Points, Collapsed(Faces, i => map[i]));
        }

        /// <summary>
        /// The faces with each vertex mapped, less the corners that repeat and the faces left with fewer than three.
        /// </summary>
        public static List<int[]> Collapsed(IEnumerable<int[]> faces, Func<int, int> map)
        {
            var result = new List<int[]>();
            foreach (var f in faces)
            {
                var loop = new List<int>();
                foreach (var i in f.Select(map))
                    if (loop.Count == 0 || loop[^1] != i)
                        loop.Add(i);
                while (loop.Count > 1 && loop[0] == loop[^1])
                    loop.RemoveAt(loop.Count - 1);
                if (loop.Distinct().Count() >= 3)
                    result.Add(loop.ToArray());
            }
            return result;
        }

        /// <summary>
        /// The undirected edges, each once, as vertex index pairs (smaller first).
        /// </summary>
        public List<(int, int)> Edges()
        {
            var edges = new List<(int, int)>();
            var seen = new HashSet<(int, int)>();
            foreach (var f in Faces)
                for (int i = 0; i < f.Length; i++)
                {
                    var e = (Math.Min(f[i], f[(i + 1) % f.Length]), Math.Max(f[i], f[(i + 1) % f.Length]));
                    if (seen.Add(e))
                        edges.Add(e);
                }
            return edges;
        }

        /// <summary>
        /// How many faces use each undirected edge.
        /// </summary>
        public Dictionary<(int, int), int> EdgeUse()
        {
            var use = new Dictionary<(int, int), int>();
            foreach (var f in Faces)
                for (int i = 0; i < f.Length; i++)
                {
                    var e = (Math.Min(f[i], f[(i + 1) % f.Length]), Math.Max(f[i], f[(i + 1) % f.Length]));
                    use[e] = use.TryGetValue(e, out var n) ? n + 1 : 1;
                }
            return use;
        }

        /// <summary>
        /// Closed when every edge is shared by exactly two faces.
        /// </summary>
        public bool IsClosed => Faces.Count > 0 && EdgeUse().Values.All(n => n == 2);

        /// <summary>
        /// The parts of the mesh whose faces are joined through shared vertices.
        /// </summary>
        public List<PolyMesh> Components()
        {
            var parent = Enumerable.Range(0, Vertices.Count).ToArray();
            int Find(int i) => parent[i] == i ? i : parent[i] = Find(parent[i]);
            foreach (var f in Faces)
                foreach (var i in f)
                    parent[Find(i)] = Find(f[0]);
            return Faces.GroupBy(f => Find(f[0])).Select(g =>
            {
                var used = g.SelectMany(f => f).Distinct().ToList();
                var index = used.Select((v, k) => (v, k)).ToDictionary(p => p.v, p => p.k);
                return new PolyMesh(used.Select(i => Vertices[i]), g.Select(f => f.Select(i => index[i]).ToArray()));
            }).ToList();
        }

        /// <summary>
        /// Generalised winding number of the mesh about a point: about 1 inside a closed mesh, 0 outside.
        /// </summary>
        public double WindingNumber(Vec p)
        {
            double total = 0;
            foreach (var (A, B, C) in Triangles())
            {
                Vec a = A - p, b = B - p, c = C - p;
                double la = a.Length, lb = b.Length, lc = c.Length;
                double det = a.Dot(b.Cross(c));
                double div = la * lb * lc + a.Dot(b) * lc + a.Dot(c) * lb + b.Dot(c) * la;
                total += 2 * Math.Atan2(det, div);
            }
            return total / (4 * Math.PI);
        }

        public bool Contains(Vec p) => Math.Abs(WindingNumber(p)) > 0.5;

        public Vec ClosestPoint(Vec p)
        {
            var best = Vec.Zero;
            var bestDistance = double.MaxValue;
            foreach (var (A, B, C) in Triangles())
            {
                var q = ClosestPointOnTriangle(p, A, B, C);
                var d = q.DistanceTo(p);
                if (d < bestDistance)
                {
                    bestDistance = d;
                    best = q;
                }
            }
            return best;
        }

        /// <summary>
        /// The nearest point where the ray from the origin along the direction meets the mesh, if any.
        /// </summary>
        public Vec? RayHit(Vec origin, Vec direction)
        {
            double best = double.MaxValue;
            foreach (var (a, b, c) in Triangles())
            {
                Vec e1 = b - a, e2 = c - a, p = direction.Cross(e2);
                var det = e1.Dot(p);
                if (Math.Abs(det) < 1e-15)
                    continue;
                Vec s = origin - a, q = s.Cross(e1);
                double u = s.Dot(p) / det, v = direction.Dot(q) / det, t = e2.Dot(q) / det;
                if (u >= -1e-12 && v >= -1e-12 && u + v <= 1 + 1e-12 && t >= -1e-12 && t < best)
                    best = t;
            }
            return best < double.MaxValue ? origin + direction * best : null;
        }

        public static Vec ClosestPointOnTriangle(Vec p, Vec a, Vec b, Vec c)
        {
            Vec ab = b - a, ac = c - a, ap = p - a;
            double d1 = ab.Dot(ap), d2 = ac.Dot(ap);
            if (d1 <= 0 && d2 <= 0) return a;
            Vec bp = p - b;
            double d3 = ab.Dot(bp), d4 = ac.Dot(bp);
            if (d3 >= 0 && d4 <= d3) return b;
            double vc = d1 * d4 - d3 * d2;
            if (vc <= 0 && d1 >= 0 && d3 <= 0) return a + ab * (d1 / (d1 - d3));
            Vec cp = p - c;
            double d5 = ab.Dot(cp), d6 = ac.Dot(cp);
            if (d6 >= 0 && d5 <= d6) return c;
            double vb = d5 * d2 - d1 * d6;
            if (vb <= 0 && d2 >= 0 && d6 <= 0) return a + ac * (d2 / (d2 - d6));
            double va = d3 * d6 - d5 * d4;
            if (va <= 0 && d4 - d3 >= 0 && d5 - d6 >= 0) return b + (c - b) * ((d4 - d3) / ((d4 - d3) + (d5 - d6)));
            double denom = 1 / (va + vb + vc);
            return a + ab * (vb * denom) + ac * (vc * denom);
        }

        /// <summary>
        /// Boolean of two closed meshes: each operand's triangles are split by the planes of the
        /// other's faces that they meet, and the pieces outside or inside the other are kept.
        /// </summary>
        public static PolyMesh Boolean(PolyMesh a, PolyMesh b, BooleanOp op)
        {
            var (min, max) = BoundsOf(a.Vertices.Concat(b.Vertices));
            double eps = 1e-7 * Math.Max(max.DistanceTo(min), 1e-9);
            var pieces = new List<List<Vec>>();
            // Keep A's pieces outside B (union, difference) or inside it (intersection); B's pieces
            // outside A (union) or inside it (difference, turned over; intersection). The sign
            // nudges a piece of A that lies on B's boundary to the side its case needs; a piece of B
            // on A's boundary is kept only where both its sides pass (nudge 0), so that faces the
            // operands share are kept once and faces where they touch are dropped.
            bool keepAInside = op == BooleanOp.Intersection;
            bool keepBInside = op != BooleanOp.Union;
            pieces.AddRange(Classified(a, b, keepAInside, op == BooleanOp.Union ? 1 : -1, eps, false));
            pieces.AddRange(Classified(b, a, keepBInside, 0, eps, op == BooleanOp.Difference));
            var welder = new Welder(eps * 10);
            var faces = pieces.Select(poly => poly.Select(welder.Add).ToArray()).ToList();
            return new PolyMesh(welder.Points, faces.Where(f => f.Distinct().Count() >= 3)).Weld(eps * 10);
        }

        public static IEnumerable<List<Vec>> Classified(PolyMesh mesh, PolyMesh other, bool keepInside, int nudge, double eps, bool turnOver)
        {
            var otherFaces = other.Faces.Select(f =>
            {
                var pts = f.Select(i => other.Vertices[i]).ToList();
                var n = NewellNormal(pts);
                return (Bounds: BoundsOf(pts), Normal: n, Offset: n.Dot(pts[0]));
            }).Where(f => !f.Normal.IsZero(0.5)).ToList();
            foreach (var (A, B, C) in mesh.Triangles())
            {
                var normal = (B - A).Cross(C - A);
                if (normal.IsZero(1e-15))
                    continue;
                normal = normal.Normalize();
                var current = new List<List<Vec>> { new List<Vec> { A, B, C } };
                var (tmin, tmax) = BoundsOf(new[] { A, B, C });
                foreach (var f in otherFaces)
                {
                    if (f.Bounds.Min.X > tmax.X + eps || f.Bounds.Max.X < tmin.X - eps ||
                        f.Bounds.Min.Y > tmax.Y + eps || f.Bounds.Max.Y < tmin.Y - eps ||
                        f.Bounds.Min.Z > tmax.Z + eps || f.Bounds.Max.Z < tmin.Z - eps)
                        continue;
                    var next = new List<List<Vec>>();
                    foreach (var piece in current)
                        next.AddRange(SplitByPlane(piece, f.Normal, f.Offset, eps));
                    current = next;
                }
                foreach (var piece in current)
                {
                    var centre = piece.Aggregate(Vec.Zero, (s, p) => s + p) / piece.Count;
                    var off = normal * (eps * 10);
                    if (nudge != 0 ? other.Contains(centre + off * nudge) == keepInside
                        : other.Contains(centre + off) == keepInside && other.Contains(centre - off) == keepInside)
                    {
                        if (turnOver)
                            piece.Reverse();
                        yield return piece;
                    }
                }
            }
        }

        /// <summary>
        /// Splits a convex polygon by a plane into the parts on either side (one part if it does not cross).
        /// </summary>
        public static IEnumerable<List<Vec>> SplitByPlane(List<Vec> polygon, Vec normal, double offset, double eps)
        {
            var d = polygon.Select(p => normal.Dot(p) - offset).ToList();
            if (d.All(x => x >= -eps) || d.All(x => x <= eps))
            {
                yield return polygon;
                yield break;
            }
            var front = new List<Vec>();
            var back = new List<Vec>();
            for (int i = 0; i < polygon.Count; i++)
            {
                int j = (i + 1) % polygon.Count;
                Vec p = polygon[i], q = polygon[j];
                double dp = d[i], dq = d[j];
                if (dp >= -eps) front.Add(p);
                if (dp <= eps) back.Add(p);
                if ((dp > eps && dq < -eps) || (dp < -eps && dq > eps))
                {
                    var x = p + (q - p) * (dp / (dp - dq));
                    front.Add(x);
                    back.Add(x);
                }
            }
            if (front.Count >= 3) yield return front;
            if (back.Count >= 3) yield return back;
        }

        /// <summary>
        /// Gives one index to points that lie within the tolerance of each other.
        /// </summary>
        public class Welder
        {
            private readonly double tolerance;
            private readonly Dictionary<(long, long, long), List<int>> cells = new Dictionary<(long, long, long), List<int>>();

            public Welder(double tolerance)
            {
                this.tolerance = tolerance;
            }

            public List<Vec> Points { get; } = new List<Vec>();

            public int Add(Vec p)
            {
                var key = ((long)Math.Floor(p.X / tolerance), (long)Math.Floor(p.Y / tolerance), (long)Math.Floor(p.Z / tolerance));
                for (long dx = -1; dx <= 1; dx++)
                    for (long dy = -1; dy <= 1; dy++)
                        for (long dz = -1; dz <= 1; dz++)
                            if (cells.TryGetValue((key.Item1 + dx, key.Item2 + dy, key.Item3 + dz), out var list))
                                foreach (var i in list)
                                    if (Points[i].DistanceTo(p) <= tolerance)
                                        return i;
                if (!cells.TryGetValue(key, out var cell))
                    cells[key] = cell = new List<int>();
                cell.Add(Points.Count);
                Points.Add(p);
                return Points.Count - 1;
            }
        }
    }
}
