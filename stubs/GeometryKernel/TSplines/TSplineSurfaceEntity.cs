// Stand-in for the geometry kernel, for this library's tests and example.
// A T-spline surface: a control cage (a PolyMesh whose faces are vertex loops) with crease flags,
// its mode (box: the surface is the cage; smooth: the Catmull-Clark limit of the cage), its initial
// symmetry and its reflections. Entities never change: every edit returns a new one.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.DesignScript.Interfaces;

namespace GeometryKernel
{
    public partial class TSplineSurfaceEntity : GeometryEntity, ITSplineSurfaceEntity
    {
        public TSplineSurfaceEntity(PolyMesh cage, bool smooth, TSplineInitialSymmetryEntity symmetry = null, Xform frame = null, int spansAround = 0)
        {
            if (cage.Faces.Count == 0)
                throw new InvalidOperationException("A T-spline surface needs at least one face.");
            Cage = cage;
            Smooth = smooth;
            Symmetry = symmetry != null && !symmetry.IsNone ? symmetry : null;
            Frame = frame ?? Xform.Identity;
            SpansAround = spansAround;
            Symmetry?.Maps(Frame, SpansAround);
        }

        public PolyMesh Cage { get; }
        public bool Smooth { get; private set; }
        public HashSet<int> CreasedVertices { get; private set; } = new HashSet<int>();
        public HashSet<(int, int)> CreasedEdges { get; private set; } = new HashSet<(int, int)>();
        public TSplineInitialSymmetryEntity Symmetry { get; private set; }
        public Xform Frame { get; private set; }
        public int SpansAround { get; private set; }
        public List<TSplineReflectionEntity> ReflectionList { get; private set; } = new List<TSplineReflectionEntity>();
        public bool WeldReflections { get; private set; }
        public double WeldTolerance { get; private set; }

        /// <summary>
        /// A copy to edit before anyone sees it: same settings, its own cage and flags.
        /// </summary>
        public TSplineSurfaceEntity Copy(PolyMesh cage = null, bool? smooth = null)
        {
            return new TSplineSurfaceEntity(cage ?? new PolyMesh(Cage.Vertices, Cage.Faces), smooth ?? Smooth)
            {
                CreasedVertices = new HashSet<int>(CreasedVertices), CreasedEdges = new HashSet<(int, int)>(CreasedEdges),
                Symmetry = Symmetry, Frame = Frame, SpansAround = SpansAround, ReflectionList = ReflectionList.ToList(),
                WeldReflections = WeldReflections, WeldTolerance = WeldTolerance,
            };
        }

        public static (int, int) Key(int a, int b) => a < b ? (a, b) : (b, a);

        public sealed class Topology
        {
            public Topology(PolyMesh m)
            {
                Edges = m.Edges();
                EdgeIndex = Edges.Select((e, i) => (e, i)).ToDictionary(p => p.e, p => p.i);
                EdgeFaces = Edges.Select(_ => new List<int>()).ToArray();
                VertexFaces = m.Vertices.Select(_ => new List<int>()).ToArray();
                VertexEdges = m.Vertices.Select(_ => new List<int>()).ToArray();
                for (int f = 0; f < m.Faces.Count; f++)
                {
                    var loop = m.Faces[f];
                    for (int i = 0; i < loop.Length; i++)
                    {
                        EdgeFaces[EdgeIndex[Key(loop[i], loop[(i + 1) % loop.Length])]].Add(f);
                        if (!VertexFaces[loop[i]].Contains(f))
                            VertexFaces[loop[i]].Add(f);
                    }
                }
                for (int e = 0; e < Edges.Count; e++)
                {
                    VertexEdges[Edges[e].Item1].Add(e);
                    VertexEdges[Edges[e].Item2].Add(e);
                    // Each edge runs the way its first face goes round.
                    if (!Runs(m.Faces[EdgeFaces[e][0]], Edges[e].Item1, Edges[e].Item2))
                        Edges[e] = (Edges[e].Item2, Edges[e].Item1);
                }
                Live = Enumerable.Range(0, m.Vertices.Count).Where(v => VertexFaces[v].Count > 0).ToArray();
            }

            public List<(int A, int B)> Edges { get; }
            public Dictionary<(int, int), int> EdgeIndex { get; }
            public List<int>[] EdgeFaces { get; }
            public List<int>[] VertexFaces { get; }
            public List<int>[] VertexEdges { get; }
            public int[] Live { get; }
        }

        private Topology topo;
        public Topology Topo => topo ??= new Topology(Cage);

        public ITSplineVertexEntity Vertex(int i) => new TSplineVertexEntity(this, i);
        public ITSplineEdgeEntity Edge(int i) => new TSplineEdgeEntity(this, i);
        public ITSplineFaceEntity Face(int i) => new TSplineFaceEntity(this, i);

        public bool IsBorderVertex(int v) => Topo.VertexEdges[v].Any(e => Topo.EdgeFaces[e].Count == 1);

        /// <summary>
        /// Manifold when no edge at the vertex has more than two faces and its faces make one fan.
        /// </summary>
        public bool IsManifoldVertex(int v)
        {
            if (Topo.VertexEdges[v].Any(e => Topo.EdgeFaces[e].Count > 2))
                return false;
            return FanGroups(v, e => false).Count == 1;
        }

        /// <summary>
        /// The vertex's faces grouped into fans joined through edges at it that are not cut.
        /// </summary>
        public List<List<int>> FanGroups(int v, Func<int, bool> cut)
        {
            var faces = Topo.VertexFaces[v];
            var group = faces.ToDictionary(f => f, f => f);
            int Find(int f) => group[f] == f ? f : group[f] = Find(group[f]);
            foreach (var e in Topo.VertexEdges[v].Where(e => !cut(e)))
            {
                var fs = Topo.EdgeFaces[e];
                for (int i = 1; i < fs.Count; i++)
                    group[Find(fs[i])] = Find(fs[0]);
            }
            return faces.GroupBy(Find).Select(g => g.ToList()).ToList();
        }

        /// <summary>
        /// A corner of a loop whose two sides run on in one straight line (a T-junction).
        /// </summary>
        public bool IsStraight(int[] loop, int i)
        {
            var p = Cage.Vertices[loop[i]];
            Vec a = Cage.Vertices[loop[(i + loop.Length - 1) % loop.Length]] - p, b = Cage.Vertices[loop[(i + 1) % loop.Length]] - p;
            return !a.IsZero(1e-12) && !b.IsZero(1e-12) && a.Normalize().Dot(b.Normalize()) < -1 + 1e-9;
        }

        public int StraightCorners(int v) => Topo.VertexFaces[v].Count(f => IsStraight(Cage.Faces[f], Array.IndexOf(Cage.Faces[f], v)));

        private ITSplineVertexEntity[] VerticesWhere(Func<TSplineVertexEntity, bool> which) =>
            Topo.Live.Select(i => new TSplineVertexEntity(this, i)).Where(which).ToArray();
        private ITSplineEdgeEntity[] EdgesWhere(Func<TSplineEdgeEntity, bool> which) =>
            Enumerable.Range(0, Topo.Edges.Count).Select(i => new TSplineEdgeEntity(this, i)).Where(which).ToArray();
        private ITSplineFaceEntity[] FacesWhere(Func<TSplineFaceEntity, bool> which) =>
            Enumerable.Range(0, Cage.Faces.Count).Select(i => new TSplineFaceEntity(this, i)).Where(which).ToArray();
        private bool IsBorderFace(TSplineFaceEntity f) => f.Edges.Any(e => e.IsBorder);

        public ITSplineVertexEntity[] Vertices => VerticesWhere(v => true);
        public ITSplineVertexEntity[] RegularVertices => VerticesWhere(v => v.IsManifold && !v.IsStarPoint && !v.IsTPoint);
        public ITSplineVertexEntity[] StarPointVertices => VerticesWhere(v => v.IsStarPoint);
        public ITSplineVertexEntity[] TPointVertices => VerticesWhere(v => v.IsTPoint);
        public ITSplineVertexEntity[] NonManifoldVertices => VerticesWhere(v => !v.IsManifold);
        public ITSplineVertexEntity[] BorderVertices => VerticesWhere(v => IsBorderVertex(v.Index));
        public ITSplineVertexEntity[] InnerVertices => VerticesWhere(v => !IsBorderVertex(v.Index));
        public ITSplineEdgeEntity[] Edges => EdgesWhere(e => true);
        public ITSplineEdgeEntity[] NonManifoldEdges => EdgesWhere(e => !e.IsManifold);
        public ITSplineEdgeEntity[] BorderEdges => EdgesWhere(e => e.IsBorder);
        public ITSplineEdgeEntity[] InnerEdges => EdgesWhere(e => e.FaceIndices.Count == 2);
        public ITSplineFaceEntity[] Faces => FacesWhere(f => true);
        public ITSplineFaceEntity[] RegularFaces => FacesWhere(f => f.Sides == 4);
        public ITSplineFaceEntity[] NGonFaces => FacesWhere(f => f.Sides != 4);
        public ITSplineFaceEntity[] BorderFaces => FacesWhere(IsBorderFace);
        public ITSplineFaceEntity[] InnerFaces => FacesWhere(f => !IsBorderFace(f));
        public int VerticesCount => Topo.Live.Length;
        public int EdgesCount => Topo.Edges.Count;
        public int FacesCount => Cage.Faces.Count;

        IVertexEntity[] ITopologyEntity.Vertices => Vertices;
        IEdgeEntity[] ITopologyEntity.Edges => Edges;
        IFaceEntity[] ITopologyEntity.Faces => Faces;

        public Dictionary<string, ITSplineVertexEntity[]> DecomposedVertices() => new Dictionary<string, ITSplineVertexEntity[]>
        {
            ["all"] = Vertices, ["regular"] = RegularVertices, ["tPoints"] = TPointVertices, ["starPoints"] = StarPointVertices,
            ["nonManifold"] = NonManifoldVertices, ["border"] = BorderVertices, ["inner"] = InnerVertices,
        };

        public Dictionary<string, ITSplineEdgeEntity[]> DecomposedEdges() => new Dictionary<string, ITSplineEdgeEntity[]>
        {
            ["all"] = Edges, ["nonManifold"] = NonManifoldEdges, ["border"] = BorderEdges, ["inner"] = InnerEdges,
        };

        public Dictionary<string, ITSplineFaceEntity[]> DecomposedFaces() => new Dictionary<string, ITSplineFaceEntity[]>
        {
            ["all"] = Faces, ["regular"] = RegularFaces, ["nGons"] = NGonFaces, ["border"] = BorderFaces, ["inner"] = InnerFaces,
        };

        public ITSplineVertexEntity VertexByIndex(int index)
        {
            if (index < 0 || index >= Cage.Vertices.Count || Topo.VertexFaces[index].Count == 0)
                throw new ArgumentException("No vertex has the index " + index + ".");
            return Vertex(index);
        }

        public ITSplineEdgeEntity EdgeByIndex(int index) => Edge(Check(index, EdgesCount, "edge"));
        public ITSplineFaceEntity FaceByIndex(int index) => Face(Check(index, FacesCount, "face"));

        private static int Check(int index, int count, string what)
        {
            if (index < 0 || index >= count)
                throw new ArgumentException("No " + what + " has the index " + index + "; there are " + count + ".");
            return index;
        }

        public bool IsClosed => FacesCount > 0 && Topo.EdgeFaces.All(f => f.Count >= 2);
        public bool IsWaterTight => IsClosed && Topo.EdgeFaces.All(f => f.Count == 2) && Topo.Live.All(IsManifoldVertex) && Oriented();
        public bool IsExtractable => FacesCount > 0 && Topo.EdgeFaces.All(f => f.Count <= 2) && Topo.Live.All(IsManifoldVertex);
        public bool IsInBoxMode => !Smooth;
        public bool IsStandard => Topo.Live.All(v => StraightCorners(v) == 0);
        public ITSplineReflectionEntity[] Reflections => ReflectionList.ToArray();

        /// <summary>
        /// Every inner edge is run one way by one face and the other way by the other.
        /// </summary>
        private bool Oriented() => Enumerable.Range(0, EdgesCount).All(e => Topo.EdgeFaces[e].Count != 2 ||
            Runs(Cage.Faces[Topo.EdgeFaces[e][0]], Topo.Edges[e].A, Topo.Edges[e].B) != Runs(Cage.Faces[Topo.EdgeFaces[e][1]], Topo.Edges[e].A, Topo.Edges[e].B));

        public static bool Runs(int[] loop, int a, int b) => Enumerable.Range(0, loop.Length).Any(i => loop[i] == a && loop[(i + 1) % loop.Length] == b);

        private Vec[] limit;

        /// <summary>
        /// Where the surface passes near the cage: for each vertex, edge and face (in the order of one
        /// subdivision's points), its point on the surface.
        /// </summary>
        public Vec[] SurfacePoints => limit ??= LimitPoints(Cage, Smooth, CreasedEdges, CreasedVertices);

        private Vec NormalAround(IEnumerable<int> faces) => faces.Aggregate(Vec.Zero, (s, f) => s + Cage.FaceNormal(Cage.Faces[f]));

        public TSplineUVNFrameEntity VertexFrame(int v)
        {
            var other = Other(Topo, Topo.VertexEdges[v][0], v);
            return new TSplineUVNFrameEntity(SurfacePoints[v], Cage.Vertices[other] - Cage.Vertices[v], NormalAround(Topo.VertexFaces[v]));
        }

        public TSplineUVNFrameEntity EdgeFrame(int e)
        {
            var (a, b) = Topo.Edges[e];
            return new TSplineUVNFrameEntity(SurfacePoints[Cage.Vertices.Count + e], Cage.Vertices[b] - Cage.Vertices[a], NormalAround(Topo.EdgeFaces[e]));
        }

        public TSplineUVNFrameEntity FaceFrame(int f)
        {
            var loop = Cage.Faces[f];
            return new TSplineUVNFrameEntity(SurfacePoints[Cage.Vertices.Count + EdgesCount + f], Cage.Vertices[loop[1]] - Cage.Vertices[loop[0]], Cage.FaceNormal(loop));
        }
    }
}
