/*
 * Wraps a kernel topological edge and exposes its curve, its end vertices, its adjacent faces and
 * its co-edges as scripting objects. AdjacentFaces, StartVertex and EndVertex pass their wrapped
 * results through this.Track, while CurveGeometry and CoEdges return theirs directly. CoEdges is
 * hidden from the library by its attribute. The Wrap and Unwrap overloads convert Edge objects and
 * IEdgeEntity hosts one element at a time, keeping array shape.
 */
using System.Collections.Generic;
using System.Linq;

using Autodesk.DesignScript.Runtime;

namespace Autodesk.DesignScript.Geometry
{
    /// <summary>
    /// Represents a edge in a model
    /// </summary>
    public class Edge : DesignScriptEntity
    {
        /// <summary>
        /// The host goes to the DesignScriptEntity base unchecked, and Wrap is the path that guards
        /// against null.
        /// </summary>
        internal Edge(Interfaces.IEdgeEntity host) : base(host)
        {
        }

        public override string ToString()
        {
            // Each vertex is fetched twice from the kernel, once for the null test and once for
            // the text.
            return "Edge(StartVertex = " + (StartVertex == null ? "" : StartVertex.ToString()) +
                ", EndVertex = " + (EndVertex == null ? "" : EndVertex.ToString()) +
                ")";
        }

        internal static Edge Wrap(Interfaces.IEdgeEntity host)
        {
            // A null host gives null instead of an Edge around nothing.
            return host == null ? null : new Edge(host);
        }

        internal static Edge[] Wrap(Interfaces.IEdgeEntity[] hosts)
        {
            // Elements are wrapped one by one, so the result keeps the input's length, order and
            // nulls.
            return hosts.Select(x => Wrap(x)).ToArray();
        }

        internal static Edge[][] Wrap(Interfaces.IEdgeEntity[][] hosts)
        {
            return hosts.Select(x => Wrap(x)).ToArray();
        }

        internal static Interfaces.IEdgeEntity[][] Unwrap(Edge[][] o)
        {
            return o.Select(x => Unwrap(x)).ToArray();
        }

        internal static Interfaces.IEdgeEntity[] Unwrap(Edge[] o)
        {
            // Each element goes through Unwrap(Edge), so a null element throws
            // NullReferenceException.
            return o.Select(x => Unwrap(x)).ToArray();
        }

        internal static Interfaces.IEdgeEntity[] Unwrap(IEnumerable<Edge> o)
        {
            return o.Select(x => Unwrap(x)).ToArray();
        }

        internal static Interfaces.IEdgeEntity Unwrap(Edge o)
        {
            // A null edge throws NullReferenceException here.
            return o.EdgeEntity;
        }

        #region internal properties

        /// <summary>
        /// Every public property reads through this cast, and a host that is not an IEdgeEntity
        /// gives null.
        /// </summary>
        internal Interfaces.IEdgeEntity EdgeEntity { get { return HostImpl as Interfaces.IEdgeEntity; } }

        #endregion

        #region Public Properties

        /// <summary>
        /// Returns the Curve geometry that represents the Edge.
        /// </summary>
        public Curve CurveGeometry { get { return Curve.Wrap(EdgeEntity.CurveGeometry); } }

        /// <summary>
        /// Returns the Faces adjacent to this Edge
        /// </summary>
        public Face[] AdjacentFaces { get { return this.Track(Face.Wrap(EdgeEntity.AdjacentFaces)); } }

        /// <summary>
        /// Returns the starting vertex.
        /// </summary>
        public Vertex StartVertex { get { return this.Track(Vertex.Wrap(EdgeEntity.StartVertex)); } }

        /// <summary>
        /// Returns the ending vertex.
        /// </summary>
        public Vertex EndVertex { get { return this.Track(Vertex.Wrap(EdgeEntity.EndVertex)); } }

        /// <summary>
        /// Query the CoEdges on this edge.
        /// </summary>
        [IsVisibleInDynamoLibrary(false)]
        public CoEdge[] CoEdges { get { return CoEdge.Wrap(EdgeEntity.CoEdges); } }

        #endregion

    }
}
