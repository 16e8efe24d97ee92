// Stand-in for the geometry kernel, for this library's tests and example.
using System;
using System.Linq;
using Autodesk.DesignScript.Geometry;
using Autodesk.DesignScript.Interfaces;

namespace GeometryKernel
{
    public partial class GeometryFactory
    {
        public IPanelSurfaceEntity PanelSurfaceByQuads(ISurfaceEntity surface, int numU, int numV, PanelSurfaceBoundaryCondition boundaryCondition) =>
            new PanelSurfaceEntity(surface, numU, numV, PanelPatterns.Quads, boundaryCondition);
        public IPanelSurfaceEntity PanelSurfaceByCrossSplitSquares(ISurfaceEntity surface, int numU, int numV, PanelSurfaceBoundaryCondition boundaryCondition) =>
            new PanelSurfaceEntity(surface, numU, numV, PanelPatterns.CrossSplitSquares, boundaryCondition);
        public IPanelSurfaceEntity PanelSurfaceByDiagonallySplitSquares(ISurfaceEntity surface, int numU, int numV, bool alternativeDiagonal, PanelSurfaceBoundaryCondition boundaryCondition) =>
            boundaryCondition == PanelSurfaceBoundaryCondition.Remove
                ? throw new ArgumentException("Diagonally split squares do not take the Remove boundary condition.")
                : new PanelSurfaceEntity(surface, numU, numV, PanelPatterns.DiagonallySplitSquares(alternativeDiagonal), boundaryCondition);
        public IPanelSurfaceEntity PanelSurfaceByDiamonds(ISurfaceEntity surface, int numU, int numV, PanelSurfaceBoundaryCondition boundaryCondition) =>
            new PanelSurfaceEntity(surface, numU, numV, PanelPatterns.Diamonds, boundaryCondition);
        public IPanelSurfaceEntity PanelSurfaceBySplitDiamonds(ISurfaceEntity surface, int numU, int numV, bool splitHorizontally, PanelSurfaceBoundaryCondition boundaryCondition) =>
            new PanelSurfaceEntity(surface, numU, numV, PanelPatterns.SplitDiamonds(splitHorizontally), boundaryCondition);
        public IPanelSurfaceEntity PanelSurfaceByParallelograms(ISurfaceEntity surface, int numU, int numV, double shearFactor, bool alignWithUAxis, PanelSurfaceBoundaryCondition boundaryCondition) =>
            new PanelSurfaceEntity(surface, numU, numV, PanelPatterns.Parallelograms(shearFactor, alignWithUAxis), boundaryCondition);
        public IPanelSurfaceEntity PanelSurfaceByStaggeredQuads(ISurfaceEntity surface, int numU, int numV, bool staggerVertically, double displacementFactor, PanelSurfaceBoundaryCondition boundaryCondition) =>
            new PanelSurfaceEntity(surface, numU, numV, PanelPatterns.StaggeredQuads(staggerVertically, displacementFactor), boundaryCondition);
        public IPanelSurfaceEntity PanelSurfaceByHexagons(ISurfaceEntity surface, int numU, int numV, PanelSurfaceBoundaryCondition boundaryCondition) =>
            new PanelSurfaceEntity(surface, numU, numV, PanelPatterns.Hexagons, boundaryCondition);
        public IPanelSurfaceEntity PanelSurfaceByRhombiTriHexagonals(ISurfaceEntity surface, int numU, int numV, PanelSurfaceBoundaryCondition boundaryCondition) =>
            new PanelSurfaceEntity(surface, numU, numV, PanelPatterns.RhombiTriHexagonals, boundaryCondition);

        public IPanelSurfaceEntity PanelSurfaceByCustomOrthogonalLattice(ISurfaceEntity surface, int numU, int numV, double uDisplacement, double vDisplacement, IUVEntity[][] tileUVs, PanelSurfaceBoundaryCondition boundaryCondition)
        {
            var tile = tileUVs.Select(p => (System.Collections.Generic.IReadOnlyList<Vec>)p.Select(uv => new Vec(uv.U, uv.V, 0)).ToList()).ToList();
            return new PanelSurfaceEntity(surface, numU, numV, PanelPatterns.CustomOrthogonalLattice(uDisplacement, vDisplacement, tile), boundaryCondition);
        }
    }
}
