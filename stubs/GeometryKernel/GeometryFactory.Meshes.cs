// Stand-in for the geometry kernel, for this library's tests and example.
// The mesh constructors and files.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.DesignScript.Interfaces;

namespace GeometryKernel
{
    public partial class GeometryFactory
    {
        public IMeshEntity MeshByPointsFaceIndices(IPointEntity[] vertexPositions, IIndexGroupEntity[] indices)
        {
            return new MeshEntity(new PolyMesh(vertexPositions.Select(p => p.ToVec()), indices.Select(g => g.Indices)));
        }

        /// <summary>
        /// Each three indices make a triangle.
        /// </summary>
        public IMeshEntity MeshByVerticesAndIndices(IPointEntity[] vertices, IEnumerable<int> indices)
        {
            var list = indices.ToList();
            if (list.Count % 3 != 0)
                throw new ArgumentException("Triangle indices come in threes: " + list.Count + " indices leave a group of fewer than three.");
            return new MeshEntity(new PolyMesh(vertices.Select(p => p.ToVec()), list.Chunk(3)));
        }

        /// <summary>
        /// A grid in the XY plane, centred at the origin.
        /// </summary>
        public IMeshEntity MeshPlane(IPointEntity origin, double xWidth, double yWidth, int xDivisions, int yDivisions)
        {
            MeshShapes.Positive(xWidth, yWidth);
            Vec x = Vec.UnitX * xWidth, y = Vec.UnitY * yWidth;
            return new MeshEntity(MeshShapes.Grid(origin.ToVec() - (x + y) / 2, x, y, MeshShapes.Cells(xDivisions), MeshShapes.Cells(yDivisions)));
        }

        /// <summary>
        /// A box centred at the origin: length along X, width along Y, height along Z.
        /// </summary>
        public IMeshEntity MeshCuboid(IPointEntity origin, double length, double width, double height, int xDivisions, int yDivisions, int zDivisions)
        {
            return new MeshEntity(MeshShapes.Cuboid(origin.ToVec(), length, width, height, MeshShapes.Cells(xDivisions), MeshShapes.Cells(yDivisions), MeshShapes.Cells(zDivisions)));
        }

        /// <summary>
        /// An icosphere subdivided the given number of times, or a UV sphere with that many points around.
        /// </summary>
        public IMeshEntity MeshSphere(IPointEntity origin, double radius, int divisions, bool icosphere)
        {
            return new MeshEntity(icosphere ? MeshShapes.Icosphere(origin.ToVec(), radius, divisions) : MeshShapes.UVSphere(origin.ToVec(), radius, MeshShapes.Segments(divisions)));
        }

        public IMeshEntity MeshCone(IPointEntity origin, double baseRadius, double topRadius, double height, int divisions, bool cap)
        {
            return new MeshEntity(MeshShapes.Cone(origin.ToVec(), baseRadius, topRadius, height, MeshShapes.Segments(divisions), cap));
        }

        /// <summary>
        /// The polycurve's segments (lines by their ends, other curves sampled) swept along the
        /// direction; a closed polycurve can be capped at both ends.
        /// </summary>
        public IMeshEntity MeshExtrudePolyCurve(IPolyCurveEntity polycurve, double height, IVectorEntity direction, bool cap)
        {
            MeshShapes.Positive(height);
            var offset = direction.ToVec().Normalize() * height;
            var points = new List<Vec>();
            foreach (var c in ((PolyCurveEntity)polycurve).Segments)
            {
                int n = c is LineEntity ? 1 : 16;
                for (int i = points.Count == 0 ? 0 : 1; i <= n; i++)
                    points.Add(c.PointAt(c.T0 + (c.T1 - c.T0) * i / n));
            }
            bool closed = points.Count > 3 && points[0].AlmostEquals(points[^1]);
            if (closed)
                points.RemoveAt(points.Count - 1);
            if (closed && PolyMesh.NewellNormal(points).Dot(offset) < 0)
                points.Reverse();
            return new MeshEntity(MeshShapes.Loft(new[] { points, points.Select(p => p + offset).ToList() }, closed, cap && closed, cap && closed));
        }

        /// <summary>
        /// A solid's own mesh; a surface sampled on a grid that doubles until the middle of every
        /// cell lies within the tolerance (by default a thousandth of the surface's size) of its corners' mean.
        /// </summary>
        public IMeshEntity MeshByGeometry(IGeometryEntity inputGeometry, double tolerance, int maxGridLines)
        {
            if (inputGeometry is SolidEntity solid)
                return new MeshEntity(MeshShapes.Fanned(solid.Mesh));
            if (!(inputGeometry is SurfaceEntity s))
                throw new ArgumentException("Only a solid or a surface can be made into a mesh, not a " + inputGeometry.GetType().Name + ".");
            if (maxGridLines < 1)
                throw new ArgumentException("The number of grid lines must be at least one.");
            if (tolerance <= 0)
            {
                var (min, max) = s.Tessellate(8, 8).Bounds;
                tolerance = 1e-3 * max.DistanceTo(min);
            }
            Vec At(double i, double j, int n) => s.PointAt(s.U0 + (s.U1 - s.U0) * i / n, s.V0 + (s.V1 - s.V0) * j / n);
            double Deviation(int n) => Enumerable.Range(0, n * n).Max(k =>
            {
                int i = k % n, j = k / n;
                var mean = (At(i, j, n) + At(i + 1, j, n) + At(i, j + 1, n) + At(i + 1, j + 1, n)) / 4;
                return At(i + 0.5, j + 0.5, n).DistanceTo(mean);
            });
            int grid = 1;
            while (grid < maxGridLines && Deviation(grid) > tolerance)
                grid = Math.Min(2 * grid, maxGridLines);
            return new MeshEntity(s.Tessellate(grid, grid));
        }

        public string MeshExportMeshes(string filename, IMeshEntity[] meshes) => Stl.Write(filename, meshes.Select(m => ((MeshEntity)m).Mesh));
        public IMeshEntity[] MeshImportFile(string fileName) => Stl.Read(fileName).Select(m => (IMeshEntity)new MeshEntity(m)).ToArray();
        public IMeshEntity MeshFromJson(string json, double scaleFactor) => MeshEntity.FromJson(json, scaleFactor);
    }
}
