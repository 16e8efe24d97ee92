// Stand-in for the geometry kernel, for this library's tests and example.
// The parts of a T-spline surface (vertices, edges, faces of its control cage, frames) and its
// symmetry settings. A part is its surface and an index; every query reads the surface's cage.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.DesignScript.Interfaces;

namespace GeometryKernel
{
    /// <summary>
    /// Vertex, edge and face parts answer topology and shape queries (valence, T-points, star
    /// points, border and manifold tests, adjacent parts, info dictionaries) by delegating to their
    /// owning surface. Two parts compare equal only when their type, owner and index all match. The
    /// frame class makes N and U unit length and perpendicular: it removes U's component along N,
    /// and falls back to some perpendicular vector when either one is near zero. Initial symmetry
    /// gives either rotations that split the spans around into equal groups, or each non-empty
    /// combination of the chosen axis mirrors. A reflection gives either its segment rotations or
    /// one mirror in its plane.
    /// </summary>
    public abstract class TSplinePart : Entity
    {
        protected TSplinePart(TSplineSurfaceEntity owner, int index)
        {
            Owner = owner;
            Index = index;
        }

        public TSplineSurfaceEntity Owner { get; }
        public int Index { get; }

        public override bool Equals(object obj) => obj is TSplinePart p && p.GetType() == GetType() && p.Owner == Owner && p.Index == Index;
        public override int GetHashCode() => HashCode.Combine(Owner, Index, GetType());
    }

    public class TSplineVertexEntity : TSplinePart, ITSplineVertexEntity
    {
        public TSplineVertexEntity(TSplineSurfaceEntity owner, int index) : base(owner, index) { }

        public Vec Position => Owner.Cage.Vertices[Index];
        public IPointEntity PointGeometry => Position.ToPoint();
        public ITSplineEdgeEntity[] AdjacentEdges => Owner.Topo.VertexEdges[Index].Select(Owner.Edge).ToArray();
        public ITSplineFaceEntity[] AdjacentFaces => Owner.Topo.VertexFaces[Index].Select(Owner.Face).ToArray();
        public int Valence => Owner.Topo.VertexEdges[Index].Count;
        public int FunctionalValence => Valence + Owner.StraightCorners(Index);
        public bool IsTPoint => Owner.StraightCorners(Index) > 0;
        public bool IsStarPoint => !IsTPoint && (Owner.IsBorderVertex(Index) ? Valence > 3 : Valence != 4);
        public bool IsManifold => Owner.IsManifoldVertex(Index);
        public ITSplineUVNFrameEntity UVNFrame => Owner.VertexFrame(Index);

        public Dictionary<string, object> Info() => new Dictionary<string, object>
        {
            ["uvnFrame"] = UVNFrame, ["index"] = Index, ["isStarPoint"] = IsStarPoint, ["isTPoint"] = IsTPoint,
            ["isManifold"] = IsManifold, ["valence"] = Valence, ["functionalValence"] = FunctionalValence,
        };
    }

    public class TSplineEdgeEntity : TSplinePart, ITSplineEdgeEntity
    {
        public TSplineEdgeEntity(TSplineSurfaceEntity owner, int index) : base(owner, index) { }

        public (int A, int B) Ends => Owner.Topo.Edges[Index];
        public List<int> FaceIndices => Owner.Topo.EdgeFaces[Index];
        public ITSplineVertexEntity StartVertex => Owner.Vertex(Ends.A);
        public ITSplineVertexEntity EndVertex => Owner.Vertex(Ends.B);
        public ITSplineFaceEntity[] AdjacentFaces => FaceIndices.Distinct().Select(Owner.Face).ToArray();
        public bool IsBorder => FaceIndices.Count == 1;
        public bool IsManifold => FaceIndices.Count <= 2;
        public ITSplineUVNFrameEntity UVNFrame => Owner.EdgeFrame(Index);
        public ICurveEntity CurveGeometry => new LineEntity(Owner.Cage.Vertices[Ends.A], Owner.Cage.Vertices[Ends.B]);
        public ICoEdgeEntity[] CoEdges => new ICoEdgeEntity[0];

        IFaceEntity[] IEdgeEntity.AdjacentFaces => AdjacentFaces;
        IVertexEntity IEdgeEntity.StartVertex => StartVertex;
        IVertexEntity IEdgeEntity.EndVertex => EndVertex;

        public Dictionary<string, object> Info() => new Dictionary<string, object>
        {
            ["uvnFrame"] = UVNFrame, ["index"] = Index, ["isBorder"] = IsBorder, ["isManifold"] = IsManifold,
        };
    }

    public class TSplineFaceEntity : TSplinePart, ITSplineFaceEntity
    {
        public TSplineFaceEntity(TSplineSurfaceEntity owner, int index) : base(owner, index) { }

        public int[] Loop => Owner.Cage.Faces[Index];
        public ITSplineVertexEntity[] Vertices => Loop.Select(Owner.Vertex).ToArray();
        public ITSplineEdgeEntity[] Edges => Loop.Select((v, i) => Owner.Edge(Owner.Topo.EdgeIndex[TSplineSurfaceEntity.Key(v, Loop[(i + 1) % Loop.Length])])).ToArray();
        public int Valence => Loop.Length;
        public int Sides => Loop.Length - Enumerable.Range(0, Loop.Length).Count(i => Owner.IsStraight(Loop, i));
        public ITSplineUVNFrameEntity UVNFrame => Owner.FaceFrame(Index);

        IVertexEntity[] IFaceEntity.Vertices => Vertices;

        public Dictionary<string, object> Info() => new Dictionary<string, object>
        {
            ["uvnFrame"] = UVNFrame, ["index"] = Index, ["valence"] = Valence, ["sides"] = Sides,
        };
    }

    public class TSplineUVNFrameEntity : Entity, ITSplineUVNFrameEntity
    {
        /// <summary>
        /// A frame at a point of the surface: U along the part, N the surface normal, V = N x U.
        /// </summary>
        public TSplineUVNFrameEntity(Vec position, Vec u, Vec normal)
        {
            N = normal.IsZero(1e-12) ? u.AnyPerpendicular() : normal.Normalize();
            var t = u - N * u.Dot(N);
            U = t.IsZero(1e-12) ? N.AnyPerpendicular() : t.Normalize();
            P = position;
        }

        public Vec P { get; }
        public Vec U { get; }
        public Vec N { get; }
        public IPointEntity Position => P.ToPoint();
        IVectorEntity ITSplineUVNFrameEntity.U => U.ToVector();
        public IVectorEntity V => N.Cross(U).ToVector();
        public IVectorEntity Normal => N.ToVector();
    }

    public class TSplineInitialSymmetryEntity : Entity, ITSplineInitialSymmetryEntity
    {
        public TSplineInitialSymmetryEntity(bool radial, int faces, bool x, bool y, bool z)
        {
            if (radial && faces < 1)
                throw new ArgumentException("Radial symmetry needs at least one face per segment.");
            IsRadial = radial; RadialSymmetryFaces = faces; XAxis = x; YAxis = y; ZAxis = z;
        }

        public bool IsRadial { get; }
        public int RadialSymmetryFaces { get; }
        public bool XAxis { get; }
        public bool YAxis { get; }
        public bool ZAxis { get; }
        public bool IsNone => !IsRadial && !XAxis && !YAxis && !ZAxis;

        /// <summary>
        /// The maps of the symmetry group (the identity left out) about a primitive's frame, whose
        /// Z axis it turns about with spansAround spans; a primitive with none takes no radial symmetry.
        /// </summary>
        public List<Xform> Maps(Xform frame, int spansAround)
        {
            var maps = new List<Xform>();
            if (IsRadial)
            {
                if (spansAround == 0 || spansAround % RadialSymmetryFaces != 0)
                    throw new ArgumentException("Radial symmetry needs a primitive that turns about an axis, with spans around that the symmetric faces divide.");
                int n = spansAround / RadialSymmetryFaces;
                for (int k = 1; k < n; k++)
                    maps.Add(Xform.Rotation(frame.Origin, frame.ZAxis, 360.0 * k / n));
                return maps;
            }
            var mirrors = new[] { (XAxis, frame.XAxis), (YAxis, frame.YAxis), (ZAxis, frame.ZAxis) }.Where(m => m.Item1)
                .Select(m => Xform.Mirror(frame.Origin, m.Item2)).ToList();
            for (int mask = 1; mask < 1 << mirrors.Count; mask++)
                maps.Add(Enumerable.Range(0, mirrors.Count).Where(i => (mask >> i & 1) == 1).Aggregate(Xform.Identity, (x, i) => x.Then(mirrors[i])));
            return maps;
        }
    }

    public class TSplineReflectionEntity : Entity, ITSplineReflectionEntity
    {
        public TSplineReflectionEntity(PlaneEntity plane, bool radial, int segments, double angle)
        {
            if (radial && segments < 1)
                throw new ArgumentException("A radial reflection needs at least one segment.");
            PlaneValue = plane;
            IsRadial = radial;
            SegmentsCount = radial ? segments : 1;
            SegmentAngle = radial ? (angle == 0 ? 360.0 / segments : angle) : 0;
        }

        public PlaneEntity PlaneValue { get; }
        public bool IsRadial { get; }
        public int SegmentsCount { get; }
        public double SegmentAngle { get; }
        public IPlaneEntity Plane => PlaneValue;
        public IVectorEntity Axis => PlaneValue.Normal.ToVector();

        /// <summary>
        /// The copies it makes: a mirror in the plane, or turns about its normal by each segment angle.
        /// </summary>
        public IEnumerable<Xform> Copies() => IsRadial
            ? Enumerable.Range(1, SegmentsCount - 1).Select(k => Xform.Rotation(PlaneValue.Origin, PlaneValue.Normal, k * SegmentAngle))
            : new[] { Xform.Mirror(PlaneValue.Origin, PlaneValue.Normal) };
    }
}
