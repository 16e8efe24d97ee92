using System.Linq;

using Autodesk.DesignScript.Interfaces;
using Autodesk.DesignScript.Runtime;

namespace Autodesk.DesignScript.Geometry
{
    /// <summary>
    /// A ProtoGeometry PanelSurface entity.
    /// </summary>
    public partial class PanelSurface : DesignScriptEntity
    {
        /// <summary>
        /// Constructs a new instance of the <see cref="PanelSurface"/> class.
        /// </summary>
        internal PanelSurface(IPanelSurfaceEntity host) : base(host)
        {

        }

        public override string ToString()
        {
            return "PanelSurface(NumVertices = " + NumVertices + ", NumPanels = " + NumPanels + ")";
        }

        #region internal methods

        internal static PanelSurface Wrap(IPanelSurfaceEntity host)
        {
            if (host == null)
                return null;

            return new PanelSurface(host);
        }

        internal static PanelSurface[] Wrap(IPanelSurfaceEntity[] hosts)
        {
            return hosts.Select(x => PanelSurface.Wrap(x)).ToArray();
        }

        internal static PanelSurface[][] Wrap(IPanelSurfaceEntity[][] hosts)
        {
            return hosts.Select(x => PanelSurface.Wrap(x)).ToArray();
        }

        internal static IPanelSurfaceEntity[][] Unwrap(PanelSurface[][] o)
        {
            return o.Select(x => Unwrap(x)).ToArray();
        }

        internal static IPanelSurfaceEntity[] Unwrap(PanelSurface[] o)
        {
            return o.Select(x => Unwrap(x)).ToArray();
        }

        internal static IPanelSurfaceEntity[] Unwrap(System.Collections.Generic.IEnumerable<PanelSurface> o)
        {
            return o.Select(x => Unwrap(x)).ToArray();
        }

        internal static IPanelSurfaceEntity Unwrap(PanelSurface o)
        {
            return o.PanelSurfaceEntity;
        }
        #endregion

        #region Static methods

        /// <summary>
        /// Create a panelized surface by distributing quads on a surface
        /// </summary>
        /// <param name="surface">Surface to create panels on.</param>
        /// <param name="numU">Number of panels in the u direction.</param>
        /// <param name="numV">Number of panels in the v direction.</param>
        /// <param name="boundaryCondition">Determines the boundary condition of the returned panelsurface.</param>
        /// <returns>A PanelSurface object.</returns>
        public static PanelSurface ByQuads(Surface surface, int numU, int numV, PanelSurfaceBoundaryCondition boundaryCondition = PanelSurfaceBoundaryCondition.Keep)
        {
            return Wrap(HostFactory.Factory.PanelSurfaceByQuads(Surface.Unwrap(surface), numU, numV, boundaryCondition));
        }

        /// <summary>
        /// Create a panelized surface by distributing cross split quads on a surface
        /// </summary>
        /// <param name="surface">Surface to create panels on.</param>
        /// <param name="numU">Number of panels in the u direction.</param>
        /// <param name="numV">Number of panels in the v direction.</param>
        /// <param name="boundaryCondition">Determines the boundary condition of the returned panelsurface.</param>
        /// <returns>A PanelSurface object.</returns>
        public static PanelSurface ByCrossSplitSquares(Surface surface, int numU, int numV, PanelSurfaceBoundaryCondition boundaryCondition = PanelSurfaceBoundaryCondition.Keep)
        {
            return Wrap(HostFactory.Factory.PanelSurfaceByCrossSplitSquares(Surface.Unwrap(surface), numU, numV, boundaryCondition));
        }

        /// <summary>
        /// Create a panelized surface by distributing diagonally split quad panels on a surface
        /// </summary>
        /// <param name="surface">Surface to create panels on.</param>
        /// <param name="numU">Number of panels in the u direction.</param>
        /// <param name="numV">Number of panels in the v direction.</param>
        /// <param name="alternativeDiagonal">If true, will create cross split squares on the diagonal.</param>
        /// <param name="boundaryCondition">Sets the boundary condition of the panelsurface, invalid if set to "remove"</param>
        /// <returns>A PanelSurface object.</returns>
        public static PanelSurface ByDiagonallySplitSquares(Surface surface, int numU, int numV, bool alternativeDiagonal = false, PanelSurfaceBoundaryCondition boundaryCondition = PanelSurfaceBoundaryCondition.Keep)
        {
            return Wrap(HostFactory.Factory.PanelSurfaceByDiagonallySplitSquares(Surface.Unwrap(surface), numU, numV, alternativeDiagonal, boundaryCondition));
        }

        /// <summary>
        /// Create a panelized surface by distributing quads rotated 45 degrees on a surface
        /// </summary>
        /// <param name="surface">Surface to create panels on.</param>
        /// <param name="numU">Number of panels in the u direction.</param>
        /// <param name="numV">Number of panels in the v direction.</param>
        /// <param name="boundaryCondition">Determines the boundary condition of the returned panelsurface.</param>
        /// <returns>A PanelSurface object.</returns>
        public static PanelSurface ByDiamonds(Surface surface, int numU, int numV, PanelSurfaceBoundaryCondition boundaryCondition = PanelSurfaceBoundaryCondition.Keep)
        {
            return Wrap(HostFactory.Factory.PanelSurfaceByDiamonds(Surface.Unwrap(surface), numU, numV, boundaryCondition));
        }

        /// <summary>
        /// Create a panelized surface by distributing diamonds on a surface.
        /// </summary>
        /// <param name="surface">Surface to create panels on.</param>
        /// <param name="numU">Number of panels in the u direction.</param>
        /// <param name="numV">Number of panels in the v direction.</param>
        /// <param name="splitHorizontally">If true, will split the diamonds on the horizontal axis, otherwise will split on the vertical axis.</param>
        /// <param name="boundaryCondition">Determines the boundary condition of the returned panelsurface.</param>
        /// <returns>A PanelSurface object.</returns>
        public static PanelSurface BySplitDiamonds(Surface surface, int numU, int numV, bool splitHorizontally = false, PanelSurfaceBoundaryCondition boundaryCondition = PanelSurfaceBoundaryCondition.Keep)
        {
            return Wrap(HostFactory.Factory.PanelSurfaceBySplitDiamonds(Surface.Unwrap(surface), numU, numV, splitHorizontally, boundaryCondition));
        }

        /// <summary>
        /// Create a panelized surface by distributing 
        /// parallelograms onto a surface.
        /// </summary>
        /// <param name="surface">Surface to create panels on.</param>
        /// <param name="numU">Number of panels in the u direction.</param>
        /// <param name="numV">Number of panels in the v direction.</param>
        /// <param name="shearFactor">Shear factor, can range from -1.41421 to 1.41421.</param>
        /// <param name="alignWithUAxis">True to align with u axis, else align with v axis.</param>
        /// <param name="boundaryCondition">Determines the boundary condition of the returned panelsurface.</param>
        /// <returns>A PanelSurface object.</returns>
        public static PanelSurface ByParallelograms(Surface surface, int numU, int numV, double shearFactor, bool alignWithUAxis = false, PanelSurfaceBoundaryCondition boundaryCondition = PanelSurfaceBoundaryCondition.Keep)
        {
            return Wrap(HostFactory.Factory.PanelSurfaceByParallelograms(Surface.Unwrap(surface), numU, numV, shearFactor, alignWithUAxis, boundaryCondition));
        }

        /// <summary>
        /// Create a panelized surface by distributing staggered quads
        /// converging at a point on the given Surface.
        /// </summary>
        /// <param name="surface">Surface to create panels on.</param>
        /// <param name="numU">Number of panels in the u direction.</param>
        /// <param name="numV">Number of panels in the v direction.</param>
        /// <param name="staggerVertically">True to stagger along Surface's v Axis (Vertically), else stagger along Surface's u Axis (Horizontally).</param>
        /// <param name="displacementFactor">A Factor to control staggered panel's size, can range from 0.413 to 0.707. Larger values create panels resulting in greater offset during staggering.</param>
        /// <param name="boundaryCondition">Determines the boundary condition of the returned panelsurface.</param>
        /// <returns>A PanelSurface object.</returns>
        public static PanelSurface ByStaggeredQuads(Surface surface, int numU, int numV, bool staggerVertically = false, double displacementFactor = 0.5, PanelSurfaceBoundaryCondition boundaryCondition = PanelSurfaceBoundaryCondition.Keep)
        {
            return Wrap(HostFactory.Factory.PanelSurfaceByStaggeredQuads(Surface.Unwrap(surface), numU, numV, staggerVertically, displacementFactor, boundaryCondition));
        }

        /// <summary>
        /// Create a panelized surface by distributing hexagons on a surface.
        /// This overload ranges from two hexagons wide to infinity wide and two hexagons tall to infinity tall.
        /// </summary>
        /// <param name="surface">Surface to create panels on.</param>
        /// <param name="numU">Number of panels in the u direction.</param>
        /// <param name="numV">Number of panels in the v direction.</param>
        /// <param name="boundaryCondition">Determines the boundary condition of the returned panelsurface.</param>
        /// <returns>A PanelSurface object.</returns>
        public static PanelSurface ByHexagons(Surface surface, int numU, int numV, PanelSurfaceBoundaryCondition boundaryCondition = PanelSurfaceBoundaryCondition.Keep)
        {
            return Wrap(HostFactory.Factory.PanelSurfaceByHexagons(Surface.Unwrap(surface), numU, numV, boundaryCondition));
        }

        /// <summary>
        /// Create a panelized surface by distributing rhombitrihexagonals on a surface.
        /// This overload ranges from four Rhombitrihexagonals wide to infinity wide and four Rhombitrihexagonals tall to infinity tall.
        /// </summary>
        /// <param name="surface">Surface to create panels on.</param>
        /// <param name="numU">Number of panels in the u direction.</param>
        /// <param name="numV">Number of panels in the v direction.</param>
        /// <param name="boundaryCondition">Determines the boundary condition of the returned panelsurface.</param>
        /// <returns>A PanelSurface object.</returns>
        public static PanelSurface ByRhombiTriHexagonals(Surface surface, int numU, int numV, PanelSurfaceBoundaryCondition boundaryCondition = PanelSurfaceBoundaryCondition.Keep)
        {
            return Wrap(HostFactory.Factory.PanelSurfaceByRhombiTriHexagonals(Surface.Unwrap(surface), numU, numV, boundaryCondition));
        }

        /// <summary>
        /// Create a panelized surface by distributing an arbritrarily defined tile across a given orthogonal lattice.
        /// Doing so creates a pattern of displaced tiles across the given surface.
        /// </summary>
        /// <param name="surface">Surface to create panels on.</param>
        /// <param name="numU">Number of panels in the u direction.</param>
        /// <param name="numV">Number of panels in the v direction.</param>
        /// <param name="uDisplacement">Amount of displacement U positive lattices will have in UV space.</param>
        /// <param name="vDisplacement">Amount of displacement V positive lattices will have in UV space.</param>
        /// <param name="tileUVs">List of UV coordinates describing a lattice's boundary.</param>
        /// <param name="boundaryCondition">Determines the boundary condition of the returned panelsurface.</param>
        /// <returns>A PanelSurface object.</returns>
        public static PanelSurface ByCustomOrthogonalLattice(Surface surface, int numU, int numV, double uDisplacement, double vDisplacement, UV[][] tileUVs, PanelSurfaceBoundaryCondition boundaryCondition = PanelSurfaceBoundaryCondition.Keep)
        {
            return Wrap(HostFactory.Factory.PanelSurfaceByCustomOrthogonalLattice(Surface.Unwrap(surface), numU, numV, uDisplacement, vDisplacement, UV.Unwrap(tileUVs), boundaryCondition));
        }
        #endregion
    }

    public partial class PanelSurface
    {
        internal IPanelSurfaceEntity PanelSurfaceEntity { get { return HostImpl as IPanelSurfaceEntity; } }

        #region public methods

        /// <summary>
        /// Number of Vertices in the PanelSurface.
        /// </summary>
        public int NumVertices
        {
            get { return PanelSurfaceEntity.NumVertices; }
        }

        /// <summary>
        /// Number of Panels in the PanelSurface.
        /// </summary>
        public int NumPanels
        {
            get { return PanelSurfaceEntity.NumPanels; }
        }


        /// <summary>
        /// Applies a scale, UV offset and rotation to the panel layout.
        /// </summary>
        /// <param name="scale">Scale to apply.</param>
        /// <param name="uOffset">UV offest in U Axis.</param>
        /// <param name="vOffset">UV offset in V Axis</param>
        /// <param name="rotation">Reference</param>
        /// <param name="rotationPoint">Reference</param>
        /// <returns>PanelSurface</returns>
        public PanelSurface SetTransform([DefaultArgument("1.0")]double scale, [DefaultArgument("0.0")]double uOffset, [DefaultArgument("0.0")]double vOffset, [DefaultArgument("0.0")]double rotation, [DefaultArgument("Autodesk.DesignScript.Geometry.Point.ByCoordinates(0, 0, 0)")]Point rotationPoint)
        {
            return Wrap(PanelSurfaceEntity.SetTransform(scale, uOffset, vOffset, rotation, Point.Unwrap(rotationPoint)));
        }

        /// <summary>
        /// Gets the number of vertices in panels having as index selected from the list <paramref name="panelIndices"/>.
        /// If the list is null the number of vertices of all panels are returned.
        /// </summary>
        /// <param name="panelIndices">Indices.</param>
        /// <returns>Vertex num</returns>
        [AllowRankReductionAttribute]
        public int[] GetNumPanelVertices([DefaultArgument("null")]int[] panelIndices)
        {
            return PanelSurfaceEntity.GetNumPanelVertices(panelIndices);
        }

        /// <summary>
        /// Gets a vertex of the PanelSurface.
        /// </summary>
        /// <param name="vertexIndex">Index</param>
        /// <returns>Vertex</returns>
        public Vertex GetVertex(int vertexIndex)
        {
            return Vertex.Wrap(PanelSurfaceEntity.GetVertex(vertexIndex));
        }

        /// <summary>
        /// Gets a point located at the PanelSurface's vertex.
        /// </summary>
        /// <param name="vertexIndex">Index</param>
        /// <returns>Point</returns>
        public Point GetPoint(int vertexIndex)
        {
            return Point.Wrap(PanelSurfaceEntity.GetPoint(vertexIndex));
        }

        /// <summary>
        /// Gets the index of given VertexNumber in the given Panel
        /// </summary>
        /// <param name="panelIndex">Index</param>
        /// <param name="vertexNumber">Number</param>
        /// <returns>Index.</returns>
        public int GetVertexIndex(int panelIndex, int vertexNumber)
        {
            return PanelSurfaceEntity.GetVertexIndex(panelIndex, vertexNumber);
        }

        /// <summary>
        /// Gets the panel vertices given panel indices.
        /// </summary>
        /// <param name="panelIndices">Indices.</param>
        /// <returns>Vertex Nums.</returns>
        [AllowRankReductionAttribute]
        public Vertex[][] GetPanelVertices([DefaultArgument("null")]int[] panelIndices)
        {
            return Vertex.Wrap(PanelSurfaceEntity.GetPanelVertices(panelIndices));
        }

        /// <summary>
        /// Gets the panel points given panel indices.
        /// </summary>
        /// <param name="panelIndices">Indices.</param>
        /// <returns>Point Nums.</returns>
        [AllowRankReductionAttribute]
        public Point[][] GetPanelPoints([DefaultArgument("null")]int[] panelIndices)
        {
            return Point.Wrap(PanelSurfaceEntity.GetPanelPoints(panelIndices));
        }

        /// <summary>
        /// Gets the panel polygon given panel indices.
        /// </summary>
        /// <returns>Polygon</returns>
        [AllowRankReductionAttribute]
        public Polygon[] GetPanelPolygon([DefaultArgument("null")]int[] panelIndices)
        {
            return Polygon.Wrap(PanelSurfaceEntity.GetPanelPolygon(panelIndices));
        }

        #endregion
    }
}
