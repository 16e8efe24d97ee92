/*
 * Wraps a T-spline vertex entity from the geometry interfaces as a DesignScript object. The
 * constructor hands the host to the Vertex base, and every property, ToString and Info read it
 * back through TSplineVertexEntity on each call, so nothing is cached. Adjacent edges and faces
 * therefore come back as new wrapper arrays on every read. Info copies the entity's dictionary and
 * swaps only the uvnFrame entry for its wrapper. The static Wrap overloads turn entities into
 * wrappers, and the Unwrap overloads turn wrappers back into their entities, row by row for jagged
 * arrays.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.DesignScript.Interfaces;
using Autodesk.DesignScript.Runtime;

namespace Autodesk.DesignScript.Geometry.TSpline
{
    public class TSplineVertex : Vertex
    {
        #region public members

        /// <summary>
        /// This attribute hides the property from the Dynamo library. Each read wraps the entity's
        /// current edges into a new array.
        /// </summary>
        [IsVisibleInDynamoLibrary(false)]
        public TSplineEdge[] AdjacentEdges { get { return TSplineEdge.Wrap(TSplineVertexEntity.AdjacentEdges); } }

        [IsVisibleInDynamoLibrary(false)]
        public TSplineFace[] AdjacentFaces { get { return TSplineFace.Wrap(TSplineVertexEntity.AdjacentFaces); } }

        public TSplineUVNFrame UVNFrame { get { return TSplineUVNFrame.Wrap(TSplineVertexEntity.UVNFrame); } }
        public int Index { get { return TSplineVertexEntity.Index; } }
        public bool IsStarPoint { get { return TSplineVertexEntity.IsStarPoint; } }
        public bool IsTPoint { get { return TSplineVertexEntity.IsTPoint; } }
        public bool IsManifold { get { return TSplineVertexEntity.IsManifold; } }
        public int Valence { get { return TSplineVertexEntity.Valence; } }
        public int FunctionalValence { get { return TSplineVertexEntity.FunctionalValence; } }


        [MultiReturn("uvnFrame", "index", "isStarPoint", "isTPoint", "isManifold", "valence", "functionalValence")]
        public Dictionary<string, object> Info()
        {
            // Built apart from the entity's dictionary, which is only read here.
            var info = new Dictionary<string, object>();
            foreach (var item in TSplineVertexEntity.Info())
            {
                switch (item.Key)
                {
                    // The value is cast with as, so anything that is not an ITSplineUVNFrameEntity
                    // reaches Wrap as null. Every other key keeps its value unchanged.
                    case "uvnFrame": info[item.Key] = TSplineUVNFrame.Wrap(item.Value as ITSplineUVNFrameEntity); break;
                    default: info[item.Key] = item.Value; break;
                }
            }

            return info;
        }

        #endregion

        #region IDesignScriptEntity

        /// <summary>
        /// Returns string representation of the TSplineVertex
        /// </summary>
        public override string ToString()
        {
            // Each of the five values is a separate read through the entity.
            return $@"TSplineVertex(Index = {Index}, IsStarPoint = {IsStarPoint}, IsTPoint = {IsTPoint}, IsManifold = {IsManifold}, Valence = {Valence})";
        }

        #endregion

        #region internal members

        internal static TSplineVertex Wrap(ITSplineVertexEntity host)
        {
            // A null host gives a null wrapper rather than an empty one.
            return host == null ? null : new TSplineVertex(host);
        }

        internal static TSplineVertex[] Wrap(ITSplineVertexEntity[] hosts)
        {
            // A null array makes Select throw. Null entries become null wrappers through the
            // single-entity Wrap.
            return hosts.Select(x => TSplineVertex.Wrap(x)).ToArray();
        }

        internal static TSplineVertex[][] Wrap(ITSplineVertexEntity[][] hosts)
        {
            // Each row goes through the array overload above.
            return hosts.Select(x => TSplineVertex.Wrap(x)).ToArray();
        }

        internal static ITSplineVertexEntity[][] Unwrap(TSplineVertex[][] o)
        {
            return o.Select(x => Unwrap(x)).ToArray();
        }

        internal static ITSplineVertexEntity[] Unwrap(TSplineVertex[] o)
        {
            return o.Select(x => Unwrap(x)).ToArray();
        }

        /// <summary>
        /// An array argument picks the TSplineVertex[] overload as the more specific one. Other
        /// sequences land here and are copied into an array.
        /// </summary>
        internal static ITSplineVertexEntity[] Unwrap(IEnumerable<TSplineVertex> o)
        {
            return o.Select(x => Unwrap(x)).ToArray();
        }

        internal static ITSplineVertexEntity Unwrap(TSplineVertex o)
        {
            // Reads the entity through the wrapper, so a null wrapper throws
            // NullReferenceException. Every element passed to these Unwrap overloads must be
            // non-null.
            return o.TSplineVertexEntity;
        }

        #endregion

        #region internal properties

        /// <summary>
        /// The as cast gives null if the base holds a host of another type. Every member above
        /// reads through this property.
        /// </summary>
        internal ITSplineVertexEntity TSplineVertexEntity { get { return HostImpl as ITSplineVertexEntity; } }

        /// <summary>
        /// Internal, so code outside this assembly gets instances only through members such as
        /// Wrap. Passing host to base needs ITSplineVertexEntity to convert to IVertexEntity.
        /// </summary>
        internal TSplineVertex(ITSplineVertexEntity host) : base(host)
        {
        }

        #endregion
    }
}
