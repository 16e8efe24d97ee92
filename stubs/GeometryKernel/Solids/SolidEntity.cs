// Stand-in for the geometry kernel, for this library's tests and example.
// A solid: a closed polygon mesh with its topology.
namespace GeometryKernel
{
    public partial class SolidEntity : GeometryEntity
    {
        public SolidEntity(PolyMesh mesh)
        {
            Mesh = mesh;
        }

        public PolyMesh Mesh { get; }
    }
}
