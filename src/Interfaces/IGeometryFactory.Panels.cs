/*
 * Panel members of the kernel factory: each covers a surface with one tiling pattern, sized by the
 * counts numU and numV, and returns a panel surface entity. All of them take the same surface,
 * counts and boundary condition, and add only the pattern's own options, such as a diagonal
 * choice, a shear factor or a stagger.
 */
using Autodesk.DesignScript.Geometry;

namespace Autodesk.DesignScript.Interfaces
{
    public partial interface IGeometryFactory
    {
        IPanelSurfaceEntity PanelSurfaceByCrossSplitSquares(ISurfaceEntity surface, int numU, int numV, PanelSurfaceBoundaryCondition boundaryCondition);
        /// <summary>
        /// tileUVs is jagged, so each inner array of UV entities can have its own length.
        /// </summary>
        IPanelSurfaceEntity PanelSurfaceByCustomOrthogonalLattice(ISurfaceEntity surface, int numU, int numV, double uDisplacement, double vDisplacement, IUVEntity[][] tileUVs, PanelSurfaceBoundaryCondition boundaryCondition);
        IPanelSurfaceEntity PanelSurfaceByDiagonallySplitSquares(ISurfaceEntity surface, int numU, int numV, bool alternativeDiagonal, PanelSurfaceBoundaryCondition boundaryCondition);
        IPanelSurfaceEntity PanelSurfaceByDiamonds(ISurfaceEntity surface, int numU, int numV, PanelSurfaceBoundaryCondition boundaryCondition);
        IPanelSurfaceEntity PanelSurfaceByHexagons(ISurfaceEntity surface, int numU, int numV, PanelSurfaceBoundaryCondition boundaryCondition);
        IPanelSurfaceEntity PanelSurfaceByParallelograms(ISurfaceEntity surface, int numU, int numV, double shearFactor, bool alignWithUAxis, PanelSurfaceBoundaryCondition boundaryCondition);
        IPanelSurfaceEntity PanelSurfaceByQuads(ISurfaceEntity surface, int numU, int numV, PanelSurfaceBoundaryCondition boundaryCondition);
        IPanelSurfaceEntity PanelSurfaceByRhombiTriHexagonals(ISurfaceEntity surface, int numU, int numV, PanelSurfaceBoundaryCondition boundaryCondition);
        IPanelSurfaceEntity PanelSurfaceBySplitDiamonds(ISurfaceEntity surface, int numU, int numV, bool splitHorizontally, PanelSurfaceBoundaryCondition boundaryCondition);
        IPanelSurfaceEntity PanelSurfaceByStaggeredQuads(ISurfaceEntity surface, int numU, int numV, bool staggerVertically, double displacementFactor, PanelSurfaceBoundaryCondition boundaryCondition);
    }
}
