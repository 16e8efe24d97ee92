/*
 * Ties an edge to a loop; Next, Previous and Partner return further coedges, so a walk moves from
 * coedge to coedge.
 */
namespace Autodesk.DesignScript.Interfaces
{
    public interface ICoEdgeEntity : IDesignScriptEntity
    {
        IEdgeEntity Edge { get; }
        IVertexEntity EndVertex { get; }
        ILoopEntity Loop { get; }
        ICoEdgeEntity Next { get; }
        ICurveEntity ParameterCurve { get; }
        ICoEdgeEntity Partner { get; }
        ICoEdgeEntity Previous { get; }
        bool Reversed { get; }
        IVertexEntity StartVertex { get; }
    }
}
