/*
 * Declares what a mesh host must offer: read-only measures and counts; boolean, repair and
 * transform operations that each return an IMeshEntity; and the mesh data as entity arrays, flat
 * double arrays, index groups or JSON text. The using directive is needed only for the List<int>
 * that VertexIndicesByTri returns, the one member here that returns a list rather than an array.
 */
using System.Collections.Generic;

namespace Autodesk.DesignScript.Interfaces
{
    public interface IMeshEntity : IDesignScriptEntity
    {
        double Area { get; }
        /// <summary>
        /// Each boolean operation takes the other operand as the tool mesh and returns a single
        /// mesh.
        /// </summary>
        IMeshEntity BooleanDifference(IMeshEntity tool);
        IMeshEntity BooleanIntersection(IMeshEntity tool);
        IMeshEntity BooleanUnion(IMeshEntity tool);
        IBoundingBoxEntity BoundingBox();
        IMeshEntity CloseCracks();
        int EdgeCount { get; }
        ILineEntity[] Edges();
        double[] EdgesAsSixNumbers { get; }
        IMeshEntity[] Explode();
        IIndexGroupEntity[] FaceIndices { get; }
        IMeshEntity GenerateSupport(double baseHeight, double baseDiameter, double postDiameter, double tipHeight, double tipDiameter);
        IPolyCurveEntity[] Intersect(IPlaneEntity intersectionPlane);
        IMeshEntity MakeHollow(int holeCount, double holeRadius, double wallThickness, double solidResolution, double meshResolution);
        IMeshEntity MakeWatertight();
        string MeshToJson(double scaleFactor);
        IMeshEntity Mirror(IPlaneEntity mirrorPlane);
        IPointEntity Nearest(IPointEntity point);
        IMeshEntity PlaneCut(IPlaneEntity plane, bool makeSolid);
        IPointEntity Project(IPointEntity point, IVectorEntity dir);
        /// <summary>
        /// The target triangle count is typed as a double, not an int.
        /// </summary>
        IMeshEntity Reduce(double triangleCount);
        IMeshEntity Remesh();
        IMeshEntity Repair();
        IMeshEntity Rotate(IVectorEntity axis, double degrees);
        IMeshEntity Scale(double scaleFactor);
        IMeshEntity Scale(double x, double y, double z);
        IMeshEntity Smooth(double scale);
        IMeshEntity Translate(IVectorEntity vector);
        /// <summary>
        /// Translate has three overloads: by a vector, by a vector and a distance, or by separate
        /// x, y and z components.
        /// </summary>
        IMeshEntity Translate(IVectorEntity vector, double distance);
        IMeshEntity Translate(double x, double y, double z);
        IPointEntity[] TriangleCentroids();
        int TriangleCount { get; }
        IVectorEntity[] TriangleNormals();
        ISurfaceEntity[] Triangles();
        /// <summary>
        /// Triangles and vertices are offered both as entity arrays and as flat double arrays.
        /// </summary>
        double[] TrianglesAsNineNumbers { get; }
        int VertexCount { get; }
        List<int> VertexIndicesByTri();
        IVectorEntity[] VertexNormals { get; }
        IPointEntity[] VertexPositions { get; }
        double[] VerticesAsThreeNumbers { get; }
        double Volume { get; }
    }
}
