/*
 * Wraps an ITSplineTopologyEntity host in a Topology subclass. Each array property and lookup
 * reads from the host through TSplineTopologyEntity, converts the result with the matching
 * TSplineVertex, TSplineEdge or TSplineFace Wrap method and passes it through Track before
 * returning it. The count properties return host values directly. InitType registers the factory
 * that builds a TSplineTopology from a host, and the static Wrap and Unwrap overloads convert
 * single values, arrays and jagged arrays between the two forms.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.DesignScript.Interfaces;
using Autodesk.DesignScript.Runtime;

namespace Autodesk.DesignScript.Geometry.TSpline
{
    /// <summary>
    /// Each getter queries the host again on every read; this class caches no result.
    /// </summary>
    public class TSplineTopology : Topology
    {
        #region public members

        /// <summary>
        /// The attribute hides the full vertex, edge and face arrays from the library; the
        /// classified subsets below carry no such attribute.
        /// </summary>
        [IsVisibleInDynamoLibrary(false)]
        public TSplineVertex[] Vertices { get { return Track(TSplineVertex.Wrap(TSplineTopologyEntity.Vertices)); } }
        [IsVisibleInDynamoLibrary(false)]
        public TSplineEdge[] Edges { get { return Track(TSplineEdge.Wrap(TSplineTopologyEntity.Edges)); } }
        [IsVisibleInDynamoLibrary(false)]
        public TSplineFace[] Faces { get { return Track(TSplineFace.Wrap(TSplineTopologyEntity.Faces)); } }

        /// <summary>
        /// Each classified subset comes from the matching host property, not from filtering
        /// Vertices in this class.
        /// </summary>
        public TSplineVertex[] RegularVertices { get { return Track(TSplineVertex.Wrap(TSplineTopologyEntity.RegularVertices)); } }
        public TSplineVertex[] StarPointVertices { get { return Track(TSplineVertex.Wrap(TSplineTopologyEntity.StarPointVertices)); } }
        public TSplineVertex[] TPointVertices { get { return Track(TSplineVertex.Wrap(TSplineTopologyEntity.TPointVertices)); } }
        public TSplineVertex[] NonManifoldVertices { get { return Track(TSplineVertex.Wrap(TSplineTopologyEntity.NonManifoldVertices)); } }
        public TSplineVertex[] BorderVertices { get { return Track(TSplineVertex.Wrap(TSplineTopologyEntity.BorderVertices)); } }
        public TSplineVertex[] InnerVertices { get { return Track(TSplineVertex.Wrap(TSplineTopologyEntity.InnerVertices)); } }

        public TSplineEdge[] NonManifoldEdges { get { return Track(TSplineEdge.Wrap(TSplineTopologyEntity.NonManifoldEdges)); } }
        public TSplineEdge[] BorderEdges { get { return Track(TSplineEdge.Wrap(TSplineTopologyEntity.BorderEdges)); } }
        public TSplineEdge[] InnerEdges { get { return Track(TSplineEdge.Wrap(TSplineTopologyEntity.InnerEdges)); } }

        public TSplineFace[] RegularFaces { get { return Track(TSplineFace.Wrap(TSplineTopologyEntity.RegularFaces)); } }
        public TSplineFace[] NGonFaces { get { return Track(TSplineFace.Wrap(TSplineTopologyEntity.NGonFaces)); } }
        public TSplineFace[] BorderFaces { get { return Track(TSplineFace.Wrap(TSplineTopologyEntity.BorderFaces)); } }
        public TSplineFace[] InnerFaces { get { return Track(TSplineFace.Wrap(TSplineTopologyEntity.InnerFaces)); } }

        /// <summary>
        /// Counts are read from the host and returned as plain ints, without wrapping or tracking.
        /// </summary>
        public int VerticesCount { get { return TSplineTopologyEntity.VerticesCount; } }
        public int EdgesCount { get { return TSplineTopologyEntity.EdgesCount; } }
        public int FacesCount { get { return TSplineTopologyEntity.FacesCount; } }

        /// <summary>
        /// MultiReturn lists the expected keys, but the dictionary is filled only with the keys the
        /// host returns. A listed key that the host omits gets no entry, and a key the host adds
        /// that is not listed is still copied.
        /// </summary>
        [MultiReturn("all", "regular", "tPoints", "starPoints", "nonManifold", "border", "inner")]
        public Dictionary<string, TSplineVertex[]> DecomposedVertices()
        {
            var decomposedVertices = new Dictionary<string, TSplineVertex[]>();
            // Each array is wrapped and tracked under its original key; because the source is a
            // dictionary, no key is written twice.
            foreach (KeyValuePair<string, ITSplineVertexEntity[]> entry in TSplineTopologyEntity.DecomposedVertices())
                decomposedVertices[entry.Key] = Track(TSplineVertex.Wrap(entry.Value));
            return decomposedVertices;
        }

        /// <summary>
        /// Edge groups are copied with the same loop as the vertex groups.
        /// </summary>
        [MultiReturn("all", "nonManifold", "border", "inner")]
        public Dictionary<string, TSplineEdge[]> DecomposedEdges()
        {
            var decomposedEdges = new Dictionary<string, TSplineEdge[]>();
            foreach (KeyValuePair<string, ITSplineEdgeEntity[]> entry in TSplineTopologyEntity.DecomposedEdges())
                decomposedEdges[entry.Key] = Track(TSplineEdge.Wrap(entry.Value));
            return decomposedEdges;
        }

        [MultiReturn("all", "regular", "nGons", "border", "inner")]
        public Dictionary<string, TSplineFace[]> DecomposedFaces()
        {
            var decomposedFaces = new Dictionary<string, TSplineFace[]>();
            foreach (KeyValuePair<string, ITSplineFaceEntity[]> entry in TSplineTopologyEntity.DecomposedFaces())
                decomposedFaces[entry.Key] = Track(TSplineFace.Wrap(entry.Value));
            return decomposedFaces;
        }

        /// <summary>
        /// No range check is done here; the index goes straight to the host.
        /// </summary>
        public TSplineVertex VertexByIndex(int index)
        {
            return Track(TSplineVertex.Wrap(TSplineTopologyEntity.VertexByIndex(index)));
        }

        public TSplineEdge EdgeByIndex(int index)
        {
            return Track(TSplineEdge.Wrap(TSplineTopologyEntity.EdgeByIndex(index)));
        }

        public TSplineFace FaceByIndex(int index)
        {
            return Track(TSplineFace.Wrap(TSplineTopologyEntity.FaceByIndex(index)));
        }

        #endregion

        #region IDesignScriptEntity

        /// <summary>
        /// Returns string representation of the TSplineTopology
        /// </summary>
        public override string ToString()
        {
            // Each count property queries the host, so building this string makes three host
            // calls.
            return $@"TSplineTopology(VerticesCount = {VerticesCount}, EdgesCount = {EdgesCount}, FacesCount = {FacesCount})";
        }

        #endregion

        #region internal members

        /// <summary>Initialize TSplineTopology type</summary>
        internal static void InitType()
        {
            // Registers the factory for ITSplineTopologyEntity hosts; if a host of another type
            // reached it, the as cast would pass null to the constructor.
            RegisterHostType(typeof(ITSplineTopologyEntity),
              (host) => new TSplineTopology(host as ITSplineTopologyEntity));
        }

        internal static TSplineTopology Wrap(ITSplineTopologyEntity host)
        {
            // Returns null rather than throwing when the wrapper made for the host is not a
            // TSplineTopology.
            return Geometry.Wrap(host) as TSplineTopology;
        }

        internal static TSplineTopology[] Wrap(ITSplineTopologyEntity[] hosts)
        {
            // Wraps the hosts one by one in order; a null hosts array makes Select throw
            // ArgumentNullException.
            return hosts.Select(x => TSplineTopology.Wrap(x)).ToArray();
        }

        internal static TSplineTopology[][] Wrap(ITSplineTopologyEntity[][] hosts)
        {
            // Each inner array goes to the array overload, which keeps the jagged shape.
            return hosts.Select(x => TSplineTopology.Wrap(x)).ToArray();
        }

        internal static ITSplineTopologyEntity[][] Unwrap(TSplineTopology[][] o)
        {
            // Reverses the jagged Wrap: each inner array goes to the array overload of Unwrap.
            return o.Select(x => Unwrap(x)).ToArray();
        }

        internal static ITSplineTopologyEntity[] Unwrap(TSplineTopology[] o)
        {
            return o.Select(x => Unwrap(x)).ToArray();
        }

        /// <summary>
        /// Accepts any sequence; an array argument binds to the TSplineTopology[] overload instead.
        /// </summary>
        internal static ITSplineTopologyEntity[] Unwrap(IEnumerable<TSplineTopology> o)
        {
            return o.Select(x => Unwrap(x)).ToArray();
        }

        internal static ITSplineTopologyEntity Unwrap(TSplineTopology o)
        {
            // Throws NullReferenceException when o is null; otherwise returns the cast host, which
            // is null if the host is not an ITSplineTopologyEntity.
            return o.TSplineTopologyEntity;
        }

        #endregion

        #region internal properties

        /// <summary>
        /// HostImpl cast to the T-spline interface. It is null when the host is of another type,
        /// and then every member that reads it throws NullReferenceException.
        /// </summary>
        internal ITSplineTopologyEntity TSplineTopologyEntity { get { return HostImpl as ITSplineTopologyEntity; } }

        /// <summary>
        /// Internal; instances come from the factory that InitType registers.
        /// </summary>
        internal TSplineTopology(ITSplineTopologyEntity host) : base(host)
        {
        }

        #endregion
    }
}
