/*
 * A face of a mesh group: for each of its corners, the indices of its vertex, texture coordinate
 * and normal (-1 where a corner gives only its vertex).
 */
namespace Autodesk.DesignScript.Geometry
{
    internal class MeshFace
    {
        private MeshFace(int cornerCount)
        {
            Corners = new int[cornerCount][];
        }

        internal int[][] Corners { get; }

        internal static MeshFace CreateFace(int cornerCount)
        {
            return new MeshFace(cornerCount);
        }

        internal void AddFacePoint(int vertex, int texture, int normal, int corner)
        {
            Corners[corner] = new[] { vertex, texture, normal };
        }

        internal void AddFacePoint(int vertex, int corner)
        {
            AddFacePoint(vertex, -1, -1, corner);
        }
    }
}
