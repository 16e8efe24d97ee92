using System.Collections.Generic;
using System.Linq;
using Autodesk.DesignScript.Interfaces;
using Autodesk.DesignScript.Geometry;
using Autodesk.DesignScript.Runtime;

namespace Autodesk.DesignScript.Geometry 
{
    /// <summary>
    /// Represents a CoEdge in the B-rep.
    /// 
    /// A CoEdge is essentially a directed (usually not a unit) 
    /// vector  pointing along the boundary of a Face. A CoEdge is required for each side (Edge)
    /// of every Face.
    /// 
    /// Each Edge will either be bounded by two CoEdges (one each facing in opposite directions if neither 
    /// face is a reversed surface), or one CoEdge in cases of a single-edge wire and seams. The bounding CoEdges, that 
    /// is any two CoEdges corresponding to adjacent Faces, are known as partner CoEdges.
    /// 
    /// CoEdges also store pointers to their Start and End Vertices. 
    /// Previous and Next CoEdges are the neighbouring CoEdges 
    /// in a given Loop. As such, if you know the CoEdges for one Face, all the CoEdges for adjacent Faces can be quickly
    /// found.
    /// </summary>
    /// <search>
    /// CoEdge
    /// </search>
    [Autodesk.DesignScript.Runtime.IsVisibleInDynamoLibrary(false)]
    public class CoEdge : DesignScriptEntity
    {
        internal CoEdge(ICoEdgeEntity host) : base(host) { }

        public override string ToString()
        {
            return $"CoEdge(StartVertex = {StartVertex}, EndVertex = {EndVertex}, Reversed = {Reversed})";
        }

        internal static CoEdge Wrap(ICoEdgeEntity host)
        {
            return host == null ? null : new CoEdge(host);
        }

        internal static CoEdge[] Wrap(ICoEdgeEntity[] hosts)
        {
            return hosts.Select(x => Wrap(x)).ToArray();
        }

        internal static CoEdge[][] Wrap(ICoEdgeEntity[][] hosts)
        {
            return hosts.Select(x => Wrap(x)).ToArray();
        }

        internal static ICoEdgeEntity[][] Unwrap(CoEdge[][] o)
        {
            return o.Select(x => Unwrap(x)).ToArray();
        }

        internal static ICoEdgeEntity[] Unwrap(CoEdge[] o)
        {
            return o.Select(x => Unwrap(x)).ToArray();
        }

        internal static ICoEdgeEntity[] Unwrap(System.Collections.Generic.IEnumerable<CoEdge> o)
        {
            return o.Select(x => Unwrap(x)).ToArray();
        }

        internal static ICoEdgeEntity Unwrap(CoEdge o)
        {
            return o.CoEdgeEntity;
        }


        internal ICoEdgeEntity CoEdgeEntity => HostImpl as ICoEdgeEntity;

        /// <summary>
        /// Returns the Previous. This may return null.
        /// </summary>
        /// <search>
        /// Previous
        /// </search>
        public CoEdge Previous => Wrap(CoEdgeEntity.Previous);

        /// <summary>
        /// Returns the Next. This may return null.
        /// </summary>
        /// <search>
        /// Next
        /// </search>
        public CoEdge Next => Wrap(CoEdgeEntity.Next);

        /// <summary>
        /// Returns the Partner. This may return null
        /// </summary>
        /// <search>
        /// Partner
        /// </search>
        public CoEdge Partner => Wrap(CoEdgeEntity.Partner);

        /// <summary>
        /// Returns the Edge
        /// </summary>
        public Autodesk.DesignScript.Geometry.Edge Edge => Autodesk.DesignScript.Geometry.Edge.Wrap(CoEdgeEntity.Edge);

        /// <summary>
        /// Returns the Loop
        /// </summary>
        public Autodesk.DesignScript.Geometry.Loop Loop => Autodesk.DesignScript.Geometry.Loop.Wrap(CoEdgeEntity.Loop);

        /// <summary>
        /// Returns the StartVertex
        /// </summary>
        /// <search>
        /// StartVertex
        /// </search>
        public Vertex StartVertex => Vertex.Wrap(CoEdgeEntity.StartVertex);

        /// <summary>
        /// Returns the EndVertex
        /// </summary>
        /// <search>
        /// EndVertex
        /// </search>
        public Vertex EndVertex => Vertex.Wrap(CoEdgeEntity.EndVertex);

        /// <summary>
        /// Returns true if the CoEdge has been flagged as reversed.
        /// </summary>
        /// <search>
        /// Reversed
        /// </search>
        public bool Reversed => CoEdgeEntity.Reversed;

        /// <summary>
        /// Returns the ParameterCurve.
        /// </summary>
        /// <search>
        /// ParameterCurve
        /// </search>
        public Autodesk.DesignScript.Geometry.Curve ParameterCurve => Autodesk.DesignScript.Geometry.Curve.Wrap(CoEdgeEntity.ParameterCurve);

    }

}
