/*
 * Specializes the vertex host for T-splines: adjacent edges and faces, an index, a valence and a
 * functional valence, manifold, star point and T-point flags, a UVN frame and an Info dictionary.
 */
using System.Collections.Generic;

namespace Autodesk.DesignScript.Interfaces
{
    public interface ITSplineVertexEntity : IVertexEntity
    {
        ITSplineEdgeEntity[] AdjacentEdges { get; }
        ITSplineFaceEntity[] AdjacentFaces { get; }
        int FunctionalValence { get; }
        int Index { get; }
        Dictionary<string, object> Info();
        bool IsManifold { get; }
        bool IsStarPoint { get; }
        bool IsTPoint { get; }
        ITSplineUVNFrameEntity UVNFrame { get; }
        int Valence { get; }
    }
}
