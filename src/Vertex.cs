/*
 * A vertex of a topology: a point where edges meet.
 */
using System.Linq;
using Autodesk.DesignScript.Interfaces;

namespace Autodesk.DesignScript.Geometry
{
    public class Vertex : DesignScriptEntity
    {
        internal Vertex(IVertexEntity host) : base(host)
        {
        }

        public override string ToString()
        {
            // Point.Wrap is called on each call. TSplineVertex overrides this with its own form.
            return "Vertex(PointGeometry = " + Point.Wrap(VertexEntity.PointGeometry) + ")";
        }

        /// <summary>
        /// The as cast gives null for a host that is not an IVertexEntity.
        /// </summary>
        internal IVertexEntity VertexEntity => HostImpl as IVertexEntity;

        internal static Vertex Wrap(IVertexEntity host)
        {
            return host == null ? null : new Vertex(host);
        }

        internal static Vertex[] Wrap(IVertexEntity[] hosts)
        {
            // Always builds plain Vertex wrappers, even for T-spline hosts. A null array makes
            // Select throw, and null entries stay null.
            return hosts.Select(x => Wrap(x)).ToArray();
        }

        internal static Vertex[][] Wrap(IVertexEntity[][] hosts)
        {
            return hosts.Select(x => Wrap(x)).ToArray();
        }
    }
}
