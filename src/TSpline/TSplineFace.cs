/*
 * Wraps a kernel T-spline face entity as a scriptable Face in the same way as the edge wrapper.
 * Wrap and Unwrap convert one at a time, in arrays and in jagged arrays, and every property reads
 * through TSplineFaceEntity, so nothing is cached. Edges and Vertices return wrapped neighbours,
 * which lets a script walk from a face to its edges and from there, through
 * TSplineEdge.AdjacentFaces, back to faces.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Autodesk.DesignScript.Interfaces;
using Autodesk.DesignScript.Runtime;

namespace Autodesk.DesignScript.Geometry.TSpline
{
    public class TSplineFace : Face
    {
        #region Constructors

        internal TSplineFace(ITSplineFaceEntity host)
            : base(host)
        {

        }

        #endregion

        #region Public Operations

        public override string ToString()
        {
            // Index, Valence and Sides are each read from the entity here, so face 2 with valence
            // 4 and 4 sides prints TSplineFace(Index = 2, Valence = 4, Sides = 4).
            return "TSplineFace(" + "Index = " + Index + ", " + "Valence = " + Valence + ", " + "Sides = " + Sides + ")";
        }

        #endregion

        #region Internal Operations

        internal static TSplineFace Wrap(ITSplineFaceEntity host)
        {
            // A null entity maps to a null wrapper, so null slots survive the array overloads
            // unchanged.
            if (host == null)
                return null;

            return new TSplineFace(host);
        }

        internal static TSplineFace[] Wrap(ITSplineFaceEntity[] hosts)
        {
            return (from x in hosts
                    select TSplineFace.Wrap(x)).ToArray();
        }

        internal static TSplineFace[][] Wrap(ITSplineFaceEntity[][] hosts)
        {
            // Each inner array goes through the one-dimensional overload and keeps its own length,
            // so ragged input stays ragged.
            return (from x in hosts
                    select TSplineFace.Wrap(x)).ToArray();
        }

        internal static ITSplineFaceEntity[][] Unwrap(TSplineFace[][] o)
        {
            return (from x in o
                    select TSplineFace.Unwrap(x)).ToArray();
        }

        internal static ITSplineFaceEntity[] Unwrap(TSplineFace[] o)
        {
            return (from x in o
                    select TSplineFace.Unwrap(x)).ToArray();
        }

        internal static ITSplineFaceEntity[] Unwrap(IEnumerable<TSplineFace> o)
        {
            return (from x in o
                    select TSplineFace.Unwrap(x)).ToArray();
        }

        internal static ITSplineFaceEntity Unwrap(TSplineFace o)
        {
            // o must not be null, because its member is read directly; the same holds for every
            // element in the array overloads.
            return o.TSplineFaceEntity;
        }

        #endregion

        #region Internal Properties

        internal ITSplineFaceEntity TSplineFaceEntity
        {
            get
            {
                // The constructor passes only an ITSplineFaceEntity to the base, and the as-cast
                // gives null for any other host.
                return this.HostImpl as ITSplineFaceEntity;
            }
        }

        #endregion

        #region Public Properties

        [IsVisibleInDynamoLibrary(false)]
        public TSplineEdge[] Edges
        {
            get
            {
                // Hidden from the library; the edge entities are wrapped by TSplineEdge.Wrap,
                // which also turns any null entry into a null slot.
                return TSplineEdge.Wrap(this.TSplineFaceEntity.Edges);
            }
        }

        [IsVisibleInDynamoLibrary(false)]
        public TSplineVertex[] Vertices
        {
            get
            {
                return TSplineVertex.Wrap(this.TSplineFaceEntity.Vertices);
            }
        }

        public TSplineUVNFrame UVNFrame
        {
            get
            {
                return TSplineUVNFrame.Wrap(this.TSplineFaceEntity.UVNFrame);
            }
        }

        public int Index
        {
            get
            {
                return this.TSplineFaceEntity.Index;
            }
        }

        public int Valence
        {
            get
            {
                return this.TSplineFaceEntity.Valence;
            }
        }

        public int Sides
        {
            get
            {
                return this.TSplineFaceEntity.Sides;
            }
        }

        [MultiReturn(new[] {"uvnFrame", "index", "valence", "sides"})]
        public Dictionary<string, object> Info()
        {
            // The result is a new dictionary built from the entity's entries, and the entity's own
            // dictionary is not changed.
            Dictionary <string, object> filteredDictionary = new Dictionary<string, object>();

            foreach (KeyValuePair<string, object> kvp in this.TSplineFaceEntity.Info())
            {
                switch (kvp.Key)
                {
                    // Only the frame is converted to a scriptable wrapper, and the as-cast gives
                    // null if the value has another type. Index, valence and sides are copied
                    // unchanged and must use the MultiReturn key names.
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
