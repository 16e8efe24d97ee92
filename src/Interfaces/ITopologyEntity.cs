/*
 * Exposes the edges, faces and vertices of a geometry host as arrays.
 */
namespace Autodesk.DesignScript.Interfaces
{
    public interface ITopologyEntity : IGeometryEntity
    {
        IEdgeEntity[] Edges { get; }
        IFaceEntity[] Faces { get; }
        IVertexEntity[] Vertices { get; }
    }
}
