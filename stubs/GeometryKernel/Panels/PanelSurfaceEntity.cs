// Stand-in for the geometry kernel, for this library's tests and example.
// A panel surface: a pattern laid out on a surface's (u, v) range in numU x numV cells, each panel
// vertex mapped through the surface's evaluator. The boundary condition decides what becomes of the
// panels that cross the range's edge.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.DesignScript.Geometry;
using Autodesk.DesignScript.Interfaces;

namespace GeometryKernel
{
    public class PanelSurfaceEntity : Entity, IPanelSurfaceEntity
    {
        private readonly SurfaceEntity surface;
        private readonly int numU, numV;
        private readonly PanelPattern pattern;
        private readonly PanelSurfaceBoundaryCondition condition;
        private readonly Xform transform;
        private readonly List<Vec> uvs;
        private readonly List<int[]> panels = new List<int[]>();

        public PanelSurfaceEntity(ISurfaceEntity surface, int numU, int numV, PanelPattern pattern, PanelSurfaceBoundaryCondition condition, Xform transform = null)
        {
            if (numU < 1 || numV < 1)
                throw new ArgumentException("A panel surface needs at least one cell in u and in v.");
            this.surface = (SurfaceEntity)surface;
            this.numU = numU;
            this.numV = numV;
            this.pattern = pattern;
            this.condition = condition;
            this.transform = transform ?? Xform.Identity;
            var welder = new PolyMesh.Welder(1e-9);
            foreach (var panel in LaidOut())
                panels.Add(panel.Select(welder.Add).ToArray());
            uvs = welder.Points;
        }

        /// <summary>
        /// The pattern's panels in (u, v), each counterclockwise, after the boundary condition.
        /// </summary>
        private IEnumerable<List<Vec>> LaidOut()
        {
            var toUV = new Xform(Vec.Zero, new Vec(1.0 / numU, 0, 0), new Vec(0, 1.0 / numV, 0), Vec.UnitZ).Then(transform);
            var corners = new[] { new Vec(0, 0, 0), new Vec(1, 0, 0), new Vec(0, 1, 0), new Vec(1, 1, 0) }.Select(toUV.Inverse().Apply).ToList();
            var (min, max) = PolyMesh.BoundsOf(corners);
            var tiles = pattern((int)Math.Floor(min.X) - 1, (int)Math.Ceiling(max.X) + 1, (int)Math.Floor(min.Y) - 1, (int)Math.Ceiling(max.Y) + 1);
            foreach (var tile in tiles)
            {
                var panel = tile.Select(toUV.Apply).ToList();
                if (SignedArea(panel) < 0)
                    panel.Reverse();
                var inside = Clip(panel);
                if (inside.Count < 3 || SignedArea(inside) < 1e-12)
                    continue;
                switch (condition)
                {
                    case PanelSurfaceBoundaryCondition.Keep:
                        yield return panel;
                        break;
                    case PanelSurfaceBoundaryCondition.Remove:
                        if (panel.All(Inside))
                            yield return panel;
                        break;
                    case PanelSurfaceBoundaryCondition.RemoveVertices:
                        var kept = panel.Where(Inside).ToList();
                        if (kept.Count >= 3)
                            yield return kept;
                        break;
                    default:
                        yield return inside;
                        break;
                }
            }
        }

        private static bool Inside(Vec p) => p.X > -1e-9 && p.X < 1 + 1e-9 && p.Y > -1e-9 && p.Y < 1 + 1e-9;

        private static double SignedArea(List<Vec> polygon)
        {
            double area = 0;
            for (int i = 0; i < polygon.Count; i++)
                area += polygon[i].X * polygon[(i + 1) % polygon.Count].Y - polygon[(i + 1) % polygon.Count].X * polygon[i].Y;
            return area / 2;
        }

        /// <summary>
        /// The part of a convex panel inside the unit square of (u, v).
        /// </summary>
        private static List<Vec> Clip(List<Vec> polygon)
        {
            var edges = new[] { (Vec.UnitX, 0.0), (-Vec.UnitX, -1.0), (Vec.UnitY, 0.0), (-Vec.UnitY, -1.0) };
            foreach (var (normal, offset) in edges)
            {
                if (polygon.Count < 3)
                    break;
                polygon = PolyMesh.SplitByPlane(polygon, normal, offset, 1e-12)
                    .FirstOrDefault(part => part.Average(p => normal.Dot(p)) >= offset) ?? new List<Vec>();
            }
            return polygon;
        }

        /// <summary>
        /// The surface's point at a (u, v) of the unit range; past the range's edge (a kept panel's corner)
        /// the surface is extended along its edge tangent.
        /// </summary>
        private Vec PointAt(Vec uv)
        {
            double u = Math.Clamp(uv.X, 0, 1), v = Math.Clamp(uv.Y, 0, 1), du = surface.U1 - surface.U0, dv = surface.V1 - surface.V0;
            var j = surface.Derivatives(surface.U0 + du * u, surface.V0 + dv * v, false);
            return j.P + j.Su * (du * (uv.X - u)) + j.Sv * (dv * (uv.Y - v));
        }

        public int NumVertices => uvs.Count;
        public int NumPanels => panels.Count;

        /// <summary>
        /// The same pattern scaled and turned about the rotation point and moved, in (u, v) of the unit range.
        /// </summary>
        public IPanelSurfaceEntity SetTransform(double scale, double uOffset, double vOffset, double rotation, IPointEntity rotationPoint)
        {
            if (scale <= 0)
                throw new ArgumentException("The pattern's scale must be above zero.");
            var pivot = new Vec(rotationPoint.X, rotationPoint.Y, 0);
            var about = Xform.Scaling(Xform.Translation(pivot), scale, scale, 1).Then(Xform.Rotation(pivot, Vec.UnitZ, rotation));
            return new PanelSurfaceEntity(surface, numU, numV, pattern, condition, about.Then(Xform.Translation(new Vec(uOffset, vOffset, 0))));
        }

        private IEnumerable<int[]> Panels(int[] panelIndices)
        {
            return (panelIndices ?? Enumerable.Range(0, panels.Count).ToArray()).Select(i => panels[CheckPanel(i)]);
        }

        private int CheckPanel(int index)
        {
            if (index < 0 || index >= panels.Count)
                throw new ArgumentOutOfRangeException(nameof(index), "Panel index " + index + " is not among the " + panels.Count + " panels.");
            return index;
        }

        private int CheckVertex(int index)
        {
            if (index < 0 || index >= uvs.Count)
                throw new ArgumentOutOfRangeException(nameof(index), "Vertex index " + index + " is not among the " + uvs.Count + " vertices.");
            return index;
        }

        public int[] GetNumPanelVertices(int[] panelIndices) => Panels(panelIndices).Select(p => p.Length).ToArray();
        public IPointEntity GetPoint(int vertexIndex) => PointAt(uvs[CheckVertex(vertexIndex)]).ToPoint();
        public IVertexEntity GetVertex(int vertexIndex) => new VertexEntity(PointAt(uvs[CheckVertex(vertexIndex)]));

        public int GetVertexIndex(int panelIndex, int vertexNumber)
        {
            var panel = panels[CheckPanel(panelIndex)];
            if (vertexNumber < 0 || vertexNumber >= panel.Length)
                throw new ArgumentOutOfRangeException(nameof(vertexNumber), "Panel " + panelIndex + " has " + panel.Length + " vertices.");
            return panel[vertexNumber];
        }

        public IPointEntity[][] GetPanelPoints(int[] panelIndices) =>
            Panels(panelIndices).Select(p => p.Select(i => (IPointEntity)PointAt(uvs[i]).ToPoint()).ToArray()).ToArray();

        public IVertexEntity[][] GetPanelVertices(int[] panelIndices) =>
            Panels(panelIndices).Select(p => p.Select(i => (IVertexEntity)new VertexEntity(PointAt(uvs[i]))).ToArray()).ToArray();

        public IPolygonEntity[] GetPanelPolygon(int[] panelIndices) =>
            Panels(panelIndices).Select(p => (IPolygonEntity)new PolygonEntity(p.Select(i => PointAt(uvs[i])).ToList())).ToArray();
    }
}
