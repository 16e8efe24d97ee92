/*
 * Mesh members of the kernel factory: meshes from points and indices, from other geometry, from
 * primitive shapes or from JSON, plus mesh file import and export. The class that HostFactory
 * loads implements these together with the factory's other parts.
 */
using System.Collections.Generic;

namespace Autodesk.DesignScript.Interfaces
{
    public partial interface IGeometryFactory
    {
        IMeshEntity MeshByGeometry(IGeometryEntity inputGeometry, double tolerance, int maxGridLines);
        /// <summary>
        /// Face indices come as index groups, which IndexGroup.Unwrap yields;
        /// MeshByVerticesAndIndices takes one flat sequence instead.
        /// </summary>
        IMeshEntity MeshByPointsFaceIndices(IPointEntity[] vertexPositions, IIndexGroupEntity[] indices);
        IMeshEntity MeshByVerticesAndIndices(IPointEntity[] vertices, IEnumerable<int> indices);
        IMeshEntity MeshCone(IPointEntity origin, double baseRadius, double topRadius, double height, int divisions, bool cap);
        IMeshEntity MeshCuboid(IPointEntity origin, double length, double width, double height, int xDivisions, int yDivisions, int zDivisions);
        string MeshExportMeshes(string filename, IMeshEntity[] meshes);
        IMeshEntity MeshExtrudePolyCurve(IPolyCurveEntity polycurve, double height, IVectorEntity direction, bool cap);
        IMeshEntity MeshFromJson(string json, double scaleFactor);
        IMeshEntity[] MeshImportFile(string fileName);
        IMeshEntity MeshPlane(IPointEntity origin, double xWidth, double yWidth, int xDivisions, int yDivisions);
        IMeshEntity MeshSphere(IPointEntity origin, double radius, int divisions, bool icosphere);
    }
}
