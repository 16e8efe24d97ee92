// Stand-in for the geometry kernel, for this library's tests and example.
// The polysurface members that make solids.
using System.Linq;
using Autodesk.DesignScript.Interfaces;

namespace GeometryKernel
{
    public partial class PolySurfaceEntity
    {
        /// <summary>
        /// The surfaces' meshes welded, a face each.
        /// </summary>
        public override (PolyMesh Mesh, int[] Labels) Faceted() => Meshing.Joined(Parts, false);

        /// <summary>
        /// The closed parts of the polysurface, each as a solid.
        /// </summary>
        public virtual ISolidEntity[] ExtractSolids()
        {
            var (mesh, labels) = Meshing.Joined(Parts, true);
            return new SolidEntity(mesh, labels).Separate().Where(s => ((SolidEntity)s).Mesh.IsClosed).ToArray();
        }
    }
}
