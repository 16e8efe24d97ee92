// Stand-in for the geometry kernel, for this library's tests and example.
// The panel patterns, laid out in cell units: cell (i, j) spans [i, i + 1] x [j, j + 1], numU x numV
// cells cover the surface's (u, v) range. Each pattern yields the panels whose tiles fall in a range
// of cell indices.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GeometryKernel
{
    public delegate IEnumerable<List<Vec>> PanelPattern(int i0, int i1, int j0, int j1);

    public static class PanelPatterns
    {
        private static Vec P(double x, double y) => new Vec(x, y, 0);

        private static IEnumerable<List<Vec>> Cells(int i0, int i1, int j0, int j1, Func<double, double, int, int, IEnumerable<List<Vec>>> tile)
        {
            for (int j = j0; j <= j1; j++)
                for (int i = i0; i <= i1; i++)
                    foreach (var panel in tile(i, j, i, j))
                        yield return panel;
        }

        public static PanelPattern Quads => (i0, i1, j0, j1) => Cells(i0, i1, j0, j1, (x, y, i, j) => new[]
        {
            new List<Vec> { P(x, y), P(x + 1, y), P(x + 1, y + 1), P(x, y + 1) }
        });

        public static PanelPattern CrossSplitSquares => (i0, i1, j0, j1) => Cells(i0, i1, j0, j1, (x, y, i, j) =>
        {
            var c = P(x + 0.5, y + 0.5);
            var corners = new[] { P(x, y), P(x + 1, y), P(x + 1, y + 1), P(x, y + 1) };
            return Enumerable.Range(0, 4).Select(k => new List<Vec> { corners[k], corners[(k + 1) % 4], c });
        });

        public static PanelPattern DiagonallySplitSquares(bool alternative) => (i0, i1, j0, j1) => Cells(i0, i1, j0, j1, (x, y, i, j) => alternative
            ? new[] { new List<Vec> { P(x, y), P(x + 1, y), P(x, y + 1) }, new List<Vec> { P(x + 1, y), P(x + 1, y + 1), P(x, y + 1) } }
            : new[] { new List<Vec> { P(x, y), P(x + 1, y), P(x + 1, y + 1) }, new List<Vec> { P(x, y), P(x + 1, y + 1), P(x, y + 1) } });

        private static IEnumerable<Vec> DiamondCentres(int i0, int i1, int j0, int j1)
        {
            for (int j = j0; j <= j1; j++)
                for (int i = i0; i <= i1; i++)
                {
                    yield return P(i, j);
                    yield return P(i + 0.5, j + 0.5);
                }
        }

        public static PanelPattern Diamonds => (i0, i1, j0, j1) => DiamondCentres(i0, i1, j0, j1).Select(c =>
            new List<Vec> { c + P(0.5, 0), c + P(0, 0.5), c + P(-0.5, 0), c + P(0, -0.5) });

        public static PanelPattern SplitDiamonds(bool horizontally) => (i0, i1, j0, j1) => DiamondCentres(i0, i1, j0, j1).SelectMany(c =>
        {
            Vec e = c + P(0.5, 0), n = c + P(0, 0.5), w = c + P(-0.5, 0), s = c + P(0, -0.5);
            return horizontally
                ? new[] { new List<Vec> { e, n, w }, new List<Vec> { w, s, e } }
                : new[] { new List<Vec> { n, w, s }, new List<Vec> { s, e, n } };
        });

        public static PanelPattern Parallelograms(double shear, bool alignWithUAxis) => (i0, i1, j0, j1) =>
        {
            // Rows along u are slid by the shear per row; otherwise columns along v per column.
            int reach = (int)Math.Ceiling(Math.Abs(shear) * (Math.Max(Math.Abs(i1), Math.Abs(j1)) + 1)) + 1;
            return Cells(i0 - reach, i1 + reach, j0 - reach, j1 + reach, (x, y, i, j) => new[]
            {
                alignWithUAxis
                    ? new List<Vec> { P(x + shear * y, y), P(x + 1 + shear * y, y), P(x + 1 + shear * (y + 1), y + 1), P(x + shear * (y + 1), y + 1) }
                    : new List<Vec> { P(x, y + shear * x), P(x + 1, y + shear * (x + 1)), P(x + 1, y + 1 + shear * (x + 1)), P(x, y + 1 + shear * x) }
            });
        };

        public static PanelPattern StaggeredQuads(bool vertically, double displacement) => (i0, i1, j0, j1) =>
            Cells(i0 - 1, i1 + 1, j0 - 1, j1 + 1, (x, y, i, j) =>
            {
                double dx = vertically ? 0 : Odd(j) * displacement, dy = vertically ? Odd(i) * displacement : 0;
                return new[] { new List<Vec> { P(x + dx, y + dy), P(x + 1 + dx, y + dy), P(x + 1 + dx, y + 1 + dy), P(x + dx, y + 1 + dy) } };
            });

        private static double Odd(int k) => ((k % 2) + 2) % 2;

        /// <summary>
        /// Pointy-topped hexagons one cell wide, rows one cell apart, odd rows shifted half a cell.
        /// </summary>
        public static PanelPattern Hexagons => (i0, i1, j0, j1) => Cells(i0 - 1, i1 + 1, j0 - 1, j1 + 1, (x, y, i, j) =>
        {
            var c = P(x + 0.5 * Odd(j), y);
            return new[]
            {
                new List<Vec> { c + P(0.5, 1.0 / 3), c + P(0, 2.0 / 3), c + P(-0.5, 1.0 / 3), c + P(-0.5, -1.0 / 3), c + P(0, -2.0 / 3), c + P(0.5, -1.0 / 3) }
            };
        });

        /// <summary>
        /// Hexagons of unit side on a triangular lattice, a square between each two neighbours and a
        /// triangle in each gap of three; one lattice step is one cell.
        /// </summary>
        public static PanelPattern RhombiTriHexagonals => (i0, i1, j0, j1) =>
        {
            double d = 1 + Math.Sqrt(3), h = d * Math.Sqrt(3) / 2, r3 = Math.Sqrt(3) / 2;
            Vec Cell(Vec p) => P(p.X / d, p.Y / h);
            Vec Centre(int i, int j) => P(i * d + j * d / 2, j * h);
            Vec Corner(Vec c, double degrees) => c + P(Math.Cos(Vec.Radians(degrees)), Math.Sin(Vec.Radians(degrees)));
            var panels = new List<List<Vec>>();
            for (int j = j0 - 1; j <= j1 + 1; j++)
                for (int i = (int)Math.Floor(i0 - j / 2.0) - 1; i <= (int)Math.Ceiling(i1 - j / 2.0) + 1; i++)
                {
                    var c = Centre(i, j);
                    panels.Add(Enumerable.Range(0, 6).Select(k => Corner(c, 30 + 60 * k)).ToList());
                    foreach (var theta in new[] { 0.0, 60, 120 })
                    {
                        var n = P(Math.Cos(Vec.Radians(theta)), Math.Sin(Vec.Radians(theta)));
                        var t = P(-n.Y, n.X);
                        panels.Add(new List<Vec> { c + n * r3 - t / 2, c + n * (d - r3) - t / 2, c + n * (d - r3) + t / 2, c + n * r3 + t / 2 });
                    }
                    panels.Add(new List<Vec> { Corner(c, 30), Corner(Centre(i + 1, j), 150), Corner(Centre(i, j + 1), 270) });
                    panels.Add(new List<Vec> { Corner(Centre(i + 1, j), 90), Corner(Centre(i + 1, j + 1), 210), Corner(Centre(i, j + 1), 330) });
                }
            return panels.Select(p => p.Select(Cell).ToList());
        };

        /// <summary>
        /// The given tile of polygons, in unit tile coordinates, repeated on the cells; each row of tiles
        /// slides by uDisplacement along u, each column by vDisplacement along v.
        /// </summary>
        public static PanelPattern CustomOrthogonalLattice(double uDisplacement, double vDisplacement, IReadOnlyList<IReadOnlyList<Vec>> tile)
        {
            if (tile.Count == 0 || tile.Any(p => p.Count < 3))
                throw new ArgumentException("Each polygon of the tile needs at least three UVs.");
            return (i0, i1, j0, j1) =>
            {
                int reach = (int)Math.Ceiling((Math.Abs(uDisplacement) + Math.Abs(vDisplacement)) * (Math.Max(Math.Abs(i1), Math.Abs(j1)) + 1)) + 1;
                return Cells(i0 - reach, i1 + reach, j0 - reach, j1 + reach, (x, y, i, j) =>
                    tile.Select(p => p.Select(uv => P(x + y * uDisplacement + uv.X, y + x * vDisplacement + uv.Y)).ToList()));
            };
        }
    }
}
