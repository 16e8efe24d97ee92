// Stand-in for the geometry kernel, for this library's tests and example.
// A mesh: an indexed mesh of triangles and quads.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using Autodesk.DesignScript.Interfaces;

namespace GeometryKernel
{
    public partial class MeshEntity : Entity, IMeshEntity
    {
        public MeshEntity(PolyMesh mesh)
        {
            Mesh = mesh;
        }

        public PolyMesh Mesh { get; }

        public IIndexGroupEntity[] FaceIndices => Mesh.Faces.Select(f => new IndexGroupEntity(f.ToArray())).ToArray();
        public IPointEntity[] VertexPositions => Mesh.Vertices.Select(v => v.ToPoint()).ToArray();
        public int VertexCount => Mesh.Vertices.Count;
        public int EdgeCount => Mesh.Edges().Count;
        public int TriangleCount => Mesh.TriangleIndices().Count();
        public double Volume => Mesh.Volume;
        public double Area => Mesh.Area;
        public double[] VerticesAsThreeNumbers => Mesh.Vertices.SelectMany(v => v.ToArray()).ToArray();
        public double[] EdgesAsSixNumbers => Mesh.Edges().SelectMany(e => Mesh.Vertices[e.Item1].ToArray().Concat(Mesh.Vertices[e.Item2].ToArray())).ToArray();
        public double[] TrianglesAsNineNumbers => Mesh.Triangles().SelectMany(t => t.A.ToArray().Concat(t.B.ToArray()).Concat(t.C.ToArray())).ToArray();
        public List<int> VertexIndicesByTri() => Mesh.TriangleIndices().SelectMany(t => t).ToList();
        public ILineEntity[] Edges() => Mesh.Edges().Select(e => new LineEntity(Mesh.Vertices[e.Item1], Mesh.Vertices[e.Item2])).ToArray();
        public ISurfaceEntity[] Triangles() => Mesh.Triangles().Select(t => SurfaceEntity.ByPolygon(new[] { t.A, t.B, t.C })).ToArray();
        public IVectorEntity[] TriangleNormals() => Mesh.Triangles().Select(t => PolyMesh.NewellNormal(new[] { t.A, t.B, t.C }).ToVector()).ToArray();
        public IPointEntity[] TriangleCentroids() => Mesh.Triangles().Select(t => ((t.A + t.B + t.C) / 3).ToPoint()).ToArray();
        public IMeshEntity[] Explode() => Mesh.Components().Select(m => new MeshEntity(m)).ToArray();

        public IBoundingBoxEntity BoundingBox()
        {
            var (min, max) = Mesh.Bounds;
            return new BoundingBoxEntity(min, max);
        }

        /// <summary>
        /// The mean of the normals of the faces about each vertex, weighted by their areas.
        /// </summary>
        public IVectorEntity[] VertexNormals
        {
            get
            {
                var sums = new Vec[Mesh.Vertices.Count];
                foreach (var t in Mesh.TriangleIndices())
                {
                    Vec a = Mesh.Vertices[t[0]], b = Mesh.Vertices[t[1]], c = Mesh.Vertices[t[2]];
                    foreach (var i in t)
                        sums[i] += (b - a).Cross(c - a);
                }
                return sums.Select(s => (s.IsZero(1e-15) ? Vec.Zero : s.Normalize()).ToVector()).ToArray();
            }
        }

        public IMeshEntity BooleanUnion(IMeshEntity tool) => Boolean(tool, BooleanOp.Union);
        public IMeshEntity BooleanDifference(IMeshEntity tool) => Boolean(tool, BooleanOp.Difference);
        public IMeshEntity BooleanIntersection(IMeshEntity tool) => Boolean(tool, BooleanOp.Intersection);

        private MeshEntity Boolean(IMeshEntity tool, BooleanOp op)
        {
            var other = ((MeshEntity)tool).Mesh;
            if (!Mesh.IsClosed || !other.IsClosed)
                throw new InvalidOperationException("A mesh boolean needs two closed meshes.");
            return new MeshEntity(MeshShapes.Fanned(PolyMesh.Boolean(Mesh, other, op)));
        }

        public IMeshEntity Repair() => new MeshEntity(MeshEdits.Repair(Mesh));
        public IMeshEntity CloseCracks() => new MeshEntity(MeshEdits.CloseCracks(Mesh));
        public IMeshEntity MakeWatertight() => new MeshEntity(MeshEdits.Repair(MeshEdits.CapHoles(MeshEdits.CloseCracks(Mesh))));

        public IMeshEntity MakeHollow(int holeCount, double holeRadius, double wallThickness, double solidResolution, double meshResolution)
        {
            // This stub never passes solidResolution on, so that argument has no effect here,
            // whereas the kernel's hollowing uses it as the resolution of the solid it builds.
            return new MeshEntity(MeshEdits.Hollow(Mesh, holeCount, holeRadius, wallThickness, meshResolution));
        }

        public IMeshEntity GenerateSupport(double baseHeight, double baseDiameter, double postDiameter, double tipHeight, double tipDiameter)
        {
            return new MeshEntity(MeshEdits.Supports(Mesh, baseHeight, baseDiameter, postDiameter, tipHeight, tipDiameter));
        }

        public IMeshEntity Reduce(double triangleCount) => new MeshEntity(MeshEdits.Reduce(Mesh, triangleCount));
        public IMeshEntity Remesh() => new MeshEntity(MeshEdits.Remesh(Mesh));
        public IMeshEntity Smooth(double scale) => new MeshEntity(MeshEdits.Smooth(Mesh, scale));
        public IMeshEntity PlaneCut(IPlaneEntity plane, bool makeSolid) => new MeshEntity(MeshEdits.PlaneCut(Mesh, plane.ToPlane(), makeSolid));

        public IPolyCurveEntity[] Intersect(IPlaneEntity intersectionPlane)
        {
            return MeshEdits.Sections(Mesh, intersectionPlane.ToPlane())
                .Select(c => new PolyCurveEntity(c.Select(s => (CurveEntity)new LineEntity(s.Item1, s.Item2)).ToList())).ToArray();
        }

        public IPointEntity Project(IPointEntity point, IVectorEntity dir) => MeshEdits.Project(Mesh, point.ToVec(), dir.ToVec()).ToPoint();
        public IPointEntity Nearest(IPointEntity point) => Mesh.ClosestPoint(point.ToVec()).ToPoint();

        private MeshEntity Transformed(Xform x) => new MeshEntity(Mesh.Transform(x));
        public IMeshEntity Mirror(IPlaneEntity mirrorPlane) => Transformed(Xform.Mirror(mirrorPlane.ToPlane().Origin, mirrorPlane.ToPlane().Normal));
        public IMeshEntity Rotate(IVectorEntity axis, double degrees) => Transformed(Xform.Rotation(Vec.Zero, axis.ToVec(), degrees));
        public IMeshEntity Scale(double scaleFactor) => Scale(scaleFactor, scaleFactor, scaleFactor);
        public IMeshEntity Scale(double x, double y, double z) => Transformed(Xform.Scaling(Xform.Identity, x, y, z));
        public IMeshEntity Translate(IVectorEntity vector) => Transformed(Xform.Translation(vector.ToVec()));
        public IMeshEntity Translate(IVectorEntity vector, double distance) => Transformed(Xform.Translation(vector.ToVec().Normalize() * distance));
        public IMeshEntity Translate(double x, double y, double z) => Transformed(Xform.Translation(new Vec(x, y, z)));

        public string MeshToJson(double scaleFactor) => ToJson(scaleFactor);

        public override string ToJson(double scaleFactor)
        {
            return JsonSerializer.Serialize(new MeshJson
            {
                Vertices = Mesh.Vertices.Select(v => (v * scaleFactor).ToArray()).ToArray(),
                Faces = Mesh.Faces.ToArray(),
            });
        }

        public static MeshEntity FromJson(string json, double scaleFactor)
        {
            var m = Conv.FromJson<MeshJson>(json);
            if (m?.Vertices == null || m.Faces == null || m.Vertices.Any(v => v?.Length != 3) || m.Faces.Any(f => f == null))
                throw new ArgumentException("The JSON form of a mesh has Vertices of three numbers each and Faces.");
            return new MeshEntity(new PolyMesh(m.Vertices.Select(v => Vec.FromArray(v) / scaleFactor), m.Faces));
        }

        private class MeshJson
        {
            public double[][] Vertices { get; set; }
            public int[][] Faces { get; set; }
        }
    }
}
