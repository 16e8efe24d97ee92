// Stand-in for the geometry kernel, for this library's tests and example.
// A mesh: an indexed mesh of triangles and quads.
namespace GeometryKernel
{
    public partial class MeshEntity : Entity
    {
        public MeshEntity(PolyMesh mesh)
        {
            Mesh = mesh;
        }

        public PolyMesh Mesh { get; }
    }
}
