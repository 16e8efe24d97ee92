/*
 * Kernel edge, linking its curve to the vertices, faces and coedges around it.
 */
namespace Autodesk.DesignScript.Interfaces
{
    public interface IEdgeEntity : IDesignScriptEntity
    {
        IFaceEntity[] AdjacentFaces { get; }
        ICoEdgeEntity[] CoEdges { get; }
        ICurveEntity CurveGeometry { get; }
        IVertexEntity EndVertex { get; }
        IVertexEntity StartVertex { get; }
    }
}
