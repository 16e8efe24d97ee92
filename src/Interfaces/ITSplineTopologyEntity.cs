/*
 * Exposes a T-spline topology host. It redeclares the full vertex, edge and face arrays with
 * T-spline types and adds subsets classified as regular, star point, T-point, n-gon, non-manifold,
 * border or inner. It also provides counts, lookup by index and three Decomposed methods that
 * return such groups keyed by string; the using directive is needed for those dictionaries.
 */
using System.Collections.Generic;

namespace Autodesk.DesignScript.Interfaces
{
    public interface ITSplineTopologyEntity : ITopologyEntity
    {
        ITSplineEdgeEntity[] BorderEdges { get; }
        ITSplineFaceEntity[] BorderFaces { get; }
        ITSplineVertexEntity[] BorderVertices { get; }
        /// <summary>
        /// TSplineTopology copies each entry of these dictionaries under the same key after
        /// wrapping the entry's array.
        /// </summary>
        Dictionary<string, ITSplineEdgeEntity[]> DecomposedEdges();
        Dictionary<string, ITSplineFaceEntity[]> DecomposedFaces();
        Dictionary<string, ITSplineVertexEntity[]> DecomposedVertices();
        ITSplineEdgeEntity EdgeByIndex(int index);
        new ITSplineEdgeEntity[] Edges { get; }
        int EdgesCount { get; }
        ITSplineFaceEntity FaceByIndex(int index);
        new ITSplineFaceEntity[] Faces { get; }
        int FacesCount { get; }
        ITSplineEdgeEntity[] InnerEdges { get; }
        ITSplineFaceEntity[] InnerFaces { get; }
        ITSplineVertexEntity[] InnerVertices { get; }
        ITSplineFaceEntity[] NGonFaces { get; }
        ITSplineEdgeEntity[] NonManifoldEdges { get; }
        ITSplineVertexEntity[] NonManifoldVertices { get; }
        ITSplineFaceEntity[] RegularFaces { get; }
        ITSplineVertexEntity[] RegularVertices { get; }
        ITSplineVertexEntity[] StarPointVertices { get; }
        ITSplineVertexEntity[] TPointVertices { get; }
        ITSplineVertexEntity VertexByIndex(int index);
        new ITSplineVertexEntity[] Vertices { get; }
        int VerticesCount { get; }
    }
}
