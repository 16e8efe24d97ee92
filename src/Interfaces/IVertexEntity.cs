/*
 * Exposes the point geometry at a topological vertex.
 */
namespace Autodesk.DesignScript.Interfaces
{
    public interface IVertexEntity : IDesignScriptEntity
    {
        IPointEntity PointGeometry { get; }
    }
}
