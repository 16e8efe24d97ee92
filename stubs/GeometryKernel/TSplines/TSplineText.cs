// Stand-in for the geometry kernel, for this library's tests and example.
// TSM, the stand-in's own plain text of one T-spline cage, a line per item:
//   TSM 1 | v x y z | f i j k ... | cv i | ce i j | sym axial|radial faces x y z around origin xAxis yAxis zAxis
//   | ref radial segments angle origin normal xAxis | weld tolerance
// and TSS, several of them: a line "TSS n" followed by n TSM texts. Lengths are written in user units.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Autodesk.DesignScript.Interfaces;

namespace GeometryKernel
{
    public partial class TSplineSurfaceEntity
    {
        private static string N(double x) => x.ToString("R", CultureInfo.InvariantCulture);
        private static string P(Vec v) => N(v.X) + " " + N(v.Y) + " " + N(v.Z);

        public string ToTsm(double scale)
        {
            var m = MeshEdits.Compact(Cage, out var map);
            var text = new StringBuilder("TSM 1\n");
            foreach (var v in m.Vertices)
                text.Append("v ").Append(P(v * scale)).Append('\n');
            foreach (var f in m.Faces)
                text.Append("f ").Append(string.Join(" ", f)).Append('\n');
            foreach (var v in CreasedVertices.Where(v => Topo.VertexFaces[v].Count > 0))
                text.Append("cv ").Append(map[v]).Append('\n');
            foreach (var (a, b) in CreasedEdges.Where(Topo.EdgeIndex.ContainsKey))
                text.Append("ce ").Append(map[a]).Append(' ').Append(map[b]).Append('\n');
            if (Symmetry is { } s)
                text.Append($"sym {(s.IsRadial ? "radial" : "axial")} {s.RadialSymmetryFaces} {(s.XAxis ? 1 : 0)} {(s.YAxis ? 1 : 0)} {(s.ZAxis ? 1 : 0)} {SpansAround} " +
                            $"{P(Frame.Origin * scale)} {P(Frame.XAxis)} {P(Frame.YAxis)} {P(Frame.ZAxis)}\n");
            foreach (var r in ReflectionList)
                text.Append($"ref {(r.IsRadial ? 1 : 0)} {r.SegmentsCount} {N(r.SegmentAngle)} {P(r.PlaneValue.Origin * scale)} {P(r.PlaneValue.Normal)} {P(r.PlaneValue.XAxis)}\n");
            if (WeldReflections)
                text.Append("weld ").Append(N(WeldTolerance * scale)).Append('\n');
            return text.ToString();
        }

        public static TSplineSurfaceEntity FromTsm(string text, double scale, bool smooth)
        {
            var lines = text.Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0).Select(l => l.Split(' ', StringSplitOptions.RemoveEmptyEntries)).ToList();
            if (lines.Count == 0 || string.Join(" ", lines[0]) != "TSM 1")
                throw new ArgumentException("The text is not a T-spline cage in TSM form: it must begin with the line 'TSM 1'.");
            try
            {
                double D(string[] l, int i) => double.Parse(l[i], CultureInfo.InvariantCulture);
                Vec V(string[] l, int i) => new Vec(D(l, i), D(l, i + 1), D(l, i + 2));
                var cage = new PolyMesh(lines.Where(l => l[0] == "v").Select(l => V(l, 1) / scale), lines.Where(l => l[0] == "f").Select(l => l.Skip(1).Select(int.Parse).ToArray()));
                var sym = lines.FirstOrDefault(l => l[0] == "sym");
                var s = sym == null ? new TSplineSurfaceEntity(cage, smooth)
                    : new TSplineSurfaceEntity(cage, smooth, new TSplineInitialSymmetryEntity(sym[1] == "radial", int.Parse(sym[2]), sym[3] == "1", sym[4] == "1", sym[5] == "1"),
                                               new Xform(V(sym, 7) / scale, V(sym, 10), V(sym, 13), V(sym, 16)), int.Parse(sym[6]));
                foreach (var l in lines)
                    switch (l[0])
                    {
                        case "cv": s.CreasedVertices.Add(int.Parse(l[1])); break;
                        case "ce": s.CreasedEdges.Add(Key(int.Parse(l[1]), int.Parse(l[2]))); break;
                        case "ref": s.ReflectionList.Add(new TSplineReflectionEntity(PlaneEntity.ByOriginNormalXAxis(V(l, 4) / scale, V(l, 7), V(l, 10)), l[1] == "1", int.Parse(l[2]), D(l, 3))); break;
                        case "weld": s.WeldReflections = true; s.WeldTolerance = D(l, 1) / scale; break;
                    }
                return s;
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
            {
                throw new ArgumentException("The TSM text has a line that cannot be read: " + e.Message);
            }
        }
    }

    public partial class GeometryFactory
    {
        private static string ReadText(string path)
        {
            if (!File.Exists(path))
                throw new ArgumentException("The file '" + path + "' is not there.");
            return File.ReadAllText(path);
        }

        public string SerializeAsTSM(ITSplineSurfaceEntity tSplineSurface, double scaleFactor) => ((TSplineSurfaceEntity)tSplineSurface).ToTsm(scaleFactor);
        public ITSplineSurfaceEntity DeserializeFromTSM(string content, double scaleFactor, bool inSmoothMode) => TSplineSurfaceEntity.FromTsm(content, scaleFactor, inSmoothMode);
        public ITSplineSurfaceEntity LoadTSM(string filePath, double scaleFactor, bool inSmoothMode) => TSplineSurfaceEntity.FromTsm(ReadText(filePath), scaleFactor, inSmoothMode);

        public string SaveTSM(ITSplineSurfaceEntity tSplineSurface, string filePath, double scaleFactor)
        {
            File.WriteAllText(filePath, SerializeAsTSM(tSplineSurface, scaleFactor));
            return filePath;
        }

        public string SaveTSS(ITSplineSurfaceEntity[] tSplineSurfaceEntities, string filePath, double scaleFactor)
        {
            if (tSplineSurfaceEntities.Length == 0)
                throw new ArgumentException("There are no T-spline surfaces to save.");
            File.WriteAllText(filePath, "TSS " + tSplineSurfaceEntities.Length + "\n" + string.Concat(tSplineSurfaceEntities.Select(s => SerializeAsTSM(s, scaleFactor))));
            return filePath;
        }

        public ITSplineSurfaceEntity[] LoadTSS(string fileName, double scaleFactor, bool inSmoothMode)
        {
            var text = ReadText(fileName);
            if (!text.StartsWith("TSS "))
                throw new ArgumentException("The file '" + fileName + "' is not a TSS file: it must begin with 'TSS' and the count of surfaces.");
            return text.Split("TSM 1\n").Skip(1).Select(t => TSplineSurfaceEntity.FromTsm("TSM 1\n" + t, scaleFactor, inSmoothMode)).ToArray();
        }
    }
}
