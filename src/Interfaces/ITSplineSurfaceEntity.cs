/*
 * Declares the editing operations of a T-spline surface host. Each edit returns an
 * ITSplineSurfaceEntity. The only members that return other types are the bool state queries,
 * Reflections, Repair, ToBRep and ToMesh. Edits pick their targets from arrays of the T-spline
 * edge, face and vertex types that the inherited topology members return.
 */
namespace Autodesk.DesignScript.Interfaces
{
    public interface ITSplineSurfaceEntity : ITSplineTopologyEntity
    {
        /// <summary>
        /// Takes an array of reflections together with a weld flag and a weld tolerance.
        /// </summary>
        ITSplineSurfaceEntity AddReflections(ITSplineReflectionEntity[] reflections, bool weldSymmetricPortions, double weldTolerance);
        ITSplineSurfaceEntity BevelEdges(ITSplineEdgeEntity[] edges, double percentage, int segments, bool keepOnFace, double roundness);
        /// <summary>
        /// The four bridge methods share one parameter list and differ only in whether each group
        /// holds edges or faces. Follow curves, frame rotations, span counts, alignment vertices
        /// and flip flags are each passed as arrays.
        /// </summary>
        ITSplineSurfaceEntity BridgeEdgesToEdges(ITSplineEdgeEntity[] firstGroup, ITSplineEdgeEntity[] secondGroup, ICurveEntity[] followCurvesEntities, int[] frameRotations, int[] spansCounts, bool cleanBorderBridges, bool keepSubdCreases, ITSplineVertexEntity[] firstAlignVerticesEntities, ITSplineVertexEntity[] secondAlignVerticesEntities, bool[] flipAlignmentFlags);
        ITSplineSurfaceEntity BridgeEdgesToFaces(ITSplineEdgeEntity[] firstGroup, ITSplineFaceEntity[] secondGroup, ICurveEntity[] followCurvesEntities, int[] frameRotations, int[] spansCounts, bool cleanBorderBridges, bool keepSubdCreases, ITSplineVertexEntity[] firstAlignVerticesEntities, ITSplineVertexEntity[] secondAlignVerticesEntities, bool[] flipAlignmentFlags);
        ITSplineSurfaceEntity BridgeFacesToEdges(ITSplineFaceEntity[] firstGroup, ITSplineEdgeEntity[] secondGroup, ICurveEntity[] followCurvesEntities, int[] frameRotations, int[] spansCounts, bool cleanBorderBridges, bool keepSubdCreases, ITSplineVertexEntity[] firstAlignVerticesEntities, ITSplineVertexEntity[] secondAlignVerticesEntities, bool[] flipAlignmentFlags);
        ITSplineSurfaceEntity BridgeFacesToFaces(ITSplineFaceEntity[] firstGroup, ITSplineFaceEntity[] secondGroup, ICurveEntity[] followCurvesEntities, int[] frameRotations, int[] spansCounts, bool cleanBorderBridges, bool keepSubdCreases, ITSplineVertexEntity[] firstAlignVerticesEntities, ITSplineVertexEntity[] secondAlignVerticesEntities, bool[] flipAlignmentFlags);
        ITSplineSurfaceEntity CompressIndexes();
        ITSplineSurfaceEntity CreaseEdges(ITSplineEdgeEntity[] edges);
        ITSplineSurfaceEntity CreaseVertices(ITSplineVertexEntity[] vertices);
        /// <summary>
        /// The two CreateMatch overloads share their settings and differ only in the match target:
        /// an array of curves or an array of IEdgeEntity. Continuity is given as an int.
        /// </summary>
        ITSplineSurfaceEntity CreateMatch(ITSplineEdgeEntity[] tsEdges, ICurveEntity[] curves, int continuity, bool useArclength, bool useRefinement, int numRefinementSteps, double refinementTolerance, bool usePropagation, double widthOfPropagation, double scale, bool flipSourceTargetAlignment);
        ITSplineSurfaceEntity CreateMatch(ITSplineEdgeEntity[] tsEdges, IEdgeEntity[] brepEdges, int continuity, bool useArclength, bool useRefinement, int numRefinementSteps, double refinementTolerance, bool usePropagation, double widthOfPropagation, double scale, bool flipSourceTargetAlignment);
        ITSplineSurfaceEntity DeleteEdges(ITSplineEdgeEntity[] edges);
        ITSplineSurfaceEntity DeleteFaces(ITSplineFaceEntity[] faces);
        ITSplineSurfaceEntity DeleteVertices(ITSplineVertexEntity[] vertices);
        ITSplineSurfaceEntity DuplicateFaces(ITSplineFaceEntity[] faces);
        ITSplineSurfaceEntity EnableSmoothMode(bool enable);
        /// <summary>
        /// Extrusion comes in four forms, edges or faces along a vector or along a curve, and each
        /// form takes a span count.
        /// </summary>
        ITSplineSurfaceEntity ExtrudeEdges(ITSplineEdgeEntity[] edges, IVectorEntity direction, int spans);
        ITSplineSurfaceEntity ExtrudeEdgesAlongCurve(ITSplineEdgeEntity[] edges, ICurveEntity curve, int spans);
        ITSplineSurfaceEntity ExtrudeFaces(ITSplineFaceEntity[] faces, IVectorEntity direction, int spans);
        ITSplineSurfaceEntity ExtrudeFacesAlongCurve(ITSplineFaceEntity[] faces, ICurveEntity curve, int spans);
        ITSplineSurfaceEntity FillHole(ITSplineEdgeEntity[] edges, int fillMethod, bool keepSubdCreases);
        ITSplineSurfaceEntity FlattenVertices(ITSplineVertexEntity[] vertices);
        ITSplineSurfaceEntity FlattenVertices(ITSplineVertexEntity[] vertices, IPlaneEntity parallelPlane);
        ITSplineSurfaceEntity FlipNormals();
        ITSplineSurfaceEntity Interpolate(bool reverse);
        /// <summary>
        /// These read-only properties are the only members of this interface that return bool.
        /// </summary>
        bool IsClosed { get; }
        bool IsExtractable { get; }
        bool IsInBoxMode { get; }
        bool IsStandard { get; }
        bool IsWaterTight { get; }
        ITSplineSurfaceEntity MakeUniform();
        /// <summary>
        /// Takes two edge groups and a flag for inserting creases.
        /// </summary>
        ITSplineSurfaceEntity MergeEdges(ITSplineEdgeEntity[] firstGroup, ITSplineEdgeEntity[] secondGroup, bool insertCreases);
        ITSplineSurfaceEntity MoveVertices(ITSplineVertexEntity[] vertices, IVectorEntity vector, bool onSurface);
        /// <summary>
        /// The targets may be of any IGeometryEntity type, and a flag named surfacePoints goes with
        /// them.
        /// </summary>
        ITSplineSurfaceEntity PullVertices(ITSplineVertexEntity[] vertices, IGeometryEntity[] geometries, bool surfacePoints);
        /// <summary>
        /// Returns the same reflection entity type that AddReflections takes as input.
        /// </summary>
        ITSplineReflectionEntity[] Reflections { get; }
        ITSplineSurfaceEntity RemoveReflections();
        /// <summary>
        /// Repair returns IGeometryEntity rather than a T-spline surface.
        /// </summary>
        IGeometryEntity Repair();
        ITSplineSurfaceEntity SlideEdges(ITSplineEdgeEntity[] edges, double amount, double roundness);
        ITSplineSurfaceEntity Standardize();
        ITSplineSurfaceEntity SubdivideFaces(ITSplineFaceEntity[] faces, bool exact);
        /// <summary>
        /// Thicken takes either a distance or a vector, each with a soft-edges flag.
        /// </summary>
        ITSplineSurfaceEntity Thicken(double distance, bool softEdges);
        ITSplineSurfaceEntity Thicken(IVectorEntity vector, bool softEdges);
        /// <summary>
        /// ToBRep takes a match-topology flag and returns topology entities; ToMesh takes a minimum
        /// segment count and a tolerance.
        /// </summary>
        ITopologyEntity[] ToBRep(bool matchTopology);
        IMeshEntity ToMesh(int minSegments, double tolerance);
        /// <summary>
        /// Uncrease and Unweld each come in an edge form and a vertex form, like CreaseEdges and
        /// CreaseVertices.
        /// </summary>
        ITSplineSurfaceEntity UncreaseEdges(ITSplineEdgeEntity[] edges);
        ITSplineSurfaceEntity UncreaseVertices(ITSplineVertexEntity[] vertices);
        ITSplineSurfaceEntity UnweldEdges(ITSplineEdgeEntity[] edges);
        ITSplineSurfaceEntity UnweldVertices(ITSplineVertexEntity[] vertices);
        /// <summary>
        /// Vertices can be welded by a tolerance alone, onto a given point, or between two vertex
        /// groups.
        /// </summary>
        ITSplineSurfaceEntity WeldCoincidentVertices(double tolerance);
        ITSplineSurfaceEntity WeldVertices(ITSplineVertexEntity[] vertices, IPointEntity newPositionEntity, bool keepSubdCreases);
        ITSplineSurfaceEntity WeldVertices(ITSplineVertexEntity[] firstGroup, ITSplineVertexEntity[] secondGroup, bool keepSubdCreases);
    }
}
