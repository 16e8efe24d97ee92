// Stand-in for the geometry kernel, for this library's tests and example.
// Edits that add faces to a T-spline cage (extrusions, bevels, bridges, merges, filled holes,
// subdivided faces, matches to curves), and the sampling of curves that they and the factory share.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.DesignScript.Interfaces;

namespace GeometryKernel
{
    public partial class TSplineSurfaceEntity
    {
        public static int Spans(int n, int min = 1)
        {
            if (n < min || n > 128)
                throw new ArgumentException("A span count must be from " + min + " to 128; " + n + " was given.");
            return n;
        }

        /// <summary>
        /// n + 1 parameters on [a, b]: evenly spaced, or so that the points of f are evenly spaced along it.
        /// </summary>
        public static double[] Params(Func<double, Vec> f, double a, double b, int n, bool arcLength)
        {
            if (!arcLength)
                return Enumerable.Range(0, n + 1).Select(k => a + (b - a) * k / n).ToArray();
            const int m = 256;
            var length = new double[m + 1];
            for (int i = 1; i <= m; i++)
                length[i] = length[i - 1] + f(a + (b - a) * i / m).DistanceTo(f(a + (b - a) * (i - 1) / m));
            var result = new double[n + 1];
            for (int k = 0, i = 0; k <= n; k++)
            {
                double target = length[m] * k / n;
                while (i < m - 1 && length[i + 1] < target)
                    i++;
                double piece = length[i + 1] - length[i];
                result[k] = a + (b - a) * (i + (piece > 0 ? Math.Clamp((target - length[i]) / piece, 0, 1) : 0)) / m;
            }
            return result;
        }

        /// <summary>
        /// How far the direction of f turns over [a, b], in radians.
        /// </summary>
        public static double Turning(Func<double, Vec> f, double a, double b)
        {
            var p = Enumerable.Range(0, 65).Select(k => f(a + (b - a) * k / 64)).ToList();
            var chords = p.Zip(p.Skip(1), (x, y) => y - x).Where(c => !c.IsZero(1e-12)).ToList();
            return chords.Zip(chords.Skip(1), (x, y) => x.AngleTo(y)).Sum();
        }

        /// <summary>
        /// Spans enough that none turns by more than an eighth of a turn (one for a straight curve).
        /// </summary>
        public static int AutoSpans(CurveEntity c) => Math.Max(1, (int)Math.Ceiling(Turning(c.PointAt, c.T0, c.T1) / (Math.PI / 4) - 1e-9));

        public static Vec[] Samples(CurveEntity c, int n, bool arcLength) => Params(c.PointAt, c.T0, c.T1, n, arcLength).Select(c.PointAt).ToArray();

        /// <summary>
        /// The least rotation that turns one direction into another.
        /// </summary>
        public static Xform MinRotation(Vec from, Vec to)
        {
            var axis = from.Cross(to);
            return axis.IsZero(1e-12) ? Xform.Identity : Xform.Rotation(Vec.Zero, axis, Vec.Degrees(from.AngleTo(to)));
        }

        private static Func<int, Vec> Along(ICurveEntity curve, int spans)
        {
            var c = (CurveEntity)curve;
            var t = Params(c.PointAt, c.T0, c.T1, Spans(spans), true);
            return k => c.PointAt(t[k]) - c.PointAt(c.T0);
        }

        private double AverageLength(IEnumerable<(int A, int B)> sides) => sides.Average(e => P(e.A).DistanceTo(P(e.B)));

        /// <summary>
        /// The sides of a set of faces that no other face of the set shares, run as the set runs them.
        /// </summary>
        private List<(int A, int B)> Boundary(int[] region)
        {
            var all = region.SelectMany(f => Sides(Cage.Faces[f])).ToList();
            var set = all.ToHashSet();
            return all.Where(d => !set.Contains((d.B, d.A))).ToList();
        }

        /// <summary>
        /// Walls of quads, spans rows high, rise from each side (a, b); rows k sit at offset(k). The
        /// faces of the region move to the top row.
        /// </summary>
        private TSplineSurfaceEntity Extruded(List<(int A, int B)> sides, int spans, Func<int, Vec> offset, int[] region)
        {
            Spans(spans);
            var s = Copy();
            var rows = new Dictionary<int, int[]>();
            int[] Row(int v)
            {
                if (rows.TryGetValue(v, out var r))
                    return r;
                r = new int[spans + 1];
                r[0] = v;
                for (int k = 1; k <= spans; k++)
                {
                    r[k] = s.Cage.Vertices.Count;
                    s.Cage.Vertices.Add(P(v) + offset(k));
                }
                return rows[v] = r;
            }
            foreach (var (a, b) in sides)
            {
                int[] ra = Row(a), rb = Row(b);
                for (int k = 0; k < spans; k++)
                    s.Cage.Faces.Add(new[] { ra[k], rb[k], rb[k + 1], ra[k + 1] });
            }
            foreach (var f in region)
                s.Cage.Faces[f] = Cage.Faces[f].Select(v => rows.TryGetValue(v, out var r) ? r[spans] : v).ToArray();
            foreach (var v in region.SelectMany(f => Cage.Faces[f]).Distinct().Where(v => !rows.ContainsKey(v)))
                s.Cage.Vertices[v] = P(v) + offset(spans);
            return s;
        }

        /// <summary>
        /// A zero direction extrudes along the faces' normal by their average edge length.
        /// </summary>
        public ITSplineSurfaceEntity ExtrudeFaces(ITSplineFaceEntity[] faces, IVectorEntity direction, int spans)
        {
            var region = Fs(faces).Distinct().ToArray();
            var d = direction.ToVec();
            if (d.IsZero())
                d = NormalAround(region).Normalize() * AverageLength(region.SelectMany(f => Sides(Cage.Faces[f])));
            return Extruded(Boundary(region), spans, k => d * k / spans, region);
        }

        public ITSplineSurfaceEntity ExtrudeFacesAlongCurve(ITSplineFaceEntity[] faces, ICurveEntity curve, int spans)
        {
            var region = Fs(faces).Distinct().ToArray();
            return Extruded(Boundary(region), spans, Along(curve, spans), region);
        }

        /// <summary>
        /// A zero direction extrudes a border edge outward in its face's plane, an inner one along its
        /// faces' normal, by the average edge length.
        /// </summary>
        public ITSplineSurfaceEntity ExtrudeEdges(ITSplineEdgeEntity[] edges, IVectorEntity direction, int spans)
        {
            var es = Own(edges, "edge").Distinct().ToList();
            var d = direction.ToVec();
            if (d.IsZero())
                d = Centroid(es.Select(e => (Topo.EdgeFaces[e].Count == 1
                    ? (P(Topo.Edges[e].B) - P(Topo.Edges[e].A)).Cross(Cage.FaceNormal(Cage.Faces[Topo.EdgeFaces[e][0]]))
                    : NormalAround(Topo.EdgeFaces[e])).Normalize())).Normalize() * AverageLength(es.Select(e => Topo.Edges[e]));
            return Extruded(es.Select(e => (Topo.Edges[e].B, Topo.Edges[e].A)).ToList(), spans, k => d * k / spans, new int[0]);
        }

        public ITSplineSurfaceEntity ExtrudeEdgesAlongCurve(ITSplineEdgeEntity[] edges, ICurveEntity curve, int spans) =>
            Extruded(Own(edges, "edge").Distinct().Select(e => (Topo.Edges[e].B, Topo.Edges[e].A)).ToList(), spans, Along(curve, spans), new int[0]);

        public ITSplineSurfaceEntity BevelEdges(ITSplineEdgeEntity[] edges, double percentage, int segments, bool keepOnFace, double roundness)
        {
            if (!(percentage > 0 && percentage <= 1))
                throw new ArgumentException("The bevel percentage must be above 0 and at most 1.");
            Spans(segments);
            return Es(edges).Select(e => Key(e.A, e.B)).Aggregate(this, (s, key) => s.Bevel(key, percentage / 2, segments, keepOnFace ? 0 : roundness));
        }

        /// <summary>
        /// The edge between faces F (a to b) and G becomes a band of quads from points a fraction t along
        /// F's sides to those along G's; a face at each end closes the band against the end vertex.
        /// </summary>
        private TSplineSurfaceEntity Bevel((int, int) key, double t, int segments, double roundness)
        {
            if (!Topo.EdgeIndex.TryGetValue(key, out var e))
                return this;
            var fs = Topo.EdgeFaces[e];
            if (fs.Count != 2)
                throw new InvalidOperationException("Only an edge between two faces can be bevelled.");
            var (a, b) = Topo.Edges[e];
            int[] F = Cage.Faces[fs[0]], G = Cage.Faces[fs[1]];
            var s = Copy();
            var V = s.Cage.Vertices;
            int[] Band(int end, int inF, int inG)
            {
                Vec f = P(end) + (P(inF) - P(end)) * t, g = P(end) + (P(inG) - P(end)) * t;
                return Enumerable.Range(0, segments + 1).Select(r =>
                {
                    // Roundness blends the chord from f to g with the arc tangent to both faces there.
                    Vec chord = f + (g - f) * r / segments, arc = f + g - P(end) - (f - P(end)) * Math.Sin(Math.PI / 2 * r / segments) - (g - P(end)) * Math.Cos(Math.PI / 2 * r / segments);
                    V.Add(chord + (arc - chord) * roundness);
                    return V.Count - 1;
                }).ToArray();
            }
            int xa = Prev(F, a), yb = Next(F, b), xga = Next(G, a), ygb = Prev(G, b);
            int[] ra = Band(a, xa, xga), rb = Band(b, yb, ygb);
            var faces = s.Cage.Faces;
            faces[fs[0]] = F.Select(v => v == a ? ra[0] : v == b ? rb[0] : v).ToArray();
            faces[fs[1]] = G.Select(v => v == a ? ra[segments] : v == b ? rb[segments] : v).ToArray();
            Insert(faces, a, xa, ra[0]);
            Insert(faces, xga, a, ra[segments]);
            Insert(faces, yb, b, rb[0]);
            Insert(faces, b, ygb, rb[segments]);
            for (int r = 0; r < segments; r++)
                faces.Add(new[] { rb[r], ra[r], ra[r + 1], rb[r + 1] });
            faces.Add(new[] { a }.Concat(ra.Reverse()).ToArray());
            faces.Add(new[] { b }.Concat(rb).ToArray());
            s.CreasedEdges.Remove(key);
            return s;
        }

        /// <summary>
        /// Puts w between u and v in each face that runs from u to v.
        /// </summary>
        private static void Insert(List<int[]> faces, int u, int v, int w)
        {
            for (int i = 0; i < faces.Count; i++)
                if (Runs(faces[i], u, v))
                {
                    var l = faces[i].ToList();
                    l.Insert(Array.IndexOf(faces[i], u) + 1, w);
                    faces[i] = l.ToArray();
                }
        }

        /// <summary>
        /// The second chain matched to the first, run against it unless running along it lies nearer;
        /// a closed one starts where it lies nearest (or at the shift), then turns by the extra steps.
        /// </summary>
        private List<int> Partner(List<int> a, List<int> b, bool closed, int? shift, int extra)
        {
            int n = a.Count;
            var ways = new[] { b.AsEnumerable().Reverse().ToList(), b };
            List<int> Turned(List<int> w, int k) => Enumerable.Range(0, n).Select(i => w[((i + k) % n + n) % n]).ToList();
            if (shift != null && closed)
                return Turned(ways[0], shift.Value + extra);
            var best = ways.SelectMany(w => Enumerable.Range(0, closed ? n : 1).Select(k => Turned(w, k)))
                .OrderBy(w => Enumerable.Range(0, n).Sum(i => P(a[i]).DistanceTo(P(w[i])))).First();
            return Turned(best, closed ? extra : 0);
        }

        private static (List<int> A, List<int> B, bool Closed) Pair(List<(int A, int B)> first, List<(int A, int B)> second)
        {
            var (a, closed) = Chain(first);
            var (b, closedB) = Chain(second);
            if (a.Count != b.Count || closed != closedB)
                throw new ArgumentException("The two groups must have as many edges as each other, and both be open or both closed.");
            return (a, b, closed);
        }

        private List<(int A, int B)> Rim(int[] region) => Boundary(region).Select(e => (e.B, e.A)).ToList();

        /// <summary>
        /// Rows of quads between two chains (each run as its faces run it); a follow curve bows the rows
        /// as it bows from its chord; cleaning welds the vertices that the bridge makes coincide.
        /// </summary>
        private ITSplineSurfaceEntity Bridge(List<(int A, int B)> first, List<(int A, int B)> second, IEnumerable<int> drop, ICurveEntity[] follow, int[] rotations,
            int[] spans, bool clean, bool keepCreases, ITSplineVertexEntity[] align1, ITSplineVertexEntity[] align2, bool[] flip)
        {
            var (a, b, closed) = Pair(first, second);
            int? shift = align1?.Length > 0 && align2?.Length > 0 ? b.Count - 1 - b.IndexOf(Vs(align2)[0]) - a.IndexOf(Vs(align1)[0]) : null;
            b = Partner(a, b, closed, shift, rotations?.Length > 0 ? rotations[0] : 0);
            if (flip?.Length > 0 && flip[0])
                b.Reverse();
            int rows = Spans(spans?.Length > 0 ? spans[0] : 1), n = a.Count;
            var gone = drop.ToHashSet();
            var s = Copy();
            s.Cage.Faces.Clear();
            s.Cage.Faces.AddRange(Cage.Faces.Where((f, i) => !gone.Contains(i)));
            var c = follow?.Length > 0 ? (CurveEntity)follow[0] : null;
            Vec Bow(double x) => c == null ? Vec.Zero : c.PointAt(c.T0 + (c.T1 - c.T0) * x) - (c.PointAt(c.T0) + (c.PointAt(c.T1) - c.PointAt(c.T0)) * x);
            var R = new List<List<int>> { a };
            for (int r = 1; r < rows; r++)
                R.Add(a.Select((v, i) =>
                {
                    s.Cage.Vertices.Add(P(v) + (P(b[i]) - P(v)) * r / rows + Bow((double)r / rows));
                    return s.Cage.Vertices.Count - 1;
                }).ToList());
            R.Add(b);
            for (int r = 0; r < rows; r++)
                for (int i = 0; i < (closed ? n : n - 1); i++)
                    s.Cage.Faces.Add(new[] { R[r][(i + 1) % n], R[r][i], R[r + 1][i], R[r + 1][(i + 1) % n] });
            if (!keepCreases)
                s.CreasedEdges.ExceptWith(first.Concat(second).Select(e => Key(e.A, e.B)));
            return clean ? s.WeldCoincidentVertices(1e-9 * Math.Max(1, Size)) : s;
        }

        public ITSplineSurfaceEntity BridgeEdgesToEdges(ITSplineEdgeEntity[] first, ITSplineEdgeEntity[] second, ICurveEntity[] follow, int[] turns, int[] spans, bool clean, bool keep, ITSplineVertexEntity[] align1, ITSplineVertexEntity[] align2, bool[] flip) =>
            Bridge(Es(first), Es(second), new int[0], follow, turns, spans, clean, keep, align1, align2, flip);

        public ITSplineSurfaceEntity BridgeEdgesToFaces(ITSplineEdgeEntity[] first, ITSplineFaceEntity[] second, ICurveEntity[] follow, int[] turns, int[] spans, bool clean, bool keep, ITSplineVertexEntity[] align1, ITSplineVertexEntity[] align2, bool[] flip) =>
            Bridge(Es(first), Rim(Fs(second)), Fs(second), follow, turns, spans, clean, keep, align1, align2, flip);

        public ITSplineSurfaceEntity BridgeFacesToEdges(ITSplineFaceEntity[] first, ITSplineEdgeEntity[] second, ICurveEntity[] follow, int[] turns, int[] spans, bool clean, bool keep, ITSplineVertexEntity[] align1, ITSplineVertexEntity[] align2, bool[] flip) =>
            Bridge(Rim(Fs(first)), Es(second), Fs(first), follow, turns, spans, clean, keep, align1, align2, flip);

        public ITSplineSurfaceEntity BridgeFacesToFaces(ITSplineFaceEntity[] first, ITSplineFaceEntity[] second, ICurveEntity[] follow, int[] turns, int[] spans, bool clean, bool keep, ITSplineVertexEntity[] align1, ITSplineVertexEntity[] align2, bool[] flip) =>
            Bridge(Rim(Fs(first)), Rim(Fs(second)), Fs(first).Concat(Fs(second)), follow, turns, spans, clean, keep, align1, align2, flip);

        /// <summary>
        /// Two chains of border edges become one: each vertex of the second joins its partner in the
        /// first at their midpoint.
        /// </summary>
        public ITSplineSurfaceEntity MergeEdges(ITSplineEdgeEntity[] firstGroup, ITSplineEdgeEntity[] secondGroup, bool insertCreases)
        {
            var (a, b, closed) = Pair(Es(firstGroup), Es(secondGroup));
            b = Partner(a, b, closed, null, 0);
            var s = Merged(Enumerable.Range(0, a.Count).ToDictionary(i => b[i], i => a[i]), Enumerable.Range(0, a.Count).ToDictionary(i => a[i], i => (P(a[i]) + P(b[i])) / 2), true);
            if (insertCreases)
                s.CreasedEdges.UnionWith(Enumerable.Range(0, closed ? a.Count : a.Count - 1).Select(i => Key(a[i], a[(i + 1) % a.Count])));
            return s;
        }

        /// <summary>
        /// Closes each border loop through the given edges with one face (fill method 0) or a fan of
        /// triangles about its centre (any other).
        /// </summary>
        public ITSplineSurfaceEntity FillHole(ITSplineEdgeEntity[] edges, int fillMethod, bool keepSubdCreases)
        {
            var next = new Dictionary<int, int>();
            foreach (var e in Enumerable.Range(0, EdgesCount).Where(e => Topo.EdgeFaces[e].Count == 1))
                next.TryAdd(Topo.Edges[e].A, Topo.Edges[e].B);
            var s = Copy();
            var filled = new HashSet<int>();
            foreach (var (a, b) in Es(edges))
            {
                if (Topo.EdgeFaces[Topo.EdgeIndex[Key(a, b)]].Count != 1)
                    throw new ArgumentException("Only border edges bound a hole.");
                if (filled.Contains(a))
                    continue;
                var loop = new List<int> { a };
                while (next.TryGetValue(loop[^1], out var n) && n != a && loop.Count <= next.Count)
                    loop.Add(n);
                if (!next.TryGetValue(loop[^1], out var last) || last != a)
                    throw new InvalidOperationException("The border does not close round a hole.");
                filled.UnionWith(loop);
                loop.Reverse();
                var sides = Sides(loop.ToArray()).ToList();
                if (fillMethod == 0)
                    s.Cage.Faces.Add(loop.ToArray());
                else
                    Fan(s.Cage, loop.ToArray());
                if (!keepSubdCreases)
                    s.CreasedEdges.ExceptWith(sides.Select(x => Key(x.A, x.B)));
            }
            return s;
        }

        /// <summary>
        /// Each chosen face becomes quads about its centre through its edges' midpoints (exact: on the
        /// cage; else by the smoothing rules); a neighbour takes the midpoint on its side as a T-point.
        /// </summary>
        public ITSplineSurfaceEntity SubdivideFaces(ITSplineFaceEntity[] faces, bool exact)
        {
            var chosen = Fs(faces).ToHashSet();
            var s = Copy();
            s.Cage.Faces.Clear();
            var V = s.Cage.Vertices;
            var centre = Cage.Faces.Select(f => Centroid(f.Select(P))).ToArray();
            var mid = new Dictionary<(int, int), int>();
            int Mid(int a, int b)
            {
                var k = Key(a, b);
                if (mid.TryGetValue(k, out var m))
                    return m;
                var fs = Topo.EdgeFaces[Topo.EdgeIndex[k]];
                V.Add(exact || !Smooth || fs.Count != 2 || CreasedEdges.Contains(k) ? (P(a) + P(b)) / 2 : (P(a) + P(b) + centre[fs[0]] + centre[fs[1]]) / 4);
                if (s.CreasedEdges.Remove(k))
                    s.CreasedEdges.UnionWith(new[] { Key(a, V.Count - 1), Key(V.Count - 1, b) });
                return mid[k] = V.Count - 1;
            }
            foreach (var f in chosen)
                foreach (var (a, b) in Sides(Cage.Faces[f]))
                    Mid(a, b);
            for (int f = 0; f < Cage.Faces.Count; f++)
            {
                var l = Cage.Faces[f];
                if (chosen.Contains(f))
                {
                    V.Add(centre[f]);
                    int c = V.Count - 1;
                    s.Cage.Faces.AddRange(l.Select(v => new[] { v, Mid(v, Next(l, v)), c, Mid(Prev(l, v), v) }));
                }
                else
                    s.Cage.Faces.Add(Sides(l).SelectMany(x => mid.TryGetValue(Key(x.A, x.B), out var m) ? new[] { x.A, m } : new[] { x.A }).ToArray());
            }
            return s;
        }

        public ITSplineSurfaceEntity CreateMatch(ITSplineEdgeEntity[] edges, ICurveEntity[] curves, int continuity, bool arcLength, bool refine, int steps, double tolerance, bool propagate, double width, double scale, bool flip) =>
            Matched(Chain(Es(edges)), curves.Cast<CurveEntity>().ToList(), continuity, arcLength, refine ? steps : 0, tolerance, propagate ? width : 0, scale, flip);

        public ITSplineSurfaceEntity CreateMatch(ITSplineEdgeEntity[] edges, IEdgeEntity[] brepEdges, int continuity, bool arcLength, bool refine, int steps, double tolerance, bool propagate, double width, double scale, bool flip) =>
            CreateMatch(edges, brepEdges.Select(e => e.CurveGeometry).ToArray(), continuity, arcLength, refine, steps, tolerance, propagate, width, scale, flip);

        /// <summary>
        /// The chain goes onto the curves end to end (by arc length or parameter); its neighbours follow
        /// for continuity above 0, the rest within the width with a falloff; faces along an edge that
        /// misses the curves by more than the tolerance are subdivided, steps times at most.
        /// </summary>
        private TSplineSurfaceEntity Matched((List<int> Loop, bool Closed) chain, List<CurveEntity> curves, int continuity, bool arcLength, int steps, double tolerance,
            double width, double scale, bool flip)
        {
            if (curves.Count == 0)
                throw new ArgumentException("No curves were given to match.");
            var (a, closed) = chain;
            var shares = curves.Select(c => arcLength ? c.Length : 1.0).ToList();
            Vec At(double x)
            {
                x *= shares.Sum();
                int i = 0;
                while (i < curves.Count - 1 && x > shares[i])
                    x -= shares[i++];
                var c = curves[i];
                var t = Params(c.PointAt, c.T0, c.T1, 64, arcLength);
                double k = Math.Clamp(x / shares[i], 0, 1) * 64;
                int j = Math.Min(63, (int)k);
                return c.PointAt(t[j] + (t[j + 1] - t[j]) * (k - j));
            }
            double span = closed ? a.Count : a.Count - 1;
            double Fraction(int k) => k / span;
            // The chain runs the way round that lies nearer the curves, unless flipped (a closed one keeps its start);
            // the refined chain passed on below already runs so.
            var back = closed ? a.Take(1).Concat(Enumerable.Reverse(a.Skip(1))).ToList() : Enumerable.Reverse(a).ToList();
            double Off(List<int> c) => c.Select((v, k) => P(v).DistanceTo(At(Fraction(k)))).Sum();
            if (Off(back) < Off(a) != flip)
                a = back;
            var delta = a.Select((v, k) => At(Fraction(k)) - P(v)).ToList();
            var to = a.Select((v, k) => (v, P(v) + delta[k])).ToDictionary(p => p.v, p => p.Item2);
            for (int k = 0; k < a.Count && continuity > 0; k++)
                foreach (var w in Topo.VertexEdges[a[k]].Select(e => Other(Topo, e, a[k])).Where(w => !to.ContainsKey(w)).ToList())
                    to[w] = P(w) + delta[k] * (scale * continuity / (continuity + 1.0));
            foreach (var w in Topo.Live.Where(w => width > 0 && !to.ContainsKey(w)).ToList())
            {
                int k = Enumerable.Range(0, a.Count).OrderBy(i => P(a[i]).DistanceTo(P(w))).First();
                double d = P(a[k]).DistanceTo(P(w));
                if (d < width)
                    to[w] = P(w) + delta[k] * (1 - d / width);
            }
            var s = Moved(to);
            var miss = Enumerable.Range(0, (int)span).Select(k => At((Fraction(k) + Fraction(k + 1)) / 2).DistanceTo((s.P(a[k]) + s.P(a[(k + 1) % a.Count])) / 2)).DefaultIfEmpty(0).Max();
            if (steps <= 0 || miss <= tolerance)
                return s;
            var along = Enumerable.Range(0, (int)span).SelectMany(k => s.Topo.EdgeFaces[s.Topo.EdgeIndex[Key(a[k], a[(k + 1) % a.Count])]]).Distinct();
            var finer = (TSplineSurfaceEntity)s.SubdivideFaces(along.Select(s.Face).ToArray(), true);
            var loop = Enumerable.Range(0, a.Count).SelectMany(k => k < span
                ? new[] { a[k], finer.Topo.Live.First(m => new[] { a[k], a[(k + 1) % a.Count] }.All(x => finer.Topo.EdgeIndex.ContainsKey(Key(x, m)))) }
                : new[] { a[k] }).ToList();
            return finer.Matched((loop, closed), curves, continuity, arcLength, steps - 1, tolerance, width, scale, false);
        }
    }
}
