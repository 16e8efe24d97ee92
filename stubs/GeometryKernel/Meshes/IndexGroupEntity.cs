// Stand-in for the geometry kernel, for this library's tests and example.
// The vertex indices of one mesh face.
using Autodesk.DesignScript.Interfaces;

namespace GeometryKernel
{
    public class IndexGroupEntity : Entity, IIndexGroupEntity
    {
        public IndexGroupEntity(int[] indices)
        {
            Indices = indices;
        }

        public int[] Indices { get; }
    }
}
