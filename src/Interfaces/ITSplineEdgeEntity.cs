/*
 * Specializes the edge host for T-spline surfaces. Its adjacent faces and its start and end
 * vertices are redeclared with T-spline types, and it adds an index, border and manifold flags, a
 * UVN frame and an Info dictionary; the using directive is needed for that dictionary.
 */
using System.Collections.Generic;

namespace Autodesk.DesignScript.Interfaces
{
    public interface ITSplineEdgeEntity : IEdgeEntity
    {
        new ITSplineFaceEntity[] AdjacentFaces { get; }
        new ITSplineVertexEntity EndVertex { get; }
        int Index { get; }
        Dictionary<string, object> Info();
        bool IsBorder { get; }
        bool IsManifold { get; }
        new ITSplineVertexEntity StartVertex { get; }
        ITSplineUVNFrameEntity UVNFrame { get; }
    }
}
