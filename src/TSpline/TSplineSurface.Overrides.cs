using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.DesignScript.Runtime;
using Autodesk.DesignScript.Interfaces;
using Autodesk.DesignScript.Geometry.Properties;
using System.IO;
using System.Reflection;
using DynamoServices;

namespace Autodesk.DesignScript.Geometry.TSpline
{
    public partial class TSplineSurface
    {
        internal ITSplineSurfaceEntity TSplineSurfaceEntity
        {
            get { return this.HostImpl as ITSplineSurfaceEntity; }
        }

        #region Public Instance Properties

        /// <summary>
        /// All the reflections of the given surface.
        /// </summary>
        /// <value>
        /// Null or Empty if no reflections exists.
        /// </value>
        public TSplineReflection[] Reflections
        {
            get
            {
                return TSplineReflection.Wrap(TSplineSurfaceEntity.Reflections);
            }
        }

        /// <summary>
        /// Returns True if the surface is in Box Mode.
        /// </summary>
        public bool IsInBoxMode
        {
            get
            {
                return TSplineSurfaceEntity.IsInBoxMode;
            }
        }

        /// <summary>
        /// Returns True if the surface is extractable.
        /// </summary>
        public bool IsExtractable
        {
            get
            {
                return TSplineSurfaceEntity.IsExtractable;
            }
        }

        /// <summary>
        /// Returns True if the surface is opened up on the UV direction.
        /// </summary>
        public bool IsClosed
        {
            get
            {
                return TSplineSurfaceEntity.IsClosed;
            }
        }

        /// <summary>
        /// Returns True if the surface is water tight.
        /// </summary>
        public bool IsWaterTight
        {
            get
            {
                return TSplineSurfaceEntity.IsWaterTight;
            }
        }

        /// <summary>
        /// Returns True if the surface is a standard T-Spline surface.
        /// </summary>
        public bool IsStandard
        {
            get
            {
                return TSplineSurfaceEntity.IsStandard;
            }
        }
        #endregion

        #region Public Instance Methods

        /// <summary>
        /// Converts a TSpline surface to Topology.
        /// </summary>
        /// <param name="matchTopology">Match topology.</param>
        /// <returns name="topologies">Topology[]</returns>
        [AllowRankReduction]
        public Topology[] ToBRep(bool matchTopology = true)
        {
            return Topology.Wrap(TSplineSurfaceEntity.ToBRep(matchTopology));
        }

        /// <summary>
        /// Converts a TSpline surface to a Mesh.
        /// </summary>
        /// <param name="minSegments">Minimum segments to compute the tiles.</param>
        /// <param name="tolerance">Tolerance.</param>
        /// <returns name="mesh">Mesh</returns>
        public Mesh ToMesh(int minSegments = 1, double tolerance = 0.01)
        {
            LogWarningMessageEvents.OnLogInfoMessage(Resources.MeshPrecisionInfo);

            DesignScriptEntity.CheckArgsForAsmExtents(new List<double> { tolerance });

            tolerance /= DesignScriptEntity.scaleFactor;

            return Mesh.Wrap(TSplineSurfaceEntity.ToMesh(minSegments, tolerance));
        }


        /// <summary>
        /// Creates a thickened version of the input surface by distance.
        /// </summary>
        /// <param name="distance">Distance of the thickened surface.</param>
        /// <param name="softEdges">True if edges should be soft, false if edges should be rounded.</param>
        /// <returns name="TSplineSurface">TSplineSurface</returns>
        public TSplineSurface Thicken(double distance, bool softEdges = true)
        {
            DesignScriptEntity.CheckArgsForAsmExtents(new List<double> { distance });

            distance /= DesignScriptEntity.scaleFactor;

            return Wrap(TSplineSurfaceEntity.Thicken(distance, softEdges));
        }

        /// <summary>
        /// Creates a thickened version of the input surface by vector.
        /// </summary>
        /// <param name="vector">Direction and distance of the thickened surface.</param>
        /// <param name="softEdges">True if edges should be soft, false if edges should be rounded.</param>
        /// <returns name="TSplineSurface">TSplineSurface</returns>
        public TSplineSurface Thicken(Vector vector, bool softEdges = true)
        {
            return Wrap(TSplineSurfaceEntity.Thicken(Vector.Unwrap(vector), softEdges));
        }

        /// <summary>
        /// Sets the given edges to be creased. Edges must belong to the TSplineSurface.
        /// </summary>
        /// <param name="edges">Edges to crease.</param>
        /// <returns name="TSplineSurface">TSplineSurface</returns>
        public TSplineSurface CreaseEdges(IEnumerable<TSplineEdge> edges)
        {
            return Wrap(TSplineSurfaceEntity.CreaseEdges(TSplineEdge.Unwrap(edges)));
        }

        /// <summary>
        /// Sets the given edges to be uncreased. Edges must belong to the TSplineSurface.
        /// </summary>
        /// <param name="edges">Edges to uncrease.</param>
        /// <returns name="TSplineSurface">TSplineSurface</returns>
        public TSplineSurface UncreaseEdges(IEnumerable<TSplineEdge> edges)
        {
            return Wrap(TSplineSurfaceEntity.UncreaseEdges(TSplineEdge.Unwrap(edges)));
        }

        /// <summary>
        /// Sets the given vertices to be creased. Vertices must belong to the TSplineSurface.
        /// </summary>
        /// <param name="vertices">Vertices to crease.</param>
        /// <returns name="TSplineSurface">TSplineSurface</returns>
        public TSplineSurface CreaseVertices(IEnumerable<TSplineVertex> vertices)
        {
            return Wrap(TSplineSurfaceEntity.CreaseVertices(TSplineVertex.Unwrap(vertices)));
        }

        /// <summary>
        /// Sets the given vertices to be uncreased. Vertices must belong to the TSplineSurface.
        /// </summary>
        /// <param name="vertices">Vertices to uncrease.</param>
        /// <returns name="TSplineSurface">TSplineSurface</returns>
        public TSplineSurface UncreaseVertices(IEnumerable<TSplineVertex> vertices)
        {
            return Wrap(TSplineSurfaceEntity.UncreaseVertices(TSplineVertex.Unwrap(vertices)));
        }

        /// <summary>
        /// Welds selected vertices together if they are on a non-boundary edge loop. Vertices must belong to the TSplineSurface.
        /// </summary>
        /// <param name="vertices">Vertices to weld.</param>
        /// <param name="newPosition">New position for all the welded vertices, new position will be the centroid of the selected edges if not specified.</param>
        /// <param name="keepSubdCreases">True to keep subd creases intact.</param>
        /// <returns name="TSplineSurface">TSplineSurface</returns>
        public TSplineSurface WeldVertices(IEnumerable<TSplineVertex> vertices, [DefaultArgument("null")] Point newPosition,
            [DefaultArgument("false")] bool keepSubdCreases)
        {
            IPointEntity newPositionEntity = newPosition == null ? null : Point.Unwrap(newPosition);

            return Wrap(TSplineSurfaceEntity.WeldVertices(TSplineVertex.Unwrap(vertices), newPositionEntity, keepSubdCreases));
        }

        /// <summary>
        /// Welds two groups of vertices together. Vertices must belong to the TSplineSurface.
        /// </summary>
        /// <param name="firstGroup">First group of vertices.</param>
        /// <param name="secondGroup">Second group of vertices.</param>
        /// <param name="keepSubdCreases">True to keep subd creases intact.</param>
        /// <returns name="TSplineSurface">TSplineSurface</returns>
        public TSplineSurface WeldVertices(IEnumerable<TSplineVertex> firstGroup, IEnumerable<TSplineVertex> secondGroup, bool keepSubdCreases = false)
        {
            return Wrap(TSplineSurfaceEntity.WeldVertices(TSplineVertex.Unwrap(firstGroup), TSplineVertex.Unwrap(secondGroup), keepSubdCreases));
        }

        /// <summary>
        /// Welds all vertices that have two coincident edges.
        /// </summary>
        /// <param name="tolerance">Tolerance to search for coincident geometry.</param>
        /// <returns name="TSplineSurface">TSplineSurface</returns>
        public TSplineSurface WeldCoincidentVertices(double tolerance = 1e-5)
        {
            DesignScriptEntity.CheckArgsForAsmExtents(new List<double> { tolerance });

            tolerance /= DesignScriptEntity.scaleFactor;

            return Wrap(TSplineSurfaceEntity.WeldCoincidentVertices(tolerance));
        }

        /// <summary>
        /// Unwelds selected edges if they belong to an edge loop that's welded together. Edges must belong to the TSplineSurface.
        /// </summary>
        /// <param name="edges">Edges to unweld.</param>
        /// <returns name="TSplineSurface">TSplineSurface</returns>
        public TSplineSurface UnweldEdges(IEnumerable<TSplineEdge> edges)
        {
            return Wrap(TSplineSurfaceEntity.UnweldEdges(TSplineEdge.Unwrap(edges)));
        }

        /// <summary>
        /// Unwelds selected vertices. Vertices must belong to the TSplineSurface.
        /// </summary>
        /// <param name="vertices">Vertices to unweld.</param>
        /// <returns name="TSplineSurface">TSplineSurface</returns>
        public TSplineSurface UnweldVertices(IEnumerable<TSplineVertex> vertices)
        {
            return Wrap(TSplineSurfaceEntity.UnweldVertices(TSplineVertex.Unwrap(vertices)));
        }

        /// <summary>
        /// Matches the given edges to the target curves. TSplineEdges must belong to the TSplineSurface.
        /// </summary>
        /// <param name="tsEdges">TSplineEdges to match.</param>
        /// <param name="curves">Target curves to match to.</param>
        /// <param name="continuity">Matching continuity check.</param>
        /// <param name="useArclength">Use arclength to calculate tangency.</param>
        /// <param name="useRefinement">Use refinement to match to target curve.</param>
        /// <param name="numRefinementSteps">Number of refinement steps.</param>
        /// <param name="refinementTolerance">Tolerance of refinement.</param>
        /// <param name="usePropagation">Use propagation to match to target curve.</param>
        /// <param name="widthOfPropagation">Width of propagation.</param>
        /// <param name="scale">Scale of matching.</param>
        /// <param name="flipSourceTargetAlignment">Flip source target alignment.</param>
        /// <returns name="TSplineSurface">TSplineSurface</returns>
        public TSplineSurface CreateMatch(IEnumerable<TSplineEdge> tsEdges, IEnumerable<Curve> curves,
            [DefaultArgument("0")] int continuity,
            [DefaultArgument("true")] bool useArclength,
            [DefaultArgument("true")] bool useRefinement,
            [DefaultArgument("20")] int numRefinementSteps,
            [DefaultArgument("1.0e-3")] double refinementTolerance,
            [DefaultArgument("false")] bool usePropagation,
            [DefaultArgument("0.0")] double widthOfPropagation,
            [DefaultArgument("1.0")] double scale,
            [DefaultArgument("false")] bool flipSourceTargetAlignment)
        {
            widthOfPropagation /= DesignScriptEntity.scaleFactor;
            refinementTolerance /= DesignScriptEntity.scaleFactor;

            return Wrap(TSplineSurfaceEntity.CreateMatch(TSplineEdge.Unwrap(tsEdges), Curve.Unwrap(curves), continuity, useArclength,
                               useRefinement, numRefinementSteps, refinementTolerance, usePropagation,
                               widthOfPropagation, scale, flipSourceTargetAlignment));
        }

        /// <summary>
        /// Matches the given edges to the target curves. TSplineEdges must belong to the TSplineSurface.
        /// </summary>
        /// <param name="tsEdges">TSplineEdges to match.</param>
        /// <param name="brepEdges">Target BRepEdges to match to.</param>
        /// <param name="continuity">Matching continuity check.</param>
        /// <param name="useArclength">Use arclength to calculate tangency.</param>
        /// <param name="useRefinement">Use refinement to match to target curve.</param>
        /// <param name="numRefinementSteps">Number of refinement steps.</param>
        /// <param name="refinementTolerance">Tolerance of refinement.</param>
        /// <param name="usePropagation">Use propagation to match to target curve.</param>
        /// <param name="widthOfPropagation">Width of propagation.</param>
        /// <param name="scale">Scale of matching.</param>
        /// <param name="flipSourceTargetAlignment">Flip source target alignment.</param>
        /// <returns name="TSplineSurface">TSplineSurface</returns>
        public TSplineSurface CreateMatch(IEnumerable<TSplineEdge> tsEdges, IEnumerable<Edge> brepEdges,
            [DefaultArgument("0")] int continuity,
            [DefaultArgument("true")] bool useArclength,
            [DefaultArgument("true")] bool useRefinement,
            [DefaultArgument("20")] int numRefinementSteps,
            [DefaultArgument("1.0e-3")] double refinementTolerance,
            [DefaultArgument("false")] bool usePropagation,
            [DefaultArgument("0.0")] double widthOfPropagation,
            [DefaultArgument("1.0")] double scale,
            [DefaultArgument("false")] bool flipSourceTargetAlignment)
        {
            widthOfPropagation /= DesignScriptEntity.scaleFactor;
            refinementTolerance /= DesignScriptEntity.scaleFactor;

            return Wrap(TSplineSurfaceEntity.CreateMatch(TSplineEdge.Unwrap(tsEdges), Edge.Unwrap(brepEdges), continuity, useArclength,
                               useRefinement, numRefinementSteps, refinementTolerance, usePropagation,
                               widthOfPropagation, scale, flipSourceTargetAlignment));
        }

        /// <summary>
        /// Removes selected vertices from the TSplineSurface. Vertices must belong to the TSplineSurface.
        /// </summary>
        /// <param name="vertices">Vertices to remove.</param>
        /// <returns name="TSplineSurface">TSplineSurface</returns>
        public TSplineSurface DeleteVertices(IEnumerable<TSplineVertex> vertices)
        {
            return Wrap(TSplineSurfaceEntity.DeleteVertices(TSplineVertex.Unwrap(vertices)));
        }

        /// <summary>
        /// Removes selected edges from the TSplineSurface. Edges must belong to the TSplineSurface.
        /// </summary>
        /// <param name="edges">Edges to delete.</param>
        /// <returns name="TSplineSurface">TSplineSurface</returns>
        public TSplineSurface DeleteEdges(IEnumerable<TSplineEdge> edges)
        {
            return Wrap(TSplineSurfaceEntity.DeleteEdges(TSplineEdge.Unwrap(edges)));
        }

        /// <summary>
        /// Removes selected faces from the TSplineSurface. Faces must belong to the TSplineSurface.
        /// </summary>
        /// <param name="faces">Faces to delete.</param>
        /// <returns name="TSplineSurface">TSplineSurface</returns>
        public TSplineSurface DeleteFaces(IEnumerable<TSplineFace> faces)
        {
            return Wrap(TSplineSurfaceEntity.DeleteFaces(TSplineFace.Unwrap(faces)));
        }

        /// <summary>
        /// Enables smooth mode on the TSplineSurface.
        /// </summary>
        /// <param name="enable">Enable smooth mode on the TSplineSurface.</param>
        /// <returns name="TSplineSurface">TSplineSurface</returns>
        public TSplineSurface EnableSmoothMode(bool enable = true)
        {
            return Wrap(TSplineSurfaceEntity.EnableSmoothMode(enable));
        }

        /// <summary>
        /// Extrude the selected edges.
        /// </summary>
        /// <param name="edges">Edges to extrude. Edges must belong to the TSplineSurface.</param>       
        /// <param name="direction">Direction of the extrude.</param>
        /// <param name="spans">Number of surface spans for the extruded surface.</param>
        /// <returns name="TSplineSurface">TSplineSurface</returns>
        public TSplineSurface ExtrudeEdges(IEnumerable<TSplineEdge> edges, [DefaultArgument("Autodesk.DesignScript.Geometry.Vector.ByCoordinates(0, 0, 0)")] Vector direction, int spans = 1)
        {
            return Wrap(TSplineSurfaceEntity.ExtrudeEdges(TSplineEdge.Unwrap(edges), Vector.Unwrap(direction), spans));
        }

        /// <summary>
        /// Extrude the selected faces.
        /// </summary>
        /// <param name="faces">Faces to extrude. Faces must belong to the TSplineSurface.</param>
        /// <param name="direction">Direction of the extrude.</param>
        /// <param name="spans">Number of surface spans for the extruded surface.</param>
        /// <returns name="TSplineSurface">TSplineSurface</returns>
        public TSplineSurface ExtrudeFaces(IEnumerable<TSplineFace> faces, [DefaultArgument("Autodesk.DesignScript.Geometry.Vector.ByCoordinates(0, 0, 0)")] Vector direction, int spans = 1)
        {
            return Wrap(TSplineSurfaceEntity.ExtrudeFaces(TSplineFace.Unwrap(faces), Vector.Unwrap(direction), spans));
        }

        /// <summary>
        /// Extrude the selected TSplineEdge along the curve. Nonlinear curves will give undefined result.
        /// </summary>
        /// <param name="edges">The TSpline edges to extrude.</param>
        /// <param name="curve">The path of extrude.</param>
        /// <param name="spans">Number of surface spans for the extruded surface.</param>
        /// <returns name="TSplineSurface">TSplineSurface</returns>
        public TSplineSurface ExtrudeEdgesAlongCurve(IEnumerable<TSplineEdge> edges, Curve curve, int spans = 1)
        {
            return Wrap(TSplineSurfaceEntity.ExtrudeEdgesAlongCurve(TSplineEdge.Unwrap(edges), Curve.Unwrap(curve), spans));
        }

        /// <summary>
        /// Extrude the selected faces along the curve. Nonlinear curves will give undefined result.
        /// </summary>
        /// <param name="faces">The TSpline faces to extrude.</param>
        /// <param name="curve">The path of extrude.</param>
        /// <param name="spans">Number of surface spans for the extruded surface.</param>
        /// <returns name="TSplineSurface">TSplineSurface</returns>
        public TSplineSurface ExtrudeFacesAlongCurve(IEnumerable<TSplineFace> faces, Curve curve, int spans = 1)
        {
            return Wrap(TSplineSurfaceEntity.ExtrudeFacesAlongCurve(TSplineFace.Unwrap(faces), Curve.Unwrap(curve), spans));
        }

        /// <summary>
        /// Creates a bevel along the given TSplineEdges.
        /// </summary>
        /// <param name="edges">Edges to bevel. Edges must belong to the TSplineSurface.</param>
        /// <param name="percentage">Measurement of bevel as a percentage of the distance to the next junction vertex.</param>
        /// <param name="segments">Number of segments to bevel.</param>
        /// <param name="keepOnFace">Keep bevel on corresponding face.</param>
        /// <param name="roundness">Roundness of bevel.</param>
        /// <returns name="TSplineSurface">TSplineSurface</returns>
        public TSplineSurface BevelEdges(IEnumerable<TSplineEdge> edges, double percentage = 0.5,
            int segments = 3, bool keepOnFace = false, double roundness = 0.0)
        {
            return Wrap(TSplineSurfaceEntity.BevelEdges(TSplineEdge.Unwrap(edges), percentage, segments, keepOnFace, roundness));
        }

        /// <summary>
        /// Distributes the vertices along the given TSplineEdges.
        /// </summary>
        /// <param name="edges">Edges to shift. Edges must belong to the TSplineSurface.</param>
        /// <param name="amount">Measurement of shift. Negative allowed.</param>
        /// <param name="roundness">Roundness of bevel.</param>
        /// <returns name="TSplineSurface">TSplineSurface</returns>
        public TSplineSurface SlideEdges(IEnumerable<TSplineEdge> edges, double amount = 0.5, double roundness = 0.0)
        {
            return Wrap(TSplineSurfaceEntity.SlideEdges(TSplineEdge.Unwrap(edges), amount, roundness));
        }

        /// <summary>
        /// Merge two edge chains together. Missing edge between the chain will be filled.
        /// </summary>
        /// <param name="firstGroup">First group of edges to merge.</param>
        /// <param name="secondGroup">Second group of edges to merge.</param>
        /// <param name="insertCreases">Whether to insert creases where new edges are made.</param>
        /// <returns name="TSplineSurface">TSplineSurface</returns>
        public TSplineSurface MergeEdges(IEnumerable<TSplineEdge> firstGroup, IEnumerable<TSplineEdge> secondGroup, bool insertCreases = false)
        {
            return Wrap(TSplineSurfaceEntity.MergeEdges(TSplineEdge.Unwrap(firstGroup), TSplineEdge.Unwrap(secondGroup), insertCreases));
        }

        /// <summary>
        /// Creates a bridging surface between two groups of faces. Faces must belong to the TSplineSurface.
        /// </summary>
        /// <param name="firstGroup">First group of faces.</param>
        /// <param name="secondGroup">Second group of faces.</param>
        /// <param name="followCurves">Guide curves for bridge.</param>
        /// <param name="frameRotations">Rotation of bridge.</param>
        /// <param name="spansCounts">Number of segments along bridge.</param>
        /// <param name="cleanBorderBridges">Whether to clean border bridges.</param>
        /// <param name="keepSubdCreases">Subdivide surface along creases</param>
        /// <param name="firstAlignVertices">Vertices to align from first patch, Vertices must belong to TSplineSurface.</param>
        /// <param name="secondAlignVertices">Vertices to align from second patch, Vertices must belong to TSplineSurface.</param>
        /// <param name="flipAlignmentFlags">Settings for alignment vertices for bridging, default as false.</param>
        /// <returns name="TSplineSurface[]">TSplineSurface</returns>
        public TSplineSurface BridgeFacesToFaces(IEnumerable<TSplineFace> firstGroup,
            IEnumerable<TSplineFace> secondGroup,
            [DefaultArgument("null")] IEnumerable<Curve> followCurves,
            [DefaultArgument("null")] IEnumerable<int> frameRotations,
            [DefaultArgument("null")] IEnumerable<int> spansCounts,
            [DefaultArgument("false")] bool cleanBorderBridges,
            [DefaultArgument("false")] bool keepSubdCreases,
            [DefaultArgument("null")] IEnumerable<TSplineVertex> firstAlignVertices,
            [DefaultArgument("null")] IEnumerable<TSplineVertex> secondAlignVertices,
            [DefaultArgument("null")] IEnumerable<bool> flipAlignmentFlags)
        {
            ICurveEntity[] followCurvesEntities = followCurves == null ? null : Curve.Unwrap(followCurves);
            ITSplineVertexEntity[] firstAlignVerticesEntities = firstAlignVertices == null ? null : TSplineVertex.Unwrap(firstAlignVertices);
            ITSplineVertexEntity[] secondAlignVerticesEntities = secondAlignVertices == null ? null : TSplineVertex.Unwrap(secondAlignVertices);

            return Wrap(TSplineSurfaceEntity.BridgeFacesToFaces(TSplineFace.Unwrap(firstGroup), TSplineFace.Unwrap(secondGroup),
                followCurvesEntities,
                frameRotations != null ? frameRotations.ToArray() : null,
                spansCounts != null ? spansCounts.ToArray() : null,
                cleanBorderBridges,
                keepSubdCreases,
                firstAlignVerticesEntities, secondAlignVerticesEntities,
                flipAlignmentFlags != null ? flipAlignmentFlags.ToArray() : null));
        }

        /// <summary>
        /// Creates a bridging surface between a groups of faces and a group of edges. Faces and Edges must belong to the TSplineSurface.
        /// </summary>
        /// <param name="firstGroup">First group of faces.</param>
        /// <param name="secondGroup">Second group of edges.</param>
        /// <param name="followCurves">Guide curves for bridge.</param>
        /// <param name="frameRotations">Rotation of bridge.</param>
        /// <param name="spansCounts">Number of segments along bridge.</param>
        /// <param name="cleanBorderBridges">Whether to clean border bridges.</param>
        /// <param name="keepSubdCreases">Subdivide surface along creases</param>
        /// <param name="firstAlignVertices">Vertices to align from first patch, Vertices must belong to TSplineSurface.</param>
        /// <param name="secondAlignVertices">Vertices to align from second patch, Vertices must belong to TSplineSurface.</param>
        /// <param name="flipAlignmentFlags">Settings for alignment vertices for bridging, default as false.</param>
        /// <returns name="TSplineSurface[]">TSplineSurface</returns>
        public TSplineSurface BridgeFacesToEdges(IEnumerable<TSplineFace> firstGroup, IEnumerable<TSplineEdge> secondGroup,
            [DefaultArgument("null")] IEnumerable<Curve> followCurves,
            [DefaultArgument("null")] IEnumerable<int> frameRotations,
            [DefaultArgument("null")] IEnumerable<int> spansCounts,
            [DefaultArgument("false")] bool cleanBorderBridges,
            [DefaultArgument("false")] bool keepSubdCreases,
            [DefaultArgument("null")] IEnumerable<TSplineVertex> firstAlignVertices,
            [DefaultArgument("null")] IEnumerable<TSplineVertex> secondAlignVertices,
            [DefaultArgument("null")] IEnumerable<bool> flipAlignmentFlags)
        {
            ICurveEntity[] followCurvesEntities = followCurves == null ? null : Curve.Unwrap(followCurves);
            ITSplineVertexEntity[] firstAlignVerticesEntities = firstAlignVertices == null ? null : TSplineVertex.Unwrap(firstAlignVertices);
            ITSplineVertexEntity[] secondAlignVerticesEntities = secondAlignVertices == null ? null : TSplineVertex.Unwrap(secondAlignVertices);

            return Wrap(TSplineSurfaceEntity.BridgeFacesToEdges(TSplineFace.Unwrap(firstGroup), TSplineEdge.Unwrap(secondGroup),
                followCurvesEntities,
                frameRotations != null ? frameRotations.ToArray() : null,
                spansCounts != null ? spansCounts.ToArray() : null,
                cleanBorderBridges,
                keepSubdCreases,
                firstAlignVerticesEntities, secondAlignVerticesEntities,
                flipAlignmentFlags != null ? flipAlignmentFlags.ToArray() : null));
        }

        /// <summary>
        /// Creates a bridging surface between a groups of edges and a group of faces. Edges and Faces must belong to the TSplineSurface.
        /// </summary>
        /// <param name="firstGroup">First group of edges.</param>
        /// <param name="secondGroup">Second group of faces.</param>
        /// <param name="followCurves">Guide curves for bridge.</param>
        /// <param name="frameRotations">Rotation of bridge.</param>
        /// <param name="spansCounts">Number of segments along bridge.</param>
        /// <param name="cleanBorderBridges">Whether to clean border bridges.</param>
        /// <param name="keepSubdCreases">Subdivide surface along creases</param>
        /// <param name="firstAlignVertices">Vertices to align from first patch, Vertices must belong to TSplineSurface.</param>
        /// <param name="secondAlignVertices">Vertices to align from second patch, Vertices must belong to TSplineSurface.</param>
        /// <param name="flipAlignmentFlags">Settings for alignment vertices for bridging, default as false.</param>
        /// <returns name="TSplineSurface[]">TSplineSurface</returns>
        public TSplineSurface BridgeEdgesToFaces(IEnumerable<TSplineEdge> firstGroup, IEnumerable<TSplineFace> secondGroup,
            [DefaultArgument("null")] IEnumerable<Curve> followCurves,
            [DefaultArgument("null")] IEnumerable<int> frameRotations,
            [DefaultArgument("null")] IEnumerable<int> spansCounts,
            [DefaultArgument("false")] bool cleanBorderBridges,
            [DefaultArgument("false")] bool keepSubdCreases,
            [DefaultArgument("null")] IEnumerable<TSplineVertex> firstAlignVertices,
            [DefaultArgument("null")] IEnumerable<TSplineVertex> secondAlignVertices,
            [DefaultArgument("null")] IEnumerable<bool> flipAlignmentFlags)
        {
            ICurveEntity[] followCurvesEntities = followCurves == null ? null : Curve.Unwrap(followCurves);
            ITSplineVertexEntity[] firstAlignVerticesEntities = firstAlignVertices == null ? null : TSplineVertex.Unwrap(firstAlignVertices);
            ITSplineVertexEntity[] secondAlignVerticesEntities = secondAlignVertices == null ? null : TSplineVertex.Unwrap(secondAlignVertices);

            return Wrap(TSplineSurfaceEntity.BridgeEdgesToFaces(TSplineEdge.Unwrap(firstGroup), TSplineFace.Unwrap(secondGroup),
                followCurvesEntities,
                frameRotations != null ? frameRotations.ToArray() : null,
                spansCounts != null ? spansCounts.ToArray() : null,
                cleanBorderBridges,
                keepSubdCreases,
                firstAlignVerticesEntities, secondAlignVerticesEntities,
                flipAlignmentFlags != null ? flipAlignmentFlags.ToArray() : null));
        }

        /// <summary>
        /// Creates a bridging surface between a groups of edges and another group of edges. Edges must belong to the TSplineSurface.
        /// </summary>
        /// <param name="firstGroup">First group of edges.</param>
        /// <param name="secondGroup">Second group of edges.</param>
        /// <param name="followCurves">Guide curves for bridge.</param>
        /// <param name="frameRotations">Rotation of bridge.</param>
        /// <param name="spansCounts">Number of segments along bridge.</param>
        /// <param name="cleanBorderBridges">Whether to clean border bridges.</param>
        /// <param name="keepSubdCreases">Subdivide surface along creases</param>
        /// <param name="firstAlignVertices">Vertices to align from first patch, Vertices must belong to TSplineSurface.</param>
        /// <param name="secondAlignVertices">Vertices to align from second patch, Vertices must belong to TSplineSurface.</param>
        /// <param name="flipAlignmentFlags">Settings for alignment vertices for bridging, default as false.</param>
        /// <returns name="TSplineSurface[]">TSplineSurface</returns>
        public TSplineSurface BridgeEdgesToEdges(IEnumerable<TSplineEdge> firstGroup, IEnumerable<TSplineEdge> secondGroup,
            [DefaultArgument("null")] IEnumerable<Curve> followCurves,
            [DefaultArgument("null")] IEnumerable<int> frameRotations,
            [DefaultArgument("null")] IEnumerable<int> spansCounts,
            [DefaultArgument("false")] bool cleanBorderBridges,
            [DefaultArgument("false")] bool keepSubdCreases,
            [DefaultArgument("null")] IEnumerable<TSplineVertex> firstAlignVertices,
            [DefaultArgument("null")] IEnumerable<TSplineVertex> secondAlignVertices,
            [DefaultArgument("null")] IEnumerable<bool> flipAlignmentFlags)
        {
            ICurveEntity[] followCurvesEntities = followCurves == null ? null : Curve.Unwrap(followCurves);
            ITSplineVertexEntity[] firstAlignVerticesEntities = firstAlignVertices == null ? null : TSplineVertex.Unwrap(firstAlignVertices);
            ITSplineVertexEntity[] secondAlignVerticesEntities = secondAlignVertices == null ? null : TSplineVertex.Unwrap(secondAlignVertices);

            return Wrap(TSplineSurfaceEntity.BridgeEdgesToEdges(TSplineEdge.Unwrap(firstGroup), TSplineEdge.Unwrap(secondGroup),
                followCurvesEntities,
                frameRotations != null ? frameRotations.ToArray() : null,
                spansCounts != null ? spansCounts.ToArray() : null,
                cleanBorderBridges,
                keepSubdCreases,
                firstAlignVerticesEntities, secondAlignVerticesEntities,
                flipAlignmentFlags != null ? flipAlignmentFlags.ToArray() : null));
        }

        /// <summary>
        /// Fills the holes created by selected edges. Edges must belong to the TSplineSurface.
        /// </summary>
        /// <param name="edges">Edges to fill the hole from.</param>
        /// <param name="fillMethod">Method of filling the hole.</param>
        /// <param name="keepSubdCreases">Whether to keep subd creases intact.</param>
        /// <returns name="TSplineSurface">TSplineSurface</returns>
        public TSplineSurface FillHole(IEnumerable<TSplineEdge> edges, int fillMethod = 0, bool keepSubdCreases = false)
        {
            return Wrap(TSplineSurfaceEntity.FillHole(TSplineEdge.Unwrap(edges), fillMethod, keepSubdCreases));
        }

        /// <summary>
        /// Creates reflections on the specified TSplineSurface.
        /// </summary>
        /// <param name="reflections">Reflections to add.</param>
        /// <param name="weldSymmetricPortions">Whether to weld symmetric portions.</param>
        /// <param name="weldTolerance">Tolerance of weld operation.</param>
        /// <returns name="TSplineSurface">TSplineSurface</returns>
        public TSplineSurface AddReflections(IEnumerable<TSplineReflection> reflections, bool weldSymmetricPortions = false,
            double weldTolerance = 1e-5)
        {
            DesignScriptEntity.CheckArgsForAsmExtents(new List<double> { weldTolerance });

            weldTolerance /= DesignScriptEntity.scaleFactor;

            return Wrap(TSplineSurfaceEntity.AddReflections(TSplineReflection.Unwrap(reflections), weldSymmetricPortions, weldTolerance));
        }

        /// <summary>
        /// Removes all reflections on the specified TSplineSurface.
        /// </summary>
        /// <returns name="TSplineSurface">TSplineSurface</returns>
        public TSplineSurface RemoveReflections()
        {
            return Wrap(TSplineSurfaceEntity.RemoveReflections());
        }

        /// <summary>
        /// Repacks all the indexes of the given TSplineSurface.
        /// </summary>
        /// <returns name="TSplineSurface">TSplineSurface</returns>
        public TSplineSurface CompressIndexes()
        {
            return Wrap(TSplineSurfaceEntity.CompressIndexes());
        }

        /// <summary>
        /// Subdivides the selected faces on the given TSplineSurface. Faces must belong to the TSplineSurface.
        /// </summary>
        /// <param name="faces">Faces to subdivide.</param>
        /// <param name="exact">Whether to only use quad subdivision.</param>
        /// <returns name="TSplineSurface">TSplineSurface</returns>
        public TSplineSurface SubdivideFaces(IEnumerable<TSplineFace> faces, bool exact = true)
        {
            return Wrap(TSplineSurfaceEntity.SubdivideFaces(TSplineFace.Unwrap(faces), exact));
        }

        /// <summary>
        /// Interpolates the TSplineSurface.
        /// </summary>
        /// <param name="reverse">Interpolate the TSplineSurface in reverse.</param>
        /// <returns name="TSplineSurface">TSplineSurface</returns>
        public TSplineSurface Interpolate(bool reverse = false)
        {
            return Wrap(TSplineSurfaceEntity.Interpolate(reverse));
        }

        /// <summary>
        /// Fits the given vertices to the given geometries. Vertices must belong to the TSplineSurface.
        /// </summary>
        /// <param name="vertices">Vertices to fit to the given geometries.</param>
        /// <param name="geometries">Geometries to fit to.</param>
        /// <param name="surfacePoints">Whether the geometries are all parallel to TSplineSurface.</param>
        /// <returns name="TSplineSurface">TSplineSurface</returns>
        public TSplineSurface PullVertices(IEnumerable<TSplineVertex> vertices,
            IEnumerable<Geometry> geometries,
            bool surfacePoints = true)
        {
            return Wrap(TSplineSurfaceEntity.PullVertices(TSplineVertex.Unwrap(vertices), Geometry.Unwrap(geometries), surfacePoints));
        }

        /// <summary>
        /// Flattens the given vertices to surrounding vertices. Vertices must belong to the TSplineSurface.
        /// </summary>
        /// <param name="vertices">Vertices to flatten.</param>
        /// <returns name="TSplineSurface">TSplineSurface</returns>
        public TSplineSurface FlattenVertices(IEnumerable<TSplineVertex> vertices)
        {
            return Wrap(TSplineSurfaceEntity.FlattenVertices(TSplineVertex.Unwrap(vertices)));
        }

        /// <summary>
        /// Flatten the given vertices to a parallel plane.
        /// </summary>
        /// <param name="vertices">Vertices to flatten, Vertices must belong to TSplineSurface.</param>
        /// <param name="parallelPlane">Abstract geometry entity for the projection.</param>
        /// <returns name="TSplineSurface">TSplineSurface</returns>
        public TSplineSurface FlattenVertices(IEnumerable<TSplineVertex> vertices, Plane parallelPlane)
        {
            return Wrap(TSplineSurfaceEntity.FlattenVertices(TSplineVertex.Unwrap(vertices), Plane.Unwrap(parallelPlane)));
        }

        /// <summary>
        /// Duplicates the input faces.
        /// </summary>
        /// <param name="faces">Faces to duplicate, Faces must belong to TSplineSurface.</param>
        /// <returns name="TSplineSurface">TSplineSurface</returns>
        public TSplineSurface DuplicateFaces(IEnumerable<TSplineFace> faces)
        {
            return Wrap(TSplineSurfaceEntity.DuplicateFaces(TSplineFace.Unwrap(faces)));
        }

        /// <summary>
        /// Flips the normals of the given TSplineSurface.
        /// </summary>
        /// <returns name="TSplineSurface">TSplineSurface</returns>
        public TSplineSurface FlipNormals()
        {
            return Wrap(TSplineSurfaceEntity.FlipNormals());
        }

        /// <summary>
        /// Makes the TSplineSurface uniform.
        /// </summary>
        /// <returns name="TSplineSurface">TSplineSurface</returns>
        public TSplineSurface MakeUniform()
        {
            return Wrap(TSplineSurfaceEntity.MakeUniform());
        }

        /// <summary>
        /// Standardizes the TSplineSurface.
        /// </summary>
        /// <returns name="TSplineSurface">TSplineSurface</returns>
        public TSplineSurface Standardize()
        {
            return Wrap(TSplineSurfaceEntity.Standardize());
        }

        /// <summary>
        /// Moves the vertices by the specified vector. Vertices must belong to the TSplineSurface.
        /// </summary>
        /// <param name="vertices">Vertices to move, vertices must belong to TSplineSurface.</param>
        /// <param name="vector">Vector to move vertices by.</param>
        /// <param name="onSurface">Whether to move vertices only on the surface itself.</param>
        /// <returns name="TSplineSurface">TSplineSurface</returns>
        public TSplineSurface MoveVertices(IEnumerable<TSplineVertex> vertices, Vector vector, bool onSurface = false)
        {
            return Wrap(TSplineSurfaceEntity.MoveVertices(TSplineVertex.Unwrap(vertices), Vector.Unwrap(vector), onSurface));
        }

        /// <summary>
        /// Repairs the TSplineSurface.
        /// </summary>
        /// <returns name="TSplineSurface">TSplineSurface</returns>
        public Geometry Repair()
        {
            return Geometry.Wrap(TSplineSurfaceEntity.Repair());
        }

        /// <summary>
        /// For absolute path.
        /// </summary>
        static string GetAbsolutePath(string filePath)
        {
            if (!Path.IsPathRooted(filePath))
            {
                string modulePath = GeometrySettings.RootModulePath;
                if (string.IsNullOrEmpty(modulePath))
                {
                    modulePath = AppDomain.CurrentDomain.BaseDirectory;
                }

                string directory = Path.GetDirectoryName(modulePath);
                return Path.Combine(directory, filePath);
            }

            return filePath;
        }

        /// <summary>
        /// Exports to a TSplineSurface to a TSS file.
        /// </summary>
        /// <param name="tSplineSurfaces">Polysurface to export.</param>
        /// <param name="filePath">Path to TSpline file.</param>
        /// <returns name="result">Result of the operation.</returns>
        public static string ExportToTSS(IEnumerable<TSplineSurface> tSplineSurfaces, string filePath)
        {
            List<ITSplineSurfaceEntity> tSplineSurfaceEntities = new List<ITSplineSurfaceEntity>();

            foreach (TSplineSurface tSplineSurface in tSplineSurfaces)
            {
                ITSplineSurfaceEntity tsplineSurfaceEntity = tSplineSurface.TSplineSurfaceEntity;
                if (tsplineSurfaceEntity != null)
                {
                    tSplineSurfaceEntities.Add(tsplineSurfaceEntity);
                }
            }

            if (tSplineSurfaceEntities.Count == 0) throw new Exception(Resources.ConversionException);

            if (!filePath.EndsWith(".tss"))
            {
                filePath += ".tss";
            }

            return HostFactory.Factory.SaveTSS(tSplineSurfaceEntities.ToArray(), GetAbsolutePath(filePath), DesignScriptEntity.scaleFactor);
        }

        /// <summary>
        /// Exports to a TSplineSurface to a TSM file.
        /// </summary>
        /// <param name="tSplineSurface">Polysurface to export.</param>
        /// <param name="filePath">Path to TSpline file.</param>
        /// <returns name="result">Result of the operation.</returns>
        public static string ExportToTSM(TSplineSurface tSplineSurface, string filePath)
        {
            if (!filePath.EndsWith(".tsm"))
            {
                filePath += ".tsm";
            }
            return HostFactory.Factory.SaveTSM(tSplineSurface.TSplineSurfaceEntity, GetAbsolutePath(filePath), DesignScriptEntity.scaleFactor);
        }

        /// <summary>
        /// Serializes the given TSplineSurface to a string.
        /// </summary>
        /// <param name="tSplineSurface">TSpline to export.</param>
        /// <returns>Content of the operation.</returns>
        public static string SerializeAsTSM(TSplineSurface tSplineSurface)
        {
            return HostFactory.Factory.SerializeAsTSM(tSplineSurface.TSplineSurfaceEntity, DesignScriptEntity.scaleFactor);
        }

        /// <summary>
        /// Deserializes a string to create a TSpline.
        /// </summary>
        /// <param name="content">Contents of the tsm.</param>
        /// <param name="inSmoothMode">True if initial surface is created in smooth mode.</param>
        /// <returns name="TSplineSurface[]">TSplineSurface</returns>
        [AllowRankReduction]
        public static TSplineSurface[] DeserializeFromTSM(string content, bool inSmoothMode = false)
        {
            return new TSplineSurface[] { Wrap(HostFactory.Factory.DeserializeFromTSM(content, DesignScriptEntity.scaleFactor, inSmoothMode)) };
        }

        static ITSplineSurfaceEntity[] ImportFromTSM(ref string filePath, bool inSmoothMode)
        {
            if (string.IsNullOrWhiteSpace(filePath))
                throw new ArgumentNullException("filePath");

            filePath = GeometryExtension.LocateFile(filePath);

            if (!File.Exists(filePath))
                throw new ArgumentException(string.Format(Resources.FileNotFound, filePath), "filePath");

            return new ITSplineSurfaceEntity[] { HostFactory.Factory.LoadTSM(filePath, DesignScriptEntity.scaleFactor, inSmoothMode) };
        }

        /// <summary>
        /// Imports TSplines from a TSM file.
        /// </summary>
        /// <param name="filePath">Filename of TSM file.</param>
        /// <param name="inSmoothMode">True to load TSpline in smooth mode, otherwise false.</param>
        /// <returns name="TSplineSurface[]">TSplineSurface</returns>
        [AllowRankReduction]
        public static TSplineSurface[] ImportFromTSM(string filePath, bool inSmoothMode = false)
        {
            return Wrap(ImportFromTSM(ref filePath, inSmoothMode));
        }

        /// <summary>
        /// Imports TSplines from a TSM file.
        /// </summary>
        /// <param name="file">TSM file to import TSplines from.</param>
        /// <param name="inSmoothMode">True to load TSpline in smooth mode, otherwise false.</param>
        /// <returns name="TSplineSurface[]">TSplineSurface</returns>
        [AllowRankReduction]
        public static TSplineSurface[] ImportFromTSM(FileInfo file, bool inSmoothMode = false)
        {
            string filePath = file.FullName;
            return Wrap(ImportFromTSM(ref filePath, inSmoothMode));
        }

        static ITSplineSurfaceEntity[] ImportFromTSS(ref string fileName, bool inSmoothMode)
        {
            if (string.IsNullOrWhiteSpace(fileName))
            {
                throw new ArgumentNullException("fileName");
            }

            fileName = GeometryExtension.LocateFile(fileName);

            if (!File.Exists(fileName))
            {
                throw new ArgumentException(string.Format(Resources.FileNotFound, fileName), "fileName");
            }

            return HostFactory.Factory.LoadTSS(fileName, DesignScriptEntity.scaleFactor, inSmoothMode);
        }

        /// <summary>
        /// Imports TSplines from a TSS file.
        /// </summary>
        /// <param name="filePath">Filename of TSS file.</param>
        /// <param name="inSmoothMode">True to load TSpline in smooth mode, otherwise false.</param>
        /// <returns name="TSplineSurface[]">TSplineSurface</returns>
        [AllowRankReduction]
        public static TSplineSurface[] ImportFromTSS(string filePath, bool inSmoothMode = false)
        {
            return ImportFromTSS(ref filePath, inSmoothMode).ToArray<TSplineSurface, ITSplineSurfaceEntity>();
        }

        /// <summary>
        /// Imports TSplines from a TSS file.
        /// </summary>
        /// <param name="file">TSS file to import TSplines from.</param>
        /// <param name="inSmoothMode">True to load TSpline in smooth mode, otherwise false.</param>
        /// <returns name="TSplineSurface[]">TSplineSurface</returns>
        [AllowRankReduction]
        public static TSplineSurface[] ImportFromTSS(FileInfo file, bool inSmoothMode = false)
        {
            string filePath = file.FullName;
            return ImportFromTSS(ref filePath, inSmoothMode).ToArray<TSplineSurface, ITSplineSurfaceEntity>();
        }
        #endregion
    }
}
