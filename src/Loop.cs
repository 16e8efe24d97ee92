/*
 * Wraps a kernel loop entity so scripts can read its face, its co-edges and whether it is
 * external. The Wrap and Unwrap overloads convert between kernel entities and wrappers at one or
 * two levels of nesting. Every property reads through LoopEntity to the held host on each access,
 * so nothing is cached here.
 */
using Autodesk.DesignScript.Interfaces;
using Autodesk.DesignScript.Runtime;
using System.Linq;
using Autodesk.DesignScript.Geometry;

namespace Autodesk.DesignScript.Geometry
{
    public partial class Loop : global::Autodesk.DesignScript.Geometry.DesignScriptEntity
    {
        // NOTE: This constructor does not validate the parameter host for null initialization.
        // This is generally fine because the constructor is also used in accessor functions
        // for this class hierarchy to produce instances of these objects from the
        // underlying host object. A null host would produce an instance is IsEqualTo(null)
        // which is in fact what we'd expect.
        //
        // It is up to the author of subclasses to validate the parameter to the constructor.
        internal Loop(ILoopEntity host) : base(host) {}
        
        internal static Loop Wrap(ILoopEntity host)
        {
            // A null entity maps to a null wrapper, so a missing kernel loop reaches the script as
            // null rather than as a Loop around nothing.
            if (host == null) return null;
            return new Loop(host);
        }

        internal static Loop[] Wrap(ILoopEntity[] hosts)
        {
            // Maps element by element, keeping order and length; null entries become null
            // wrappers, but the array itself must not be null because Select throws on a null
            // source.
            return hosts.Select(x => Wrap(x)).ToArray();
        }

        internal static Loop[][] Wrap(ILoopEntity[][] hosts)
        {
            // Each inner array goes through the single-level overload, so a jagged array of 2 rows
            // with 3 and 1 entries comes back as 2 rows with 3 and 1 wrappers.
            return hosts.Select(x => Wrap(x)).ToArray();
        }
        
        internal static ILoopEntity[][] Unwrap(Loop[][] o)
        {
            return o.Select(x => Unwrap(x)).ToArray();
        }

        internal static ILoopEntity[] Unwrap(Loop[] o)
        {
            return o.Select(x => Unwrap(x)).ToArray();
        }

        internal static ILoopEntity[] Unwrap(System.Collections.Generic.IEnumerable<Loop> o)
        {
            return o.Select(x => Unwrap(x)).ToArray();
        }

        internal static ILoopEntity Unwrap(Loop o)
        {
            // The argument must not be null, since its LoopEntity is read directly; the array and
            // sequence overloads above carry that rule to every element.
            return o.LoopEntity;
        }
        
        /// <summary>
        /// Get the internal object
        /// </summary>
        /// <returns>LoopEntity</returns>
        internal ILoopEntity LoopEntity => HostImpl as ILoopEntity;

        /// <summary>
        /// Get the Face this Loop is part of
        /// </summary>
        /// <returns name="Face">Face</returns>
        public Autodesk.DesignScript.Geometry.Face Face
        {
            get
            {
                // Face.Wrap turns a kernel null into a null Face, which ToString prints through
                // its null-conditional call.
                return Autodesk.DesignScript.Geometry.Face.Wrap(LoopEntity.Face);
            }
        }

        /// <summary>
        /// Get the Edges of this loop
        /// </summary>
        /// <returns name="CoEdge[]">CoEdge[]</returns>
        public Autodesk.DesignScript.Geometry.CoEdge[] CoEdges
        {
            get
            {
                return Autodesk.DesignScript.Geometry.CoEdge.Wrap(LoopEntity.CoEdges);
            }
        }

        /// <summary>
        /// Check if this loop is used to define existing face material or it 
        /// defines internal voids within the face
        /// </summary>
        /// <returns name="IsExternal">bool</returns>
        public bool IsExternal
        {
            get
            {
                return LoopEntity.IsExternal;
            }
        }
    }
}
