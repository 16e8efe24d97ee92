/*
 * Checks PanelSurface layouts on a flat unit square: how many panels and vertices each pattern and
 * boundary condition yields, that panel areas cover the square, and that vertex, point and polygon
 * queries agree. Panel areas come from the shoelace formula over corner X and Y, which holds
 * because the square lies in z = 0. Counts are compared as "panels/vertices" strings so one
 * assertion covers a whole layout.
 */
using Autodesk.DesignScript.Geometry;

namespace Geometry.Tests
{
    public class PanelSurfaceTests : KernelTest
    {
        private static Surface UnitSquare() => Surface.ByPerimeterPoints(new[]
        {
            Point.ByCoordinates(0, 0, 0), Point.ByCoordinates(1, 0, 0), Point.ByCoordinates(1, 1, 0), Point.ByCoordinates(0, 1, 0)
        });

        /// <summary>
        /// Half the absolute sum of x_i·y_(i+1) - x_(i+1)·y_i, wrapping the last corner to the
        /// first; the unit square's corners give 1.
        /// </summary>
        private static double Area(Point[] panel) =>
            Math.Abs(panel.Select((p, i) => p.X * panel[(i + 1) % panel.Length].Y - panel[(i + 1) % panel.Length].X * p.Y).Sum()) / 2;

        private static string Counts(PanelSurface p) => $"{p.NumPanels}/{p.NumVertices}";

        [Fact]
        public void QuadsCoverThePlaneAndAnswerTheirQueries()
        {
            // A 2 by 3 grid: 6 panels of area 1/6 on (2+1)·(3+1) = 12 shared vertices.
            var quads = PanelSurface.ByQuads(UnitSquare(), 2, 3);
            Assert.Equal(6, quads.NumPanels);
            Assert.Equal(12, quads.NumVertices);
            // A null index list selects every panel.
            Assert.All(quads.GetNumPanelVertices(null), n => Assert.Equal(4, n));
            Assert.Equal("PanelSurface(NumVertices = 12, NumPanels = 6)", quads.ToString());
            var points = quads.GetPanelPoints(null);
            Assert.Equal(1, points.Sum(Area), Tol);
            Assert.All(points, p => Assert.Equal(1.0 / 6, Area(p), Tol));
            // GetVertexIndex finds corner 2 of panel 4, and GetPoint, GetVertex and
            // GetPanelVertices must all describe that same corner.
            int corner = quads.GetVertexIndex(4, 2);
            Assert.Equal(points[4][2], quads.GetPoint(corner));
            Assert.Equal("Vertex(PointGeometry = " + quads.GetPoint(corner) + ")", quads.GetVertex(corner).ToString());
            Assert.Equal(quads.GetVertex(corner).ToString(), quads.GetPanelVertices(new[] { 4 })[0][2].ToString());
            // Panel 1 is 1/2 by 1/3, so its perimeter is 2·(1/2 + 1/3) = 5/3.
            var polygon = quads.GetPanelPolygon(new[] { 1 })[0];
            Assert.Equal(4, polygon.Corners().Length);
            Assert.Equal(2.0 / 3 + 1, polygon.Length, Tol);

            // This transform turns 6 panels into 24 that still cover area 1.
            var moved = quads.SetTransform(0.5, 0, 0, 0, Point.Origin());
            Assert.Equal(24, moved.NumPanels);
            Assert.Equal(1, moved.GetPanelPoints(null).Sum(Area), Tol);
        }

        [Fact]
        public void EachPatternLaysOutItsPanels()
        {
            var s = UnitSquare();
            // On a 2 by 3 grid, cross-split squares give 6 cells × 4 = 24 triangles.
            Assert.Equal("24/18", Counts(PanelSurface.ByCrossSplitSquares(s, 2, 3)));
            Assert.Equal("12/12", Counts(PanelSurface.ByDiagonallySplitSquares(s, 2, 3)));
            Assert.Equal("12/12", Counts(PanelSurface.ByDiagonallySplitSquares(s, 2, 3, true)));
            Assert.Equal("13/24", Counts(PanelSurface.ByDiamonds(s, 2, 2)));
            Assert.Equal("20/18", Counts(PanelSurface.BySplitDiamonds(s, 2, 2, true)));
            Assert.Equal("9/17", Counts(PanelSurface.ByParallelograms(s, 2, 3, 0.5, true)));
            Assert.Equal("7/20", Counts(PanelSurface.ByStaggeredQuads(s, 2, 3)));
            Assert.Equal("10/33", Counts(PanelSurface.ByHexagons(s, 2, 3)));
            Assert.Equal("33/52", Counts(PanelSurface.ByRhombiTriHexagonals(s, 2, 2)));
            // The custom tile is one UV triangle; the 2 by 3 lattice yields 6 panels, one per
            // cell.
            var tile = new[] { new[] { UV.ByCoordinates(0, 0), UV.ByCoordinates(1, 0), UV.ByCoordinates(0, 1) } };
            Assert.Equal("6/11", Counts(PanelSurface.ByCustomOrthogonalLattice(s, 2, 3, 0, 0, tile)));
        }

        [Fact]
        public void BoundaryConditionsDecideThePanelsOnTheEdge()
        {
            var s = UnitSquare();
            var kept = PanelSurface.ByDiamonds(s, 2, 2, PanelSurfaceBoundaryCondition.Keep);
            var removed = PanelSurface.ByDiamonds(s, 2, 2, PanelSurfaceBoundaryCondition.Remove);
            var vertexless = PanelSurface.ByDiamonds(s, 2, 2, PanelSurfaceBoundaryCondition.RemoveVertices);
            var trimmed = PanelSurface.ByDiamonds(s, 2, 2, PanelSurfaceBoundaryCondition.Trim);
            // Kept diamonds all have area 1/8, so 13 of them total 1.625 and reach past the
            // square, while trimmed ones sum to exactly 1 and include triangles.
            Assert.Equal("13/24 5/12 9/12 13/16", string.Join(" ", new[] { kept, removed, vertexless, trimmed }.Select(Counts)));
            Assert.All(kept.GetPanelPoints(null), p => Assert.Equal(0.125, Area(p), Tol));
            Assert.Equal(1, trimmed.GetPanelPoints(null).Sum(Area), Tol);
            Assert.Equal(3, trimmed.GetNumPanelVertices(null).Min());
            foreach (var tiling in new[] { PanelSurface.ByHexagons(s, 2, 3, PanelSurfaceBoundaryCondition.Trim), PanelSurface.ByRhombiTriHexagonals(s, 2, 2, PanelSurfaceBoundaryCondition.Trim),
                PanelSurface.ByParallelograms(s, 2, 3, 0.5, false, PanelSurfaceBoundaryCondition.Trim), PanelSurface.ByStaggeredQuads(s, 2, 3, true, 0.3, PanelSurfaceBoundaryCondition.Trim) })
                Assert.Equal(1, tiling.GetPanelPoints(null).Sum(Area), Tol);
        }

        [Fact]
        public void BadCountsAndIndicesAreRefused()
        {
            // Zero divisions and Remove on diagonally split squares are refused, as are vertex 12,
            // panel 6 and corner 4 of a four-corner quad.
            Assert.Throws<ArgumentException>(() => PanelSurface.ByQuads(UnitSquare(), 0, 3));
            Assert.Throws<ArgumentException>(() => PanelSurface.ByDiagonallySplitSquares(UnitSquare(), 2, 3, false, PanelSurfaceBoundaryCondition.Remove));
            var quads = PanelSurface.ByQuads(UnitSquare(), 2, 3);
            Assert.ThrowsAny<ArgumentException>(() => quads.GetVertex(12));
            Assert.ThrowsAny<ArgumentException>(() => quads.GetPanelPoints(new[] { 6 }));
            Assert.ThrowsAny<ArgumentException>(() => quads.GetVertexIndex(0, 4));
        }
    }
}
