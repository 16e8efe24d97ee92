// Stand-in for the geometry kernel, for this library's tests and example.
// ASCII STL: each mesh a "solid" block of triangular facets; reading welds the corners back into vertices.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace GeometryKernel
{
    public static class Stl
    {
        public static string Write(string fileName, IEnumerable<PolyMesh> meshes)
        {
            string F(Vec v) => string.Join(" ", v.ToArray().Select(x => x.ToString("R", CultureInfo.InvariantCulture)));
            var text = new StringBuilder();
            int k = 0;
            foreach (var m in meshes)
            {
                text.AppendLine("solid mesh" + k);
                foreach (var (A, B, C) in m.Triangles())
                {
                    text.AppendLine("  facet normal " + F(PolyMesh.NewellNormal(new[] { A, B, C })));
                    text.AppendLine("    outer loop");
                    foreach (var p in new[] { A, B, C })
                        text.AppendLine("      vertex " + F(p));
                    text.AppendLine("    endloop");
                    text.AppendLine("  endfacet");
                }
                text.AppendLine("endsolid mesh" + k++);
            }
            var path = Path.GetFullPath(fileName);
            File.WriteAllText(path, text.ToString());
            return path;
        }

        public static List<PolyMesh> Read(string fileName)
        {
            if (!File.Exists(fileName))
                throw new ArgumentException("The file " + fileName + " is not there.");
            var meshes = new List<PolyMesh>();
            List<Vec> corners = null;
            foreach (var line in File.ReadLines(fileName))
            {
                var words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0)
                    continue;
                if (corners == null && words[0] != "solid")
                    throw new ArgumentException(fileName + " is not an ASCII STL file.");
                if (words[0] == "solid")
                    corners = new List<Vec>();
                else if (words[0] == "vertex")
                    corners.Add(Point(words, fileName));
                else if (words[0] == "endsolid")
                {
                    if (corners.Count % 3 != 0)
                        throw new ArgumentException(fileName + " has a facet without three vertices.");
                    meshes.Add(MeshShapes.Welded(new PolyMesh(corners, Enumerable.Range(0, corners.Count / 3).Select(i => new[] { 3 * i, 3 * i + 1, 3 * i + 2 }))));
                    corners = null;
                }
            }
            if (meshes.Count == 0 || corners != null)
                throw new ArgumentException(fileName + " is not a complete ASCII STL file.");
            return meshes;
        }

        private static Vec Point(string[] words, string fileName)
        {
            if (words.Length != 4 || !words.Skip(1).All(w => double.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out _)))
                throw new ArgumentException(fileName + " has a vertex that is not three numbers.");
            return new Vec(double.Parse(words[1], CultureInfo.InvariantCulture), double.Parse(words[2], CultureInfo.InvariantCulture), double.Parse(words[3], CultureInfo.InvariantCulture));
        }
    }
}
