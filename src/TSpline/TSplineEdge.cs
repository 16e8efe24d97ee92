/*
 * Wraps a kernel T-spline edge entity as a scriptable Edge and exposes its topology through
 * read-only properties that query the entity again on every read. Wrap and Unwrap convert between
 * entities and wrappers, one at a time, in arrays and in jagged arrays, and the array forms hand
 * each element to the single forms. Every property and Info reach the entity through
 * TSplineEdgeEntity, which reads it back from the base class, so a wrapper keeps no state of its
 * own beyond its host.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Autodesk.DesignScript.Geometry;
using Autodesk.DesignScript.Interfaces;
using Autodesk.DesignScript.Runtime;

namespace Autodesk.DesignScript.Geometry.TSpline
{
    public class TSplineEdge : Edge
    {
        #region Constructors

        internal TSplineEdge(ITSplineEdgeEntity host) : base(host)
        {

        }

        #endregion

        #region Public Operations

        public override string ToString()
        {
            // Each of the three values is read from the entity on this call, and bools print as
            // True or False, so edge 3 on a border of a non-manifold region prints
            // TSplineEdge(Index = 3, IsBorder = True, IsManifold = False).
            return "TSplineEdge(" + "Index = " + Index + ", " + "IsBorder = " + IsBorder + ", " + "IsManifold = "
                + IsManifold + ")";
        }

        #endregion

        #region Internal Operations

        internal static TSplineEdge Wrap(ITSplineEdgeEntity host)
        {
            // A null entity gives a null wrapper, not an empty object, and the array overloads
            // rely on this: a null slot in the input stays a null slot in the output.
            if (host == null)
                return null;

            return new TSplineEdge(host);
        }

        internal static TSplineEdge[] Wrap(ITSplineEdgeEntity[] hosts)
        {
            // The query runs once, inside ToArray, and builds a new wrapper for each element, so
            // two calls on the same entities give distinct objects.
            return (from x in hosts
                    select TSplineEdge.Wrap(x)).ToArray();
        }

        internal static TSplineEdge[][] Wrap(ITSplineEdgeEntity[][] hosts)
        {
            return (from x in hosts
                    select TSplineEdge.Wrap(x)).ToArray();
        }

        internal static ITSplineEdgeEntity[][] Unwrap(TSplineEdge[][] o)
        {
            return (from x in o
                    select TSplineEdge.Unwrap(x)).ToArray();
        }

        internal static ITSplineEdgeEntity[] Unwrap(TSplineEdge[] o)
        {
            return (from x in o
                    select TSplineEdge.Unwrap(x)).ToArray();
        }

        internal static ITSplineEdgeEntity[] Unwrap(IEnumerable<TSplineEdge> o)
        {
            return (from x in o
                    select TSplineEdge.Unwrap(x)).ToArray();
        }

        internal static ITSplineEdgeEntity Unwrap(TSplineEdge o)
        {
            // o must not be null, since its member is read with no check first; this applies to
            // every element passed through the array overloads as well.
            return o.TSplineEdgeEntity;
        }

        #endregion

        #region Internal Properties

        internal ITSplineEdgeEntity TSplineEdgeEntity
        {
            get
            {
                // The constructor hands only an ITSplineEdgeEntity to the base, and the as-cast
                // gives null for anything else, so every property below depends on HostImpl
                // returning that same host.
                return this.HostImpl as ITSplineEdgeEntity;
            }
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Hidden from the Dynamo library; each read wraps the entity's current adjacent faces into
        /// new TSplineFace objects.
        /// </summary>
        [IsVisibleInDynamoLibrary(false)]
        public TSplineFace[] AdjacentFaces
        {
            get
            {
                return TSplineFace.Wrap(this.TSplineEdgeEntity.AdjacentFaces);
            }
        }

        [IsVisibleInDynamoLibrary(false)]
        public TSplineVertex StartVertex
        {
            get
            {
                return TSplineVertex.Wrap(this.TSplineEdgeEntity.StartVertex);
            }
        }

        [IsVisibleInDynamoLibrary(false)]
        public TSplineVertex EndVertex
        {
            get
            {
                return TSplineVertex.Wrap(this.TSplineEdgeEntity.EndVertex);
            }
        }

        public TSplineUVNFrame UVNFrame
        {
            get 
            {
                return TSplineUVNFrame.Wrap(this.TSplineEdgeEntity.UVNFrame);
            }
        }

        public int Index
        {
            get
            {
                return this.TSplineEdgeEntity.Index;
            }
        }

        public bool IsBorder
        {
            get
            {
                return this.TSplineEdgeEntity.IsBorder;
            }
        }

        public bool IsManifold
        {
            get
            {
                return this.TSplineEdgeEntity.IsManifold;
            }
        }

        [MultiReturn(new []{"uvnFrame", "index", "isBorder", "isManifold"})]
        public Dictionary<string, object> Info()
        {
            // Entries are copied into a new dictionary, so the dictionary returned by the entity
            // is not changed.
            Dictionary<string, object> filteredDictionary = new Dictionary<string, object>();

            foreach (KeyValuePair<string, object> kvp in this.TSplineEdgeEntity.Info())
            {
                switch (kvp.Key)
                {
                    // Only the frame needs to become a scriptable wrapper, and the as-cast gives
                    // null for a value of any other type. All other keys pass through unchanged,
                    // so they must already match the MultiReturn names.
                    case "uvnFrame":
                        filteredDictionary[kvp.Key] = TSplineUVNFrame.Wrap(kvp.Value as ITSplineUVNFrameEntity);
                        break;
                    default:
                        filteredDictionary[kvp.Key] = kvp.Value;
                        break;
                }
            }
            return filteredDictionary;
        }

        #endregion
    }
}
