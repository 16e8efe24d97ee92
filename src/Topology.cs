/*
 * Wraps a host topology entity and exposes its vertices, edges and faces as wrapper arrays. It is
 * the base of Solid and follows the same InitType, Wrap and Unwrap pattern, keyed by the host
 * interface. Each property queries the host again on every access and passes the freshly wrapped
 * array through Track on this object.
 */
using Autodesk.DesignScript.Interfaces;
using Autodesk.DesignScript.Geometry;
using Autodesk.DesignScript.Runtime;
using System.Linq;
using System.Collections.Generic;
using System.Dynamic;

namespace Autodesk.DesignScript.Geometry
{
/// <summary>
/// Topology is a trimmed geometry representation that contains vertices, edges, faces and shells.
/// </summary>
/// <version>0.8.0</version>
    public class Topology : Geometry
    {
        /// <summary>
        /// Hands the host to Geometry, which holds it as HostImpl for TopologyEntity to cast later.
        /// </summary>
        internal Topology(ITopologyEntity host) : base(host)
        {
        }

        public override string ToString()
        {
            return "Topology";
        }

        internal static void InitType()
        {
            // Registers the constructor for this interface type; subclasses register their own
            // narrower host types in their own InitType.
            RegisterHostType(typeof (ITopologyEntity), host => new Topology(host as ITopologyEntity));
        }

        internal static Topology Wrap(ITopologyEntity host)
        {
            // Casts the base Wrap result with `as`, so a null host, or a wrapper that is not a
            // Topology, gives null.
            return Wrap(host, null) as Topology;
        }

        internal static Topology[] Wrap(ITopologyEntity[] hosts)
        {
            // Element-wise; a null array throws from Select.
            return hosts.Select(x => Wrap(x)).ToArray();
        }

        internal static Topology[][] Wrap(ITopologyEntity[][] hosts)
        {
            return hosts.Select(x => Wrap(x)).ToArray();
        }

        internal static ITopologyEntity[][] Unwrap(Topology[][] o)
        {
           return o.Select(x => Unwrap(x)).ToArray();
        }

        internal static ITopologyEntity[] Unwrap(Topology[] o)
        {
           return o.Select(x => Unwrap(x)).ToArray();
        }

        internal static ITopologyEntity[] Unwrap(IEnumerable<Topology> o)
        {
           return o.Select(x => Unwrap(x)).ToArray();
        }

        /// <summary>
        /// Requires a non-null wrapper; returns TopologyEntity, which is null if the host is not a
        /// topology entity.
        /// </summary>
        internal static ITopologyEntity Unwrap(Topology o)
        {
            return o.TopologyEntity;
        }

        /// <summary>
        /// The `as` cast gives null when HostImpl is not a topology entity, and the Vertices, Edges
        /// and Faces properties would then throw.
        /// </summary>
        internal ITopologyEntity TopologyEntity { get { return HostImpl as ITopologyEntity; } }

        #region properties

        /// <summary>
        /// Vertices that are on the free boundary of the surface contained by the Geometry
        /// </summary>
        public Vertex[] Vertices { get { return this.Track<Vertex>(Vertex.Wrap(TopologyEntity.Vertices)); } }

        /// <summary>
        /// Edges that are on the free boundary of the surface contained by the Geometry
        /// </summary>
        public Edge[] Edges { get { return this.Track<Edge>(Edge.Wrap(TopologyEntity.Edges)); } }

        /// <summary>
        /// The faces that make up the topology
        /// </summary>
        public Face[] Faces { get { return this.Track<Face>(Face.Wrap(TopologyEntity.Faces)); } }

        #endregion
    }
}
