// Stand-in for the geometry kernel, for this library's tests and example.
// The B-rep topology of a labelled mesh: a face is a connected set of polygons with one label; its
// boundary runs in loops of co-edges; an edge is a chain of mesh edges between two faces (or at the
// border of an open mesh), ending at vertices where three faces meet, the border turns, or chains
// branch. Partner co-edges run along one edge in opposite directions.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.DesignScript.Interfaces;

namespace GeometryKernel
{
    public class VertexEntity : Entity, IVertexEntity
    {
        public VertexEntity(Vec point)
        {
            Point = point;
        }

        public Vec Point { get; }
        public IPointEntity PointGeometry => Point.ToPoint();
    }

    public class EdgeEntity : Entity, IEdgeEntity
    {
        public EdgeEntity(List<Vec> points, VertexEntity start, VertexEntity end)
        {
            Points = points;
            Start = start;
            End = end;
        }

        public List<Vec> Points { get; }
        public VertexEntity Start { get; }
        public VertexEntity End { get; }
        public List<CoEdgeEntity> Uses { get; } = new List<CoEdgeEntity>();

        public IFaceEntity[] AdjacentFaces => Uses.Select(c => c.Owner.Owner).Distinct().ToArray();
        public ICoEdgeEntity[] CoEdges => Uses.ToArray();
        public CurveEntity Curve { get; set; }
        /// <summary>
        /// Unless Curve is set, an edge's geometry here is the polyline through its mesh points
        /// (one line, or a polycurve of lines). An exact B-rep kernel gives the curve the edge
        /// truly lies on instead, such as a circle.
        /// </summary>
        public ICurveEntity CurveGeometry => Curve ?? Polyline(Points);
        public IVertexEntity StartVertex => Start;
        public IVertexEntity EndVertex => End;

        public static CurveEntity Polyline(IReadOnlyList<Vec> points)
        {
            var lines = new List<CurveEntity>();
            for (int i = 0; i + 1 < points.Count; i++)
                lines.Add(new LineEntity(points[i], points[i + 1]));
            return lines.Count == 1 ? lines[0] : new PolyCurveEntity(lines);
        }
    }

    public class CoEdgeEntity : Entity, ICoEdgeEntity
    {
        public EdgeEntity Of { get; set; }
        public LoopEntity Owner { get; set; }
        public bool IsReversed { get; set; }
        public CoEdgeEntity After { get; set; }
        public CoEdgeEntity Before { get; set; }

        /// <summary>
        /// Normal and centre of the mesh polygon beside the co-edge's first span.
        /// </summary>
        public Vec SideNormal { get; set; }
        public Vec SideCentre { get; set; }

        public List<Vec> Points => IsReversed ? Enumerable.Reverse(Of.Points).ToList() : Of.Points;
        public IEdgeEntity Edge => Of;
        public ILoopEntity Loop => Owner;
        public ICoEdgeEntity Next => After;
        public ICoEdgeEntity Previous => Before;
        public ICoEdgeEntity Partner => Of.Uses.FirstOrDefault(c => c != this && c.IsReversed != IsReversed);
        public bool Reversed => IsReversed;
        public IVertexEntity StartVertex => IsReversed ? Of.End : Of.Start;
        public IVertexEntity EndVertex => IsReversed ? Of.Start : Of.End;

        /// <summary>
        /// The co-edge in the coordinates of its face's plane (u, v, 0).
        /// </summary>
        public ICurveEntity ParameterCurve
        {
            get
            {
                var frame = Owner.Owner.Frame;
                return EdgeEntity.Polyline(Points.Select(frame.Apply).Select(p => new Vec(p.X, p.Y, 0)).ToList());
            }
        }
    }

    public class LoopEntity : Entity, ILoopEntity
    {
        public FaceEntity Owner { get; set; }
        public List<CoEdgeEntity> Uses { get; } = new List<CoEdgeEntity>();
        public bool External { get; set; }

        public ICoEdgeEntity[] CoEdges => Uses.ToArray();
        public IFaceEntity Face => Owner;
        public bool IsExternal => External;
    }

    public class FaceEntity : Entity, IFaceEntity
    {
        public List<int> Polygons { get; } = new List<int>();
        public List<LoopEntity> Loops { get; } = new List<LoopEntity>();

        /// <summary>
        /// From world coordinates to the face's plane: origin at a corner, Z along the mean normal.
        /// </summary>
        public Xform Frame { get; set; }

        public IVertexEntity[] Vertices => Loops.SelectMany(l => l.Uses).Select(c => c.StartVertex).Distinct().ToArray();
    }

    public class BRep
    {
        public List<VertexEntity> Vertices { get; } = new List<VertexEntity>();
        public List<EdgeEntity> Edges { get; } = new List<EdgeEntity>();
        public List<FaceEntity> Faces { get; } = new List<FaceEntity>();

        public BRep(PolyMesh mesh, IReadOnlyList<int> labels)
        {
            var owner = new Dictionary<(int, int), int>();
            for (int f = 0; f < mesh.Faces.Count; f++)
                foreach (var e in Meshing.Sides(mesh.Faces[f]))
                    owner.TryAdd(e, f);
            var group = Meshing.Flood(mesh, owner, (g, seed) => labels[g] == labels[seed]);
            foreach (var g in group.Distinct())
                Faces.Add(new FaceEntity());
            for (int f = 0; f < group.Length; f++)
                Faces[group[f]].Polygons.Add(f);
            foreach (var face in Faces)
                face.Frame = FrameOf(mesh, face.Polygons);

            var border = owner.Where(p => !owner.TryGetValue((p.Key.Item2, p.Key.Item1), out var g) || group[g] != group[p.Value])
                .OrderBy(p => p.Value).ToList();
            var outgoing = border.ToLookup(p => (group[p.Value], p.Key.Item1), p => p.Key);
            var ends = new Dictionary<int, HashSet<int>>();
            var faces = new Dictionary<int, HashSet<int>>();
            foreach (var ((a, b), f) in border)
            {
                Add(ends, a, b);
                Add(ends, b, a);
                Add(faces, a, group[f]);
                Add(faces, b, group[f]);
            }
            var corner = ends.Keys.Where(v => faces[v].Count >= 3 || ends[v].Count != 2 || Turns(mesh, v, ends[v])).ToHashSet();

            var cycles = new List<(int Face, List<(int, int)> Spans)>();
            var seen = new HashSet<(int, int)>();
            foreach (var (start, f) in border)
            {
                if (seen.Contains(start))
                    continue;
                var spans = new List<(int, int)>();
                for (var cur = start; ;)
                {
                    seen.Add(cur);
                    spans.Add(cur);
                    var next = outgoing[(group[f], cur.Item2)].Where(e => !seen.Contains(e)).ToList();
                    if (next.Count == 0)
                        break;
                    cur = next[0];
                }
                cycles.Add((group[f], spans));
                if (!spans.Any(e => corner.Contains(e.Item1)))
                    corner.Add(spans.Min(e => e.Item1));
            }

            var vertices = new Dictionary<int, VertexEntity>();
            VertexEntity VertexAt(int v) => vertices.TryGetValue(v, out var x) ? x : vertices[v] = new VertexEntity(mesh.Vertices[v]);
            var edgeOf = new Dictionary<(int, int), EdgeEntity>();
            foreach (var (face, spans) in cycles)
            {
                var loop = new LoopEntity { Owner = Faces[face] };
                Faces[face].Loops.Add(loop);
                int first = spans.FindIndex(e => corner.Contains(e.Item1));
                var turned = spans.Skip(first).Concat(spans.Take(first)).ToList();
                for (int k = 0; k < turned.Count;)
                {
                    var run = new List<(int, int)> { turned[k++] };
                    while (k < turned.Count && !corner.Contains(turned[k].Item1))
                        run.Add(turned[k++]);
                    var chain = run.Select(e => e.Item1).Append(run[^1].Item2).ToList();
                    var key = (Math.Min(run[0].Item1, run[0].Item2), Math.Max(run[0].Item1, run[0].Item2));
                    var reversed = edgeOf.TryGetValue(key, out var edge);
                    if (!reversed)
                    {
                        edge = new EdgeEntity(chain.Select(i => mesh.Vertices[i]).ToList(), VertexAt(chain[0]), VertexAt(chain[^1]));
                        Edges.Add(edge);
                        foreach (var (a, b) in run)
                            edgeOf[(Math.Min(a, b), Math.Max(a, b))] = edge;
                    }
                    var side = owner[run[0]];
                    var polygon = mesh.Faces[side].Select(i => mesh.Vertices[i]).ToList();
                    var use = new CoEdgeEntity
                    {
                        Of = edge, Owner = loop, IsReversed = reversed, SideNormal = mesh.FaceNormal(mesh.Faces[side]),
                        SideCentre = polygon.Aggregate(Vec.Zero, (s, p) => s + p) / polygon.Count,
                    };
                    edge.Uses.Add(use);
                    loop.Uses.Add(use);
                }
                for (int i = 0; i < loop.Uses.Count; i++)
                {
                    loop.Uses[i].After = loop.Uses[(i + 1) % loop.Uses.Count];
                    loop.Uses[(i + 1) % loop.Uses.Count].Before = loop.Uses[i];
                }
            }
            Vertices.AddRange(vertices.OrderBy(v => v.Key).Select(v => v.Value));
            foreach (var face in Faces.Where(f => f.Loops.Count > 0))
                face.Loops.MaxBy(l => Extent(l.Uses.SelectMany(c => c.Points))).External = true;
        }

        private static void Add(Dictionary<int, HashSet<int>> map, int key, int value)
        {
            if (!map.TryGetValue(key, out var set))
                map[key] = set = new HashSet<int>();
            set.Add(value);
        }

        /// <summary>
        /// Whether the border bends at a vertex by more than 20 degrees.
        /// </summary>
        private static bool Turns(PolyMesh mesh, int v, HashSet<int> ends)
        {
            var (a, b) = (ends.First(), ends.Last());
            return (mesh.Vertices[v] - mesh.Vertices[a]).AngleTo(mesh.Vertices[b] - mesh.Vertices[v]) > Vec.Radians(20);
        }

        private static double Extent(IEnumerable<Vec> points)
        {
            var (min, max) = PolyMesh.BoundsOf(points);
            return max.DistanceTo(min);
        }

        private static Xform FrameOf(PolyMesh mesh, List<int> polygons)
        {
            var sum = polygons.Aggregate(Vec.Zero, (s, f) => s + mesh.FaceNormal(mesh.Faces[f]));
            var z = sum.IsZero(1e-9) ? Vec.UnitZ : sum.Normalize();
            var x = z.AnyPerpendicular();
            var origin = mesh.Vertices[mesh.Faces[polygons[0]][0]];
            return new Xform(origin, x, z.Cross(x), z).Inverse();
        }
    }
}
