/*
 * The vertex indices of one mesh face.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.DesignScript.Interfaces;

namespace Autodesk.DesignScript.Geometry
{
    public class IndexGroup : DesignScriptEntity
    {
        internal IndexGroup(IIndexGroupEntity host) : base(host)
        {
        }

        public override string ToString()
        {
            // Indices are joined with commas, so a face on vertices 0, 1 and 2 prints as
            // IndexGroup(Indices = 0, 1, 2).
            return "IndexGroup(Indices = " + string.Join(", ", IndexGroupEntity.Indices) + ")";
        }

        internal IIndexGroupEntity IndexGroupEntity => HostImpl as IIndexGroupEntity;

        /// <summary>
        /// IndexGroup is not a Geometry and has no registry entry; it wraps its kernel entity
        /// directly, with null kept as null.
        /// </summary>
        internal static IndexGroup Wrap(IIndexGroupEntity host)
        {
            return host == null ? null : new IndexGroup(host);
        }

        internal static IndexGroup[] Wrap(IIndexGroupEntity[] hosts)
        {
            return hosts.Select(x => Wrap(x)).ToArray();
        }

        internal static IIndexGroupEntity Unwrap(IndexGroup o)
        {
            return o.IndexGroupEntity;
        }

        /// <summary>
        /// Gives back the kernel entities in the array form that the factory's
        /// MeshByPointsFaceIndices takes.
        /// </summary>
        internal static IIndexGroupEntity[] Unwrap(IEnumerable<IndexGroup> o)
        {
            return o.Select(x => Unwrap(x)).ToArray();
        }
    }
}
