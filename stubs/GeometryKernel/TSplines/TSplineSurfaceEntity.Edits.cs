// Stand-in for the geometry kernel, for this library's tests and example.
// Edits of a T-spline cage. Each works on a copy and returns it; the vertices, edges and faces it is
// given must be parts of this surface.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.DesignScript.Interfaces;

namespace GeometryKernel
{
    public partial class TSplineSurfaceEntity
    {
        private int[] Own<T>(T[] parts, string what) where T : class
        {
            if (parts == null || parts.Length == 0)
                throw new ArgumentException("No " + what + " was given to edit.");
            return parts.Select(p => p is TSplinePart part && part.Owner == this ? part.Index
                : throw new ArgumentException("A " + what + " given belongs to another T-spline surface.")).ToArray();
        }

        private int[] Vs(ITSplineVertexEntity[] vertices) => Own(vertices, "vertex");
        private int[] Fs(ITSplineFaceEntity[] faces) => Own(faces, "face");
        private List<(int A, int B)> Es(ITSplineEdgeEntity[] edges) => Own(edges, "edge").Select(e => Topo.Edges[e]).ToList();
        private Vec P(int v) => Cage.Vertices[v];
        private double Size => Cage.Bounds.Max.DistanceTo(Cage.Bounds.Min);

        private TSplineSurfaceEntity Edit(Action<TSplineSurfaceEntity> change)
        {
            var s = Copy();
            change(s);
            return s;
        }

        private static IEnumerable<(int A, int B)> Sides(int[] loop) => loop.Select((v, i) => (v, loop[(i + 1) % loop.Length]));
        private static int Next(int[] loop, int v) => loop[(Array.IndexOf(loop, v) + 1) % loop.Length];
        private static int Prev(int[] loop, int v) => loop[(Array.IndexOf(loop, v) + loop.Length - 1) % loop.Length];
        private static int[] From(int[] loop, int v) => loop.Skip(Array.IndexOf(loop, v)).Concat(loop.Take(Array.IndexOf(loop, v))).ToArray();

        private Vec VertexNormal(int v) => NormalAround(Topo.VertexFaces[v]).Normalize();

        /// <summary>
        /// The edges as one chain of vertices, in the way the edges run.
        /// </summary>
        private static (List<int> Loop, bool Closed) Chain(IEnumerable<(int A, int B)> directed)
        {
            var next = new Dictionary<int, int>();
            foreach (var (a, b) in directed)
                if (!next.TryAdd(a, b))
                    throw new ArgumentException("The edges do not make one chain.");
            int start = next.Keys.Where(k => !next.ContainsValue(k)).DefaultIfEmpty(next.Keys.First()).First();
            var loop = new List<int> { start };
            while (next.TryGetValue(loop[^1], out var n) && n != start && loop.Count <= next.Count)
                loop.Add(n);
            bool closed = next.TryGetValue(loop[^1], out var last) && last == start;
            if (loop.Count - (closed ? 0 : 1) != next.Count)
                throw new ArgumentException("The edges do not make one chain.");
            return (loop, closed);
        }

        public ITSplineSurfaceEntity CreaseEdges(ITSplineEdgeEntity[] edges) => Edit(s => s.CreasedEdges.UnionWith(Es(edges).Select(e => Key(e.A, e.B))));
        public ITSplineSurfaceEntity UncreaseEdges(ITSplineEdgeEntity[] edges) => Edit(s => s.CreasedEdges.ExceptWith(Es(edges).Select(e => Key(e.A, e.B))));
        public ITSplineSurfaceEntity CreaseVertices(ITSplineVertexEntity[] vertices) => Edit(s => s.CreasedVertices.UnionWith(Vs(vertices)));
        public ITSplineSurfaceEntity UncreaseVertices(ITSplineVertexEntity[] vertices) => Edit(s => s.CreasedVertices.ExceptWith(Vs(vertices)));
        public ITSplineSurfaceEntity EnableSmoothMode(bool enable) => Copy(smooth: enable);

        /// <summary>
        /// Each vertex in the map becomes the one it maps to; faces lose the corners that repeat.
        /// </summary>
        private TSplineSurfaceEntity Merged(Dictionary<int, int> map, Dictionary<int, Vec> at, bool keepCreases)
        {
            int M(int v) => map.TryGetValue(v, out var t) ? t : v;
            var points = Cage.Vertices.ToList();
            foreach (var (v, p) in at)
                points[v] = p;
            var s = Copy(new PolyMesh(points, PolyMesh.Collapsed(Cage.Faces, M)));
            var joined = new HashSet<int>(map.Values);
            s.CreasedVertices = CreasedVertices.Select(M).ToHashSet();
            s.CreasedEdges = CreasedEdges.Select(e => Key(M(e.Item1), M(e.Item2)))
                .Where(e => e.Item1 != e.Item2 && (keepCreases || !joined.Contains(e.Item1) && !joined.Contains(e.Item2))).ToHashSet();
            return s;
        }

        public ITSplineSurfaceEntity WeldVertices(ITSplineVertexEntity[] vertices, IPointEntity newPositionEntity, bool keepSubdCreases)
        {
            var v = Vs(vertices);
            var at = new Dictionary<int, Vec> { [v[0]] = newPositionEntity?.ToVec() ?? Centroid(v.Distinct().Select(P)) };
            return Merged(v.Skip(1).Distinct().Where(x => x != v[0]).ToDictionary(x => x, x => v[0]), at, keepSubdCreases);
        }

        public ITSplineSurfaceEntity WeldVertices(ITSplineVertexEntity[] firstGroup, ITSplineVertexEntity[] secondGroup, bool keepSubdCreases)
        {
            int[] a = Vs(firstGroup), b = Vs(secondGroup);
            if (a.Length != b.Length)
                throw new ArgumentException("The two groups of vertices to weld must be as long as each other.");
            var pairs = a.Zip(b).Where(p => p.First != p.Second).ToList();
            return Merged(pairs.ToDictionary(p => p.Second, p => p.First), pairs.ToDictionary(p => p.First, p => (P(p.First) + P(p.Second)) / 2), keepSubdCreases);
        }

        public ITSplineSurfaceEntity WeldCoincidentVertices(double tolerance)
        {
            if (!(tolerance > 0))
                throw new ArgumentException("The weld tolerance must be above zero.");
            var welder = new PolyMesh.Welder(tolerance);
            var first = new Dictionary<int, int>();
            var map = new Dictionary<int, int>();
            foreach (var v in Topo.Live)
                if (first.TryGetValue(welder.Add(P(v)), out var kept))
                    map[v] = kept;
                else
                    first[welder.Points.Count - 1] = v;
            return Merged(map, new Dictionary<int, Vec>(), true);
        }

        /// <summary>
        /// Gives each fan of faces about a vertex, parted where an edge is cut, a vertex of its own.
        /// </summary>
        private TSplineSurfaceEntity Split(IEnumerable<int> vertices, Func<int, bool> cut)
        {
            var s = Copy();
            foreach (var v in vertices.Distinct())
                foreach (var group in FanGroups(v, cut).Skip(1))
                {
                    int copy = s.Cage.Vertices.Count;
                    s.Cage.Vertices.Add(P(v));
                    if (CreasedVertices.Contains(v))
                        s.CreasedVertices.Add(copy);
                    foreach (var f in group)
                        s.Cage.Faces[f] = s.Cage.Faces[f].Select(x => x == v ? copy : x).ToArray();
                }
            return s;
        }

        public ITSplineSurfaceEntity UnweldEdges(ITSplineEdgeEntity[] edges)
        {
            var cut = Own(edges, "edge").ToHashSet();
            var s = Split(cut.SelectMany(e => new[] { Topo.Edges[e].A, Topo.Edges[e].B }), cut.Contains);
            if (cut.Select(e => Key(Topo.Edges[e].A, Topo.Edges[e].B)).Any(k => s.Topo.EdgeIndex.TryGetValue(k, out var e) && s.Topo.EdgeFaces[e].Count > 1))
                throw new InvalidOperationException("An edge can be unwelded only where the cut reaches a border or closes a loop.");
            return s;
        }

        public ITSplineSurfaceEntity UnweldVertices(ITSplineVertexEntity[] vertices) => Split(Vs(vertices), e => true);

        public ITSplineSurfaceEntity DeleteFaces(ITSplineFaceEntity[] faces)
        {
            var gone = Fs(faces).ToHashSet();
            return Copy(new PolyMesh(Cage.Vertices, Cage.Faces.Where((f, i) => !gone.Contains(i))));
        }

        /// <summary>
        /// An edge between two faces goes and they become one; an edge at the border goes with its face.
        /// </summary>
        public ITSplineSurfaceEntity DeleteEdges(ITSplineEdgeEntity[] edges) =>
            Es(edges).Select(e => Key(e.A, e.B)).Aggregate(this, (s, key) => s.DeleteEdge(key));

        private TSplineSurfaceEntity DeleteEdge((int, int) key)
        {
            if (!Topo.EdgeIndex.TryGetValue(key, out var e))
                return this;
            var around = Topo.EdgeFaces[e].Distinct().ToList();
            var faces = Cage.Faces.Where((f, i) => !around.Contains(i)).ToList();
            if (around.Count == 2)
            {
                var (a, b) = Topo.Edges[e];
                var g = Cage.Faces[around[1]];
                if (Runs(g, a, b))
                    g = g.Reverse().ToArray();
                var merged = From(Cage.Faces[around[0]], b).Concat(From(g, a).Skip(1).SkipLast(1)).ToArray();
                if (merged.Distinct().Count() >= 3)
                    faces.Add(merged);
            }
            var s = Copy(new PolyMesh(Cage.Vertices, faces));
            s.CreasedEdges.Remove(key);
            return s;
        }

        /// <summary>
        /// A vertex goes with its edges: the faces about it become one, closed across where it stood.
        /// </summary>
        public ITSplineSurfaceEntity DeleteVertices(ITSplineVertexEntity[] vertices) => Vs(vertices).Aggregate(this, (s, v) => s.DeleteVertex(v));

        private TSplineSurfaceEntity DeleteVertex(int v)
        {
            var around = Topo.VertexFaces[v];
            var pieces = around.Select(f => From(Cage.Faces[f], v).Skip(1).ToArray()).ToList();
            var faces = Cage.Faces.Where((f, i) => !around.Contains(i)).ToList();
            var byStart = pieces.GroupBy(p => p[0]).ToDictionary(g => g.Key, g => g.First());
            if (byStart.Count == pieces.Count)
            {
                var first = pieces.FirstOrDefault(p => !pieces.Any(q => q[^1] == p[0])) ?? pieces[0];
                var loop = new List<int>(first);
                for (int k = 1; k < pieces.Count && byStart.TryGetValue(loop[^1], out var next); k++)
                    loop.AddRange(next.Skip(1));
                if (loop.Count > 1 && loop[0] == loop[^1])
                    loop.RemoveAt(loop.Count - 1);
                if (loop.Distinct().Count() >= 3 && loop.Distinct().Count() == loop.Count)
                    faces.Add(loop.ToArray());
            }
            var s = Copy(new PolyMesh(Cage.Vertices, faces));
            s.CreasedVertices.Remove(v);
            return s;
        }

        public ITSplineSurfaceEntity CompressIndexes()
        {
            var s = Copy(MeshEdits.Compact(Cage, out var map));
            s.CreasedVertices = CreasedVertices.Where(v => Topo.VertexFaces[v].Count > 0).Select(v => map[v]).ToHashSet();
            s.CreasedEdges = CreasedEdges.Where(Topo.EdgeIndex.ContainsKey).Select(e => Key(map[e.Item1], map[e.Item2])).ToHashSet();
            return s;
        }

        public ITSplineSurfaceEntity DuplicateFaces(ITSplineFaceEntity[] faces)
        {
            var kept = new PolyMesh(Cage.Vertices, Fs(faces).Distinct().Select(f => Cage.Faces[f]));
            var used = kept.Faces.SelectMany(f => f).ToHashSet();
            var s = new TSplineSurfaceEntity(MeshEdits.Compact(kept, out var map), Smooth);
            s.CreasedVertices.UnionWith(CreasedVertices.Where(used.Contains).Select(v => map[v]));
            s.CreasedEdges.UnionWith(CreasedEdges.Where(e => used.Contains(e.Item1) && used.Contains(e.Item2)).Select(e => Key(map[e.Item1], map[e.Item2])));
            return s;
        }

        public ITSplineSurfaceEntity FlipNormals() => Copy(Cage.Reversed());

        /// <summary>
        /// Coincident vertices welded, faces turned to agree with their neighbours (outward when
        /// closed), and the indexes compressed.
        /// </summary>
        public IGeometryEntity Repair()
        {
            var s = (TSplineSurfaceEntity)WeldCoincidentVertices(1e-9 * Math.Max(1, Size));
            return s.Copy(MeshEdits.Oriented(s.Cage)).CompressIndexes();
        }

        private TSplineSurfaceEntity Moved(Dictionary<int, Vec> to)
        {
            var s = Copy();
            foreach (var (v, p) in to)
                s.Cage.Vertices[v] = p;
            return s;
        }

        /// <summary>
        /// Moves the control points so that the surface passes through the targets (smooth mode:
        /// repeated correction by the limit points' misses; box mode: the cage is the surface).
        /// </summary>
        private TSplineSurfaceEntity Fitted(Dictionary<int, Vec> targets)
        {
            var s = Moved(targets);
            if (!Smooth)
                return s;
            for (int k = 0; k < 40; k++)
            {
                var limit = LimitPoints(s.Cage, true, CreasedEdges, CreasedVertices);
                foreach (var (v, t) in targets)
                    s.Cage.Vertices[v] += t - limit[v];
            }
            return s;
        }

        /// <summary>
        /// The vertices move by the vector, and their images under the initial symmetry by its image.
        /// </summary>
        public ITSplineSurfaceEntity MoveVertices(ITSplineVertexEntity[] vertices, IVectorEntity vector, bool onSurface)
        {
            var d = vector.ToVec();
            var idx = Vs(vertices);
            var moves = idx.Distinct().ToDictionary(v => v, v => d);
            foreach (var map in Symmetry?.Maps(Frame, SpansAround) ?? new List<Xform>())
                foreach (var v in idx)
                {
                    var image = map.Apply(P(v));
                    var q = Topo.Live.Where(w => P(w).DistanceTo(image) < 1e-6 * Math.Max(1, Size)).DefaultIfEmpty(-1).First();
                    if (q >= 0 && !moves.ContainsKey(q))
                        moves[q] = map.ApplyVector(d);
                }
            return onSurface ? Fitted(moves.ToDictionary(m => m.Key, m => SurfacePoints[m.Key] + m.Value))
                             : Moved(moves.ToDictionary(m => m.Key, m => P(m.Key) + m.Value));
        }

        public ITSplineSurfaceEntity Interpolate(bool reverse) => reverse
            ? Moved(Topo.Live.ToDictionary(v => v, v => SurfacePoints[v]))
            : Fitted(Topo.Live.ToDictionary(v => v, P));

        public ITSplineSurfaceEntity PullVertices(ITSplineVertexEntity[] vertices, IGeometryEntity[] geometries, bool surfacePoints)
        {
            var idx = Vs(vertices);
            if (geometries.Length != 1 && geometries.Length != idx.Length)
                throw new ArgumentException("Give one geometry for all the vertices, or one for each.");
            var targets = idx.Select((v, i) => (v, ClosestOn(geometries[geometries.Length == 1 ? 0 : i], surfacePoints ? SurfacePoints[v] : P(v))))
                .GroupBy(t => t.v).ToDictionary(g => g.Key, g => g.First().Item2);
            return surfacePoints ? Fitted(targets) : Moved(targets);
        }

        private static Vec ClosestOn(IGeometryEntity g, Vec p)
        {
            switch (g)
            {
                case PointEntity q: return q.Position;
                case PlaneEntity plane: return p - plane.Normal * (p - plane.Origin).Dot(plane.Normal);
                case CurveEntity c: return c.PointAt(Nearest(t => c.PointAt(t).DistanceTo(p), c.T0, c.T1));
                case SurfaceEntity s:
                    var u = Nearest(x => s.PointAt(x, Nearest(y => s.PointAt(x, y).DistanceTo(p), s.V0, s.V1)).DistanceTo(p), s.U0, s.U1);
                    return s.PointAt(u, Nearest(y => s.PointAt(u, y).DistanceTo(p), s.V0, s.V1));
                case SolidEntity solid: return solid.Mesh.ClosestPoint(p);
                case MeshEntity mesh: return mesh.Mesh.ClosestPoint(p);
                case TSplineSurfaceEntity t: return t.Evaluated(1, 1e-3 * Math.Max(1, t.Size)).ClosestPoint(p);
                default: throw new ArgumentException("Vertices cannot be pulled onto a " + g.GetType().Name + ".");
            }
        }

        /// <summary>
        /// Where on [a, b] a distance is least: the best of 64 samples, narrowed between its neighbours.
        /// </summary>
        private static double Nearest(Func<double, double> distance, double a, double b)
        {
            int best = Enumerable.Range(0, 65).OrderBy(k => distance(a + (b - a) * k / 64)).First();
            double lo = a + (b - a) * Math.Max(0, best - 1) / 64, hi = a + (b - a) * Math.Min(64, best + 1) / 64;
            for (int k = 0; k < 40; k++)
            {
                double m1 = lo + (hi - lo) / 3, m2 = hi - (hi - lo) / 3;
                if (distance(m1) < distance(m2)) hi = m2; else lo = m1;
            }
            return (lo + hi) / 2;
        }

        private TSplineSurfaceEntity Flattened(int[] idx, PlaneEntity plane) =>
            Moved(idx.Distinct().ToDictionary(v => v, v => ClosestOn(plane, P(v))));

        public ITSplineSurfaceEntity FlattenVertices(ITSplineVertexEntity[] vertices)
        {
            var idx = Vs(vertices);
            // The plane is fitted through the vertices round the given ones, with the given ones where those are too few.
            var round = idx.SelectMany(v => Topo.VertexEdges[v].Select(e => Other(Topo, e, v))).Except(idx).ToList();
            return Flattened(idx, PlaneEntity.ByBestFit((round.Count < 3 ? round.Concat(idx.Distinct()) : round).Select(P).ToList()));
        }

        public ITSplineSurfaceEntity FlattenVertices(ITSplineVertexEntity[] vertices, IPlaneEntity parallelPlane)
        {
            var idx = Vs(vertices);
            return Flattened(idx, PlaneEntity.ByOriginNormal(Centroid(idx.Distinct().Select(P)), parallelPlane.ToPlane().Normal));
        }

        /// <summary>
        /// Evens out the spacing: each inner vertex that no crease holds moves toward the middle of its
        /// neighbours, within its tangent plane.
        /// </summary>
        public ITSplineSurfaceEntity MakeUniform()
        {
            var creased = CreasedEdges.SelectMany(e => new[] { e.Item1, e.Item2 }).Concat(CreasedVertices).ToHashSet();
            return Moved(Topo.Live.Where(v => !IsBorderVertex(v) && !creased.Contains(v)).ToDictionary(v => v, v =>
            {
                var d = Centroid(Topo.VertexEdges[v].Select(e => P(Other(Topo, e, v)))) - P(v);
                var n = VertexNormal(v);
                return P(v) + d - n * d.Dot(n);
            }));
        }

        /// <summary>
        /// A face with T-junctions becomes a fan of triangles about its centre, so no T-point is left.
        /// </summary>
        public ITSplineSurfaceEntity Standardize()
        {
            var s = Copy();
            s.Cage.Faces.Clear();
            foreach (var f in Cage.Faces)
                if (!f.Where((v, i) => IsStraight(f, i)).Any())
                    s.Cage.Faces.Add(f);
                else
                    Fan(s.Cage, f);
            return s;
        }

        /// <summary>
        /// Closes the loop with a fan of triangles about its centroid.
        /// </summary>
        private static void Fan(PolyMesh m, int[] loop)
        {
            m.Vertices.Add(Centroid(loop.Select(i => m.Vertices[i])));
            m.Faces.AddRange(Sides(loop).Select(e => new[] { e.A, e.B, m.Vertices.Count - 1 }));
        }

        public ITSplineSurfaceEntity SlideEdges(ITSplineEdgeEntity[] edges, double amount, double roundness)
        {
            if (Math.Abs(amount) > 1)
                throw new ArgumentException("An edge slides by an amount from -1 to 1.");
            var to = new Dictionary<int, Vec>();
            foreach (var e in Own(edges, "edge"))
            {
                var (a, b) = Topo.Edges[e];
                var fs = Topo.EdgeFaces[e];
                if (amount < 0 && fs.Count < 2)
                    throw new ArgumentException("A border edge has no face to slide into on that side.");
                var f = Cage.Faces[fs[amount >= 0 ? 0 : 1]];
                double t = Math.Abs(amount);
                foreach (var (v, along) in amount >= 0 ? new[] { (a, Prev(f, a)), (b, Next(f, b)) } : new[] { (a, Next(f, a)), (b, Prev(f, b)) })
                    to[v] = P(v) + (P(along) - P(v)) * t + VertexNormal(v) * (roundness * t * (1 - t) * P(along).DistanceTo(P(v)));
            }
            return Moved(to);
        }

        public ITSplineSurfaceEntity AddReflections(ITSplineReflectionEntity[] reflections, bool weldSymmetricPortions, double weldTolerance)
        {
            if (weldSymmetricPortions && !(weldTolerance > 0))
                throw new ArgumentException("The weld tolerance must be above zero.");
            var s = Copy();
            s.ReflectionList.AddRange(reflections.Cast<TSplineReflectionEntity>());
            s.WeldReflections = weldSymmetricPortions;
            s.WeldTolerance = weldTolerance;
            return s;
        }

        public ITSplineSurfaceEntity RemoveReflections()
        {
            var s = Copy();
            s.ReflectionList.Clear();
            s.WeldReflections = false;
            return s;
        }
    }
}
