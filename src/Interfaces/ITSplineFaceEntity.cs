/*
 * Specializes the face host for T-spline surfaces with T-spline edges and vertices, an index, a
 * side count, a valence, a UVN frame and an Info dictionary.
 */
using System.Collections.Generic;

namespace Autodesk.DesignScript.Interfaces
{
    public interface ITSplineFaceEntity : IFaceEntity
    {
        ITSplineEdgeEntity[] Edges { get; }
        int Index { get; }
        Dictionary<string, object> Info();
        int Sides { get; }
        ITSplineUVNFrameEntity UVNFrame { get; }
        int Valence { get; }
        new ITSplineVertexEntity[] Vertices { get; }
    }
}
