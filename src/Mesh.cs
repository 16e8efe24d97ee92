using System;
using System.Collections.Generic;
using System.Linq;

using DynamoServices;

using Autodesk.DesignScript.Interfaces;
using Autodesk.DesignScript.Runtime;
using Autodesk.DesignScript.Geometry.Properties;

namespace Autodesk.DesignScript.Geometry
{
    /// <summary>
    /// A ProtoGeometry Mesh entity.
    /// </summary>
    public partial class Mesh : DesignScriptEntity
    {
        /// <summary>
        /// Constructs a new instance of the <see cref="Mesh"/> class.
        /// </summary>
        internal Mesh(IMeshEntity host) : base(host)
        {

        }

        public override string ToString()
        {
          return "Mesh";
        }

        #region internal methods

        internal static Mesh Wrap(IMeshEntity host)
        {
            if (host == null)
                return null;

            return new Mesh(host);
        }

        internal static Mesh[] Wrap(IMeshEntity[] hosts)
        {
            return hosts.Select(x => Mesh.Wrap(x)).ToArray();
        }

        internal static Mesh[][] Wrap(IMeshEntity[][] hosts)
        {
            return hosts.Select(x => Mesh.Wrap(x)).ToArray();
        }

        internal static IMeshEntity[][] Unwrap(Mesh[][] o)
        {
            return o.Select(x => Unwrap(x)).ToArray();
        }

        internal static IMeshEntity[] Unwrap(Mesh[] o)
        {
            return o.Select(x => Unwrap(x)).ToArray();
        }

        internal static IMeshEntity[] Unwrap(IEnumerable<Mesh> o)
        {
            return o.Select(x => Unwrap(x)).ToArray();
        }

        internal static IMeshEntity Unwrap(Mesh o)
        {
            return o.MeshEntity;
        }
        #endregion

        #region Static methods

        /// <summary>
        ///     Create a Mesh using vertices and Normals.
        /// </summary>
        /// <param name="vertexPositions">Indexed triangle vertex positions</param>
        /// <param name="indices">A set of triangle vertex indices. Item0, Item1 and Item2 are zeroth, first and second vertex index respectively.</param>
        /// <returns>Mesh</returns>
        [IsVisibleInDynamoLibrary(false)]
        [Obsolete("This method is deprecated and will be removed in a future version of Dynamo. Use  Mesh.ByPointsIndexGroups (Point[] points, IndexGroup[] indexGroups) instead")]
        [IsObsolete("mesh_bypointsfaceindices_deprecated", typeof(Properties.Resources))]
        public static Mesh ByPointsFaceIndices(IEnumerable<Point> vertexPositions, IEnumerable<IndexGroup> indices)
        {
            LogWarningMessageEvents.OnLogInfoMessage(Resources.MeshPrecisionInfo);
            return Wrap(HostFactory.Factory.MeshByPointsFaceIndices(Point.Unwrap(vertexPositions), IndexGroup.Unwrap(indices)));
        }

        /// <summary>
        ///     Create a Mesh using vertices and Normals.
        /// </summary>
        /// <param name="points">Indexed triangle vertex positions</param>
        /// <param name="indexGroups">A set of triangle vertex indices. Item0, Item1 and Item2 are zeroth, first and second vertex index respectively.</param>
        /// <returns>Mesh</returns>
        public static Mesh ByPointsIndexGroups(IEnumerable<Point> points, IEnumerable<IndexGroup> indexGroups)
        {
            LogWarningMessageEvents.OnLogInfoMessage(Resources.MeshPrecisionInfo);
            return Wrap(HostFactory.Factory.MeshByPointsFaceIndices(Point.Unwrap(points), IndexGroup.Unwrap(indexGroups)));
        }

        /// <summary>
        ///     Create a Mesh from a STL file
        /// </summary>
        /// <param name="fileName">File name.</param>
        /// <returns>Imported mesh.</returns>
        public static Mesh[] ImportFile(string fileName)
        {
            LogWarningMessageEvents.OnLogInfoMessage(Resources.MeshPrecisionInfo);
            return Wrap(HostFactory.Factory.MeshImportFile(fileName));
        }

        /// <summary>
        /// Create a mesh by converting a Geometry to a mesh.
        /// </summary>
        /// <param name="inputGeometry">Input geometry.</param>
        /// <param name="tolerance">Tolerance describes the maximum distance between the approximating Mesh and the provided geometry.
        /// Specify negative value to allow the system to automatically define tolerance.</param>
        /// <param name="maxGridLines">Maximum grid lines.</param>
        /// <returns>Approximating Mesh.</returns>
        public static Mesh ByGeometry(Geometry inputGeometry, double tolerance = -1, int maxGridLines = 512)
        {
            LogWarningMessageEvents.OnLogInfoMessage(Resources.MeshPrecisionInfo);
            tolerance /= scaleFactor;
            return Wrap(HostFactory.Factory.MeshByGeometry(Geometry.Unwrap(inputGeometry), tolerance, maxGridLines));
        }

        /// <summary>
        /// Export a list of meshes to a STL file.
        /// </summary>
        /// <param name="filename">Path to file to export.</param>
        /// <param name="meshes">A list of meshes to export to file.</param>
        /// <returns>The path to file.</returns>
        public static string ExportMeshes(string filename, IEnumerable<Mesh> meshes)
        {
            LogWarningMessageEvents.OnLogInfoMessage(Resources.MeshPrecisionInfo);
            return HostFactory.Factory.MeshExportMeshes(filename, Unwrap(meshes));
        }

        /// <summary>
        ///     Create a Mesh using vertices and Normals/
        /// </summary>
        /// <param name="vertices">Indexed triangle vertex positions</param>
        /// <param name="indices">A set of triangle vertex indices. Item0, Item1 and Item2 are zeroth, first and second vertex index respectively.</param>
        /// <returns>Mesh</returns>
        [IsVisibleInDynamoLibrary(false)]
        [Obsolete("This method is deprecated and will be removed in a future version of Dynamo. Use Mesh.ByPointsIndices (Point[] points, int[] indices) instead")]
        [IsObsolete("mesh_byverticesandindices_deprecated", typeof(Properties.Resources))]
        public static Mesh ByVerticesAndIndices(IEnumerable<Point> vertices, IEnumerable<int> indices)
        {
            LogWarningMessageEvents.OnLogInfoMessage(Resources.MeshPrecisionInfo);
            return Wrap(HostFactory.Factory.MeshByVerticesAndIndices(Point.Unwrap(vertices), indices));
        }

        /// <summary>
        ///     Create a Mesh using points and Normals/
        /// </summary>
        /// <param name="points">Indexed triangle point positions</param>
        /// <param name="indices">A set of triangle vertex indices. Item0, Item1 and Item2 are zeroth, first and second vertex index respectively.</param>
        /// <returns>Mesh</returns>
        public static Mesh ByPointsIndices(IEnumerable<Point> points, IEnumerable<int> indices)
        {
            LogWarningMessageEvents.OnLogInfoMessage(Resources.MeshPrecisionInfo);
            return Wrap(HostFactory.Factory.MeshByVerticesAndIndices(Point.Unwrap(points), indices));
        }


        /// <summary>
        /// Create a grid oriented square mesh centered at <paramref name="origin"/>.
        /// </summary>
        /// <param name="origin">The origin point of the plane.</param>
        /// <param name="xWidth">Defines the magnitude of the x width of the plane, with the centre of the plane being 0.</param>
        /// <param name="yWidth">Defines the magnitude of the y width of the plane, with the centre of the plane being 0.</param>
        /// <param name="xDivisions">The number of cells in the x-axis of the plane.</param>
        /// <param name="yDivisions">The number of cells in the y-axis of the plane.</param>
        /// <returns>Mesh created from origin.</returns>
        public static Mesh Plane([DefaultArgument("Autodesk.DesignScript.Geometry.Point.ByCoordinates(0,0,0)")] Point origin, [Scaling(Scaling.ScalingDimensionEnum.Distance)] double xWidth = 1, [Scaling(Scaling.ScalingDimensionEnum.Distance)] double yWidth = 1, int xDivisions = 0, int yDivisions = 0)
        {
            LogWarningMessageEvents.OnLogInfoMessage(Resources.MeshPrecisionInfo);
            CheckArgsForAsmExtents(new List<double> { xWidth, yWidth });

            xWidth /= scaleFactor;
            yWidth /= scaleFactor;

            return Wrap(HostFactory.Factory.MeshPlane(Point.Unwrap(origin), xWidth, yWidth, xDivisions, yDivisions));
        }

        /// <summary>
        /// Create a grid oriented cuboid mesh centered at <paramref name="origin"/>.
        /// </summary>
        /// <param name="origin">The basepoint of the cuboid.</param>
        /// <param name="length">The length of the cuboid.</param>
        /// <param name="width">The width of the cuboid.</param>
        /// <param name="height">The height of the cuboid.</param>
        /// <param name="xDivisions">The number of divisions along the length of the cuboid.</param>
        /// <param name="yDivisions">The number of divisions along the width of the cuboid.</param>
        /// <param name="zDivisions">The number of divisions along the height of the cuboid.</param>
        /// <returns>Cuboid mesh.</returns>
        public static Mesh Cuboid([DefaultArgument("Autodesk.DesignScript.Geometry.Point.ByCoordinates(0,0,0)")] Point origin, double length = 1, double width = 1, double height = 1, int xDivisions = 0, int yDivisions = 0, int zDivisions = 0)
        {
            LogWarningMessageEvents.OnLogInfoMessage(Resources.MeshPrecisionInfo);

            CheckArgsForAsmExtents(new List<double> { width, length, height });

            width /= scaleFactor;
            length /= scaleFactor;
            height /= scaleFactor;

            return Wrap(HostFactory.Factory.MeshCuboid(Point.Unwrap(origin), length, width, height, xDivisions, yDivisions, zDivisions));
        }

        /// <summary>
        /// Create a UV sphere mesh or iSphere mesh depending on the choice.
        /// </summary>
        /// <param name="origin">Base of the sphere.</param>
        /// <param name="radius">Radius.</param>
        /// <param name="divisions">Number of divisions of the sphere.</param>
        /// <param name="icosphere">Icosphere if set to true(default), UV sphere otherwise.</param>
        /// <returns>A sphere mesh.</returns>
        public static Mesh Sphere([DefaultArgument("Autodesk.DesignScript.Geometry.Point.ByCoordinates(0,0,0)")] Point origin, double radius = 1, int divisions = 0, bool icosphere = true)
        {
            LogWarningMessageEvents.OnLogInfoMessage(Resources.MeshPrecisionInfo);
            CheckArgsForAsmExtents(new List<double> { radius });

            radius /= scaleFactor;

            return Wrap(HostFactory.Factory.MeshSphere(Point.Unwrap(origin), radius, divisions, icosphere));
        }

        /// <summary>
        /// Create a cone Mesh.
        /// </summary>
        /// <param name="origin">The basepoint of the cone.</param>
        /// <param name="baseRadius">The cone's base radius.</param>
        /// <param name="topRadius">The cone's base radius. If a value of 0 is specified this will produce a cone. Values greater than 0 will produce a truncated cone.</param>
        /// <param name="height">The height of the cone along the z-axis.</param>
        /// <param name="divisions">The number of radial point subdivisions around the mesh.</param>
        /// <param name="cap">Whether or not the end of the cone should be capped.</param>
        /// <returns>Cone as a mesh.</returns>
        public static Mesh Cone([DefaultArgument("Autodesk.DesignScript.Geometry.Point.ByCoordinates(0,0,0)")] Point origin, double baseRadius = 1, double topRadius = 0, double height = 1, int divisions = 0, bool cap = true)
        {
            LogWarningMessageEvents.OnLogInfoMessage(Resources.MeshPrecisionInfo);
            CheckArgsForAsmExtents(new List<double> { baseRadius, topRadius, height });

            baseRadius /= scaleFactor;
            topRadius /= scaleFactor;
            height /= scaleFactor;

            return Wrap(HostFactory.Factory.MeshCone(Point.Unwrap(origin), baseRadius, topRadius, height, divisions, cap));
        }

        /// <summary>
        /// Create an extruded Mesh.
        /// </summary>
        /// <param name="polycurve">Polycurve to extrude.</param>
        /// <param name="height">The height along the vector to extrude the polycurve.</param>
        /// <param name="direction">The direction or vector along which to extrude the polycurve.</param>
        /// <param name="cap">Whether or not to cap the ends.</param>
        /// <returns>Extruded surface as a mesh.</returns>
        public static Mesh ExtrudePolyCurve(PolyCurve polycurve, double height, Vector direction, bool cap = false)
        {
            LogWarningMessageEvents.OnLogInfoMessage(Resources.MeshPrecisionInfo);

            CheckArgsForAsmExtents(new List<double> { height });

            height /= scaleFactor;

            return Wrap(HostFactory.Factory.MeshExtrudePolyCurve(PolyCurve.Unwrap(polycurve), height, Vector.Unwrap(direction), cap));
        }
        #endregion
    }

    public partial class Mesh
    {
        internal IMeshEntity MeshEntity { get { return HostImpl as IMeshEntity; } }

        /// <summary>
        /// FaceIndices.
        /// </summary>
        /// <returns>An array of IndexGroup objects, each representing a group of vertex indices that together comprise a mesh face.</returns>
        public IndexGroup[] FaceIndices
        {
            get { return IndexGroup.Wrap(MeshEntity.FaceIndices); }
        }

        /// <summary>
        /// Vertex normals.
        /// </summary>
        /// <returns>Vector normals.</returns>
        [Scaling(Scaling.ScalingDimensionEnum.Area)]
        public Vector[] VertexNormals
        {
            get { return Vector.Wrap(MeshEntity.VertexNormals.Select(x => x.Scale(1 / scaleFactor)).ToArray()); }
        }

        /// <summary>
        /// Vertex positions.
        /// </summary>
        /// <returns>Points on the surface that are triangle vertex positions.</returns>
        public Point[] VertexPositions
        {
            get { return Point.Wrap(MeshEntity.VertexPositions); }
        }

        /// <summary>
        /// Number of vertices.
        /// </summary>
        /// <returns>Count of vertex indices.</returns>
        public int VertexCount { get => MeshEntity.VertexCount; }

        /// <summary>
        /// Number of edges on the mesh.
        /// </summary>
        /// <returns>Count of edges on the mesh.</returns>
        public int EdgeCount { get => MeshEntity.EdgeCount; }

        /// <summary>
        /// Number of triangles on the mesh.
        /// </summary>
        /// <returns>Calculated number of triangles on the mesh.</returns>
        public int TriangleCount { get => MeshEntity.TriangleCount; }

        /// <summary>
        /// Volume of Mesh.
        /// </summary>
        /// <returns>Useful in Volumetric Mesh analysis.</returns>
        public double Volume { get => MeshEntity.Volume * Math.Pow(scaleFactor, 3); }

        /// <summary>
        /// Area of Mesh.
        /// </summary>
        /// <returns>Useful in Surface Area of Mesh analysis.</returns>
        public double Area { get => MeshEntity.Area * Math.Pow(scaleFactor, 2); }

        /// <summary>
        /// Convert Mesh Vertices to an array of numbers.
        /// </summary>
        /// <returns>Flattened array of vertex numbers.</returns>
        public IEnumerable<double> VerticesAsThreeNumbers
        {
            get { return MeshEntity.VerticesAsThreeNumbers.Select(x => x * scaleFactor).ToArray(); }
        }

        /// <summary>
        /// Convert Mesh Edges to an array of numbers.
        /// </summary>
        /// <returns>Flattened array of edge numbers.</returns>
        public IEnumerable<double> EdgesAsSixNumbers
        {
            get { return MeshEntity.EdgesAsSixNumbers.Select(x => x * scaleFactor).ToArray(); }
        }

        /// <summary>
        /// Convert Mesh Triangles to an array of numbers.
        /// </summary>
        /// <returns>Flattened array of triangle numbers.</returns>
        public IEnumerable<double> TrianglesAsNineNumbers
        {
            get { return MeshEntity.TrianglesAsNineNumbers.Select(x => x * scaleFactor).ToArray(); }
        }

        /// <summary>
        /// Retrieve the indices of each triangle vertex, sorted by triangle.
        /// </summary>
        /// <returns>List of triangle indices (starting with 0).</returns>
        public List<int> VertexIndicesByTri()
        {
            return MeshEntity.VertexIndicesByTri();
        }

        /// <summary>
        /// Edges geometry from mesh's edges information.
        /// </summary>
        /// <returns>Array of line geometry.</returns>
        public Line[] Edges()
        {
            return Line.Wrap(MeshEntity.Edges());
        }

        /// <summary>
        /// Triangle geometry created from the mesh object's triangle indices.
        /// </summary>
        /// <returns>Array of Triangle surface geometry.</returns>
        public Surface[] Triangles()
        {
            return Surface.Wrap(MeshEntity.Triangles());
        }

        /// <summary>
        /// The BoundingBox geometry for the current geometry.
        /// </summary>
        /// <returns>BoundingBox object.</returns>
        public BoundingBox BoundingBox()
        {
            return Autodesk.DesignScript.Geometry.BoundingBox.Wrap(this.MeshEntity.BoundingBox());
        }

        /// <summary>
        /// Separate mesh geometry by connected vertex indices.
        /// </summary>
        /// <returns>Array of exploded mesh geometry.</returns>
        public Mesh[] Explode()
        {
            return Mesh.Wrap(this.MeshEntity.Explode());
        }

        /// <summary>
        /// Generate triangle normals.
        /// </summary>
        /// <returns>Array of vectors normal to every triangle in the mesh.</returns>
        public Vector[] TriangleNormals()
        {
            return Vector.Wrap(this.MeshEntity.TriangleNormals().Select(x => x.Scale(1 / scaleFactor)).ToArray());
        }

        /// <summary>
        /// Triangle centroids.
        /// </summary>
        /// <returns>Array of points calculated from the centroids of each triangle on the mesh geometry.</returns>
        public Autodesk.DesignScript.Geometry.Point[] TriangleCentroids()
        {
            return Autodesk.DesignScript.Geometry.Point.Wrap(this.MeshEntity.TriangleCentroids());
        }

        /// <summary>
        /// Unionize (Boolean add) with another mesh.
        /// </summary>
        /// <param name="tool">Tool mesh to unionize with.</param>
        /// <returns>Mesh.</returns>
        public Mesh BooleanUnion(Mesh tool)
        {
            return Mesh.Wrap(this.MeshEntity.BooleanUnion(Mesh.Unwrap(tool)));
        }

        /// <summary>
        /// Difference (Boolean subtract) another mesh.
        /// </summary>
        /// <param name="tool">Tool mesh to difference with.</param>
        /// <returns>Mesh.</returns>
        public Mesh BooleanDifference(Mesh tool)
        {
            return Mesh.Wrap(this.MeshEntity.BooleanDifference(Mesh.Unwrap(tool)));
        }

        /// <summary>
        /// Intersect (Boolean intersection) with another mesh.
        /// </summary>
        /// <param name="tool">Tool mesh to intersect with.</param>
        /// <returns>Mesh.</returns>
        public Mesh BooleanIntersection(Mesh tool)
        {
            return Mesh.Wrap(this.MeshEntity.BooleanIntersection(Mesh.Unwrap(tool)));
        }

        /// <summary>
        /// Repair and non-manifold edges.
        /// </summary>
        /// <returns>Mesh.</returns>
        public Mesh Repair()
        {
            return Mesh.Wrap(this.MeshEntity.Repair());
        }

        /// <summary>
        /// Repair any cracks.
        /// </summary>
        /// <returns>Mesh.</returns>
        public Mesh CloseCracks()
        {
            return Mesh.Wrap(this.MeshEntity.CloseCracks());
        }

        /// <summary>
        /// Clean and seal the mesh for exporting to 3d printing service.
        /// </summary>
        /// <returns>Mesh.</returns>
        public Mesh MakeWatertight()
        {
            return Mesh.Wrap(this.MeshEntity.MakeWatertight());
        }

        /// <summary>
        /// Carve out holes in the mesh geometry to create hollow or Kelvin cell structures.
        /// </summary>
        /// <param name="holeCount">Number of sphere holes.</param>
        /// <param name="holeRadius">Radius of hole.</param>
        /// <param name="wallThickness">Minimum distance between arbitrary surface and destination surface.</param>
        /// <param name="solidResolution">Maximum distance between two vertices before subdividing the triangle.</param>
        /// <param name="meshResolution">Maximum distance between any point on the destination surface and the rendered triangles.</param>
        /// <returns>Mesh.</returns>
        public Mesh MakeHollow(int holeCount = 1, double holeRadius = 1.5, double wallThickness = 2, double solidResolution = 128, double meshResolution = 128)
        {
            holeRadius /= scaleFactor;
            wallThickness /= scaleFactor;
            return Mesh.Wrap(this.MeshEntity.MakeHollow(holeCount, holeRadius, wallThickness, solidResolution, meshResolution));
        }

        /// <summary>
        /// Modifies the current mesh object to contain support geometry useful for 3d printing. It generates a cylindrical base stand and a cylindrical post which join at the intersection of the lowest Z coordinate of a triangle and the lowest Z coordinate of the mesh.
        /// </summary>
        /// <param name="baseHeight">Height of each base stand.</param>
        /// <param name="baseDiameter">Diameter of each base stand.</param>
        /// <param name="postDiameter">Diameter of each support post.</param>
        /// <param name="tipHeight">The height above the individual triangle to place the the point of light.</param>
        /// <param name="tipDiameter">The diameter of the point of light.</param>
        /// <returns>Mesh.</returns>
        public Mesh GenerateSupport(double baseHeight = 0.4, double baseDiameter = 8, double postDiameter = 3, double tipHeight = 1, double tipDiameter = 0.5)
        {
            baseHeight /= scaleFactor;
            baseDiameter /= scaleFactor;
            postDiameter /= scaleFactor;
            tipHeight /= scaleFactor;
            tipDiameter /= scaleFactor;
            return Mesh.Wrap(this.MeshEntity.GenerateSupport(baseHeight, baseDiameter, postDiameter, tipHeight, tipDiameter));
        }

        /// <summary>
        /// Reduce the number of triangles in the mesh.
        /// </summary>
        /// <param name="triangleCount">Target triangle count for mesh.</param>
        /// <returns>Mesh.</returns>
        public Mesh Reduce(double triangleCount)
        {
            return Mesh.Wrap(this.MeshEntity.Reduce(triangleCount));
        }

        /// <summary>
        /// Remesh the mesh.
        /// </summary>
        /// <returns>Mesh.</returns>
        public Mesh Remesh()
        {
            return Mesh.Wrap(this.MeshEntity.Remesh());
        }

        /// <summary>
        /// Smooth the mesh using the HC_Laplace method.
        /// </summary>
        /// <param name="scale">Number of smoothing passes.</param>
        /// <returns>Mesh.</returns>
        public Mesh Smooth(double scale = 4)
        {
            return Mesh.Wrap(this.MeshEntity.Smooth(scale));
        }

        /// <summary>
        /// Cut the mesh with a plane.
        /// </summary>
        /// <param name="plane">Plane that will cut the mesh.</param>
        /// <param name="makeSolid">Flag that determines whether the mesh should be converted to a watertight geometry. If omitted, the value will be set to false. Generally, this flag should be set to true if you plan to 3D print the object after cutting it.</param>
        /// <returns>Mesh.</returns>
        public Mesh PlaneCut(Plane plane, bool makeSolid = false)
        {
            return Mesh.Wrap(this.MeshEntity.PlaneCut(Autodesk.DesignScript.Geometry.Plane.Unwrap(plane), makeSolid));
        }

        /// <summary>
        /// Intersect the mesh with a plane, outputting polycurves.
        /// </summary>
        /// <param name="intersectionPlane">Plane to intersect with.</param>
        /// <returns>Array of PolyCurves.</returns>
        public PolyCurve[] Intersect(Autodesk.DesignScript.Geometry.Plane intersectionPlane)
        {
            return PolyCurve.Wrap(this.MeshEntity.Intersect(Autodesk.DesignScript.Geometry.Plane.Unwrap(intersectionPlane)));
        }

        /// <summary>
        /// Project a point onto a mesh along a projection direction.
        /// </summary>
        /// <param name="point">Point to project.</param>
        /// <param name="dir">Projection direction.</param>
        /// <returns>Point on mesh.</returns>
        public Point Project(Point point, Vector dir)
        {
            return Point.Wrap(this.MeshEntity.Project(Autodesk.DesignScript.Geometry.Point.Unwrap(point), Autodesk.DesignScript.Geometry.Vector.Unwrap(dir)));
        }

        /// <summary>
        /// Find the nearest point on a mesh to the point provided.
        /// </summary>
        /// <param name="point">Point to project.</param>
        /// <returns>Point on mesh.</returns>
        public Point Nearest(Point point)
        {
            return Point.Wrap(this.MeshEntity.Nearest(Autodesk.DesignScript.Geometry.Point.Unwrap(point)));
        }

        /// <summary>
        /// Mirror the mesh object across a given plane.
        /// </summary>
        /// <param name="mirrorPlane">Plane to mirror the geometry over.</param>
        /// <returns>Resulting mirrored mesh.</returns>
        public Mesh Mirror(Autodesk.DesignScript.Geometry.Plane mirrorPlane)
        {
            return Autodesk.DesignScript.Geometry.Mesh.Wrap(this.MeshEntity.Mirror(Autodesk.DesignScript.Geometry.Plane.Unwrap(mirrorPlane)));
        }

        /// <summary>
        /// Rotate.
        /// </summary>
        /// <param name="axis">Vector axis of rotation.</param>
        /// <param name="degrees">Angle in degrees.</param>
        /// <returns>Rotated geometry.</returns>
        public Mesh Rotate(Vector axis, double degrees = 0)
        {
            return Wrap(this.MeshEntity.Rotate(Vector.Unwrap(axis), degrees));
        }

        /// <summary>
        /// Scale the mesh uniformly in all dimensions.
        /// </summary>
        /// <param name="scaleFactor">Uniform scale factor.</param>
        /// <returns>Scaled mesh.</returns>
        public Mesh Scale(double scaleFactor = 1)
        {
            return Mesh.Wrap(this.MeshEntity.Scale(scaleFactor));
        }

        /// <summary>
        /// Scale the Mesh along the x, y and z axis by the x, y and z values supplied.
        /// </summary>
        /// <param name="x">Scale along X axis.</param>
        /// <param name="y">Scale along Y axis.</param>
        /// <param name="z">Scale along Z axis.</param>
        /// <returns>Scaled mesh.</returns>
        public Mesh Scale(double x = 1, double y = 1, double z = 1)
        {
            return Mesh.Wrap(this.MeshEntity.Scale(x, y, z));
        }

        /// <summary>
        /// Translate.
        /// </summary>
        /// <param name="vector">Translation vector.</param>
        /// <returns>Translated geometry.</returns>
        public Mesh Translate(Vector vector)
        {
            return Wrap(this.MeshEntity.Translate(Vector.Unwrap(vector)));
        }

        /// <summary>
        /// Translate.
        /// </summary>
        /// <param name="vector">Vector in the direction of the translation.</param>
        /// <param name="distance">Translates the mesh along the provided vector.</param>
        /// <returns>Translated geometry.</returns>
        public Mesh Translate(Vector vector, double distance = 0)
        {
            distance /= scaleFactor;
            return Mesh.Wrap(this.MeshEntity.Translate(Vector.Unwrap(vector), distance));
        }

        /// <summary>
        /// Translate.
        /// </summary>
        /// <param name="x">Translation distance along x axis.</param>
        /// <param name="y">Translation distance along y axis.</param>
        /// <param name="z">Translation distance along z axis.</param>
        /// <returns>Translated geometry.</returns>
        public Mesh Translate(double x = 0, double y = 0, double z = 0)
        {
            CheckArgsForAsmExtents(new List<double> { x, y, z });

            x /= scaleFactor;
            y /= scaleFactor;
            z /= scaleFactor;

            return Mesh.Wrap(this.MeshEntity.Translate(x, y, z));
        }

        /// <summary>
        /// Restore a serialized Mesh to its original geometry.
        /// </summary>
        /// <param name="json">Serialized mesh data to restore from.</param>
        /// <returns>De-serialized Mesh geometry.</returns>
        [SupressImportIntoVM]
        public static Mesh FromJson(string json)
        {
            return Mesh.Wrap(HostFactory.Factory.MeshFromJson(json, scaleFactor));
        }

        /// <summary>
        /// Serialize the object to JSON.
        /// </summary>
        /// <returns>Serialized mesh data.</returns>
        [SupressImportIntoVM]
        public string ToJson()
        {
            return this.MeshEntity.MeshToJson(scaleFactor);
        }
    }
}
