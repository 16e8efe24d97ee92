/*
 * A face of a topology: a bounded piece of a surface.
 */
using System.Linq;
using Autodesk.DesignScript.Interfaces;

namespace Autodesk.DesignScript.Geometry
{
    public class Face : DesignScriptEntity
    {
        internal Face(IFaceEntity host) : base(host)
        {
        }

        public override string ToString()
        {
            // Lists the vertices in the order of the kernel's Vertices array, each passed through
            // Vertex.Wrap and joined with commas.
            return "Face(Vertices = [" + string.Join(", ", FaceEntity.Vertices.Select(v => Vertex.Wrap(v))) + "])";
        }

        internal IFaceEntity FaceEntity => HostImpl as IFaceEntity;

        /// <summary>
        /// Face is not a Geometry, so it wraps its kernel entity directly instead of going through
        /// the Geometry.Wrap registry, and null stays null.
        /// </summary>
        internal static Face Wrap(IFaceEntity host)
        {
            return host == null ? null : new Face(host);
        }

        internal static Face[] Wrap(IFaceEntity[] hosts)
        {
            return hosts.Select(x => Wrap(x)).ToArray();
        }
    }
}
