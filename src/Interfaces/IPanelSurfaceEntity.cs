/*
 * Exposes a panelled surface host: panel and vertex counts, and lookups that take an array of
 * panel indices and return per-panel vertex counts, points, polygons or vertices.
 */
namespace Autodesk.DesignScript.Interfaces
{
    public interface IPanelSurfaceEntity : IDesignScriptEntity
    {
        int[] GetNumPanelVertices(int[] panelIndices);
        IPointEntity[][] GetPanelPoints(int[] panelIndices);
        IPolygonEntity[] GetPanelPolygon(int[] panelIndices);
        IVertexEntity[][] GetPanelVertices(int[] panelIndices);
        IPointEntity GetPoint(int vertexIndex);
        IVertexEntity GetVertex(int vertexIndex);
        /// <summary>
        /// Returns an int vertex index, the kind of argument that GetPoint and GetVertex take.
        /// </summary>
        int GetVertexIndex(int panelIndex, int vertexNumber);
        int NumPanels { get; }
        int NumVertices { get; }
        IPanelSurfaceEntity SetTransform(double scale, double uOffset, double vOffset, double rotation, IPointEntity rotationPoint);
    }
}
