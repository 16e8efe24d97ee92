/*
 * Collects mesh faces under a name. Each AddFace call checks the index data, builds one MeshFace
 * sized to the corner count, fills it corner by corner and appends it to Faces only if every check
 * passed.
 */
using System.Collections.Generic;

namespace Autodesk.DesignScript.Geometry
{
    /// <summary>
    /// Describes a set of faces that all share the same material
    /// </summary>
    internal class Group
    {
        public string Name
        {
            get;
            set;
        }

        public List<MeshFace> Faces
        {
            get;
            private set;
        }

        public Group(string name)
        {
            Name = name;
            Faces = new List<MeshFace>();
        }

        /// <summary>
        /// Each corner needs exactly three indices and a face needs at least three corners. Any bad
        /// corner returns false before Faces changes.
        /// </summary>
        public bool AddFace(int[][] facePoints)
        {
            if (facePoints.Length < 3)
                return false;

            MeshFace m = MeshFace.CreateFace(facePoints.Length);

            for (int i = 0; i < facePoints.Length; i++)
            {
                if (facePoints[i].Length != 3)
                    return false;

                m.AddFacePoint(facePoints[i][0], facePoints[i][1], facePoints[i][2], i);
            }

            Faces.Add(m);

            return true;
        }

        /// <summary>
        /// One index per corner; only the corner count is checked.
        /// </summary>
        public bool AddFace(int[] vertexPoints)
        {
            if (vertexPoints.Length < 3)
                return false;

            MeshFace m = MeshFace.CreateFace(vertexPoints.Length);

            for (int i = 0; i < vertexPoints.Length; i++)
            {
                m.AddFacePoint(vertexPoints[i], i);
            }

            Faces.Add(m);

            return true;
        }
    }
}
