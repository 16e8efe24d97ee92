using System.Collections.Generic;
using System.Linq;
using Autodesk.DesignScript.Runtime;
using Autodesk.DesignScript.Interfaces;
using static Autodesk.DesignScript.Runtime.Scaling;

namespace Autodesk.DesignScript.Geometry
{
    public class PolySurface : Surface
    {
        /// <summary>
        ///     Private constructor used for wrapping the Element returned from
        ///     underlying Geometry calls within the class's methods.
        /// </summary>
        internal PolySurface(IPolySurfaceEntity host) : base(host) { }

        /// <summary>
        /// Overriden to customize presentation of the surfaces to users in
        /// interactive environments.
        /// </summary>
        /// <returns>Formatted string of the surface.</returns>
        public override string ToString()
        {
            return "PolySurface";
        }

        internal static void InitType()
        {
            Geometry.RegisterHostType(typeof(IPolySurfaceEntity), (host) => new PolySurface(host as IPolySurfaceEntity));
        }

        internal static PolySurface Wrap(IPolySurfaceEntity host)
        {
            return (host == null) ? null : (new PolySurface(host));
        }

        internal static PolySurface[] Wrap(IPolySurfaceEntity[] hosts)
        {
            return hosts.Select((x) => Wrap(x)).ToArray();
        }

        internal static PolySurface[][] Wrap(IPolySurfaceEntity[][] hosts)
        {
            return hosts.Select((x) => Wrap(x)).ToArray();
        }

        internal static IPolySurfaceEntity[][] Unwrap(PolySurface[][] o)
        {
            return o.Select((x) => Unwrap(x)).ToArray();
        }

        internal static IPolySurfaceEntity[] Unwrap(PolySurface[] o)
        {
            return o.Select((x) => Unwrap(x)).ToArray();
        }

        internal static IPolySurfaceEntity[] Unwrap(IEnumerable<PolySurface> o)
        {
            return o.Select((x) => Unwrap(x)).ToArray();
        }

        internal static IPolySurfaceEntity Unwrap(PolySurface o)
        {
            return o.PolySurfaceEntity;
        }

        /// <summary>
        /// Create a surface by lofting through a series of curves. The 'interior' of the loft is non-uniform rational B-spline (NURBS)  geometry.
        /// </summary>
        /// <param name="crossSections">Curves through which the loft must pass.</param>
        /// <returns>Surface resulting from the loft operation.</returns>
        public static PolySurface ByLoft(IEnumerable<Curve> crossSections)
        {
            return Wrap(HostFactory.Factory.PolySurfaceByLoft(Curve.Unwrap(crossSections)));
        }

        /// <summary>
        /// Create a surface by lofting through a series of curves with a guide that influences the shaping. The 'interior' of the loft is non-uniform rational B-spline (NURBS)  geometry.
        /// </summary>
        /// <param name="crossSections">Curves through which the loft must pass.</param>
        /// <param name="guideCurve">Curve to influence the shape of the loft.</param>
        /// <returns>Surface resulting from the loft operation.</returns>
        public static PolySurface ByLoft(IEnumerable<Curve> crossSections,
            Curve guideCurve)
        {
            return Wrap(HostFactory.Factory.PolySurfaceByLoft(Curve.Unwrap(crossSections), Curve.Unwrap(guideCurve)));
        }

        /// <summary>
        /// Create a surface by lofting through a series of curves with guides that influences the shaping. The 'interior' of the loft is non-uniform rational B-spline (NURBS) geometry.
        /// </summary>
        /// <param name="crossSections">Curves through which the loft must pass.</param>
        /// <param name="guideCurves">Curves to influence the shape of the loft.</param>
        /// <returns>Surface resulting from the loft operation.</returns>
        public static PolySurface ByLoftGuides(IEnumerable<Curve> crossSections,
             IEnumerable<Curve> guideCurves)
        {
            return Wrap(HostFactory.Factory.PolySurfaceByLoftGuides(Curve.Unwrap(crossSections), Curve.Unwrap(guideCurves)));
        }

        /// <summary>
        /// Returns a PolySurface constructed from the 'joining' of a list of surfaces, which must have matching edge boundaries with the surfaces in the list.
        /// </summary>
        /// <param name="surfaces">Surfaces to test for valid joins.</param>
        /// <returns>Joined surfaces.</returns>
        public static PolySurface ByJoinedSurfaces(IEnumerable<Surface> surfaces)
        {
            return Wrap(HostFactory.Factory.PolySurfaceByJoinedSurfaces(Surface.Unwrap(surfaces)));
        }

        /// <summary>
        /// Constructs a polysurface from a solid.
        /// </summary>
        /// <param name="solid">Solid from which the PolySurface is to be constructed.</param>
        /// <returns>PolySurface of the Solid.</returns>
        public static PolySurface BySolid(Solid solid)
        {
            return Wrap(HostFactory.Factory.PolySurfaceBySolid(Solid.Unwrap(solid)));
        }

        /// <summary>
        /// Create a surface by sweeping a Curve along one or two rails. The 'interior' of the sweep is non-uniform rational B-spline (NURBS) geometry.
        /// </summary>
        /// <param name="rail">Path alonge which the sweep must pass.</param>
        /// <param name="crossSection">Curve to sweep along the path.</param>
        /// <returns>Surface representing the sweep.</returns>
        public static PolySurface BySweep(Curve rail, IEnumerable<Curve> crossSection)
        {
            return Wrap(HostFactory.Factory.PolySurfaceBySweep(Curve.Unwrap(rail), Curve.Unwrap(crossSection)));
        }

        internal IPolySurfaceEntity PolySurfaceEntity
        {
            get
            {
                return HostImpl as IPolySurfaceEntity;
            }
        }

        /// <summary>
        /// Retrieve the list of surfaces making up a PolySurface.
        /// </summary>
        /// <returns>Surfaces making up the PolySurface.</returns>
        public Surface[] Surfaces()
        {
            return Surface.Wrap(PolySurfaceEntity.Surfaces());
        }

        /// <summary>
        /// Return the subset of surfaces of a PolySurface nortmal to a point and a direction. 
        /// </summary>
        /// <param name="point">The Point to be used as a reference.</param>
        /// <param name="direction">The Vector to be used as a reference.</param>
        /// <returns>Subset of the Polysurface's surfaces normal to the reference Point and Vector.</returns>
        public Surface[] LocateSurfacesByPoint(Point point, Vector direction)
        {
            return Surface.Wrap(PolySurfaceEntity.LocateSurfacesByPoint(Point.Unwrap(point), Vector.Unwrap(direction)));
        }

        /// <summary>
        /// Return the subset of surfaces of a PolySurface nortmal to a Line.
        /// </summary>
        /// <param name="line">The Line to be used as a reference.</param>
        /// <returns>Subset of the Polysurface's surfaces normal to the reference Line.</returns>
        public Surface[] LocateSurfacesByLine(Line line)
        {
            return Surface.Wrap(PolySurfaceEntity.LocateSurfacesByLine(Line.Unwrap(line)));
        }

        /// <summary>
        /// Returns the unconnected boundaries of the PolySurface.
        /// </summary>
        /// <returns>Surfaces unconnected boundaries.</returns>
        public PolyCurve[] UnconnectedBoundaries()
        {
            return PolyCurve.Wrap(PolySurfaceEntity.UnconnectedBoundaries());
        }

        /// <summary>
        /// Returns a number of solids that are contained within this to this PolySurface's volume if surface is closed.
        /// </summary>
        public Solid[] ExtractSolids()
        {
            return Solid.Wrap(PolySurfaceEntity.ExtractSolids());
        }

        /// <summary>
        /// Get the number of surfaces contained in the PolySurface.
        /// </summary>
        /// <returns>Number of surfaces contained in the Polysurface.</returns>
        public int SurfaceCount()
        {
            return PolySurfaceEntity.SurfaceCount();
        }

        /// <summary>
        /// Retrieve the number of edges in the PolySurface.
        /// </summary>
        /// <returns>Number of edges in the PolySurface.</returns>
        public int EdgeCount()
        {
            return PolySurfaceEntity.EdgeCount();
        }

        /// <summary>
        /// Retrieve the number of vertices in the PolySurface.
        /// </summary>
        /// <returns>Number of vertices in the PolySurface.</returns>
        public int VertexCount()
        {
            return PolySurfaceEntity.VertexCount();
        }


        /// <summary>
        /// Fillet a collection of edges within a given radius.
        /// </summary>
        /// <param name="edges">Edges to fillet.</param>
        /// <param name="radius">Radius within which to fillet.</param>
        /// <returns>Filleted Polysurface.</returns>
        public PolySurface Fillet(IEnumerable<Edge> edges,
            [Scaling(ScalingDimensionEnum.Length)] double radius)
        {
            DesignScriptEntity.CheckArgsForAsmExtents(new List<double> {radius});
            radius /= scaleFactor;
            return Wrap(PolySurfaceEntity.Fillet(Edge.Unwrap(edges), radius));
        }

        /// <summary>
        /// Chamfer a collection of edges within a given offset.
        /// </summary>
        /// <param name="edges">Edges to chamfer.</param>
        /// <param name="offset">Offset within which to chamfer.</param>
        /// <returns>Chamfered Polysurface.</returns>
        public PolySurface Chamfer(IEnumerable<Edge> edges,
            [Scaling(ScalingDimensionEnum.Length)] double offset)
        {
            DesignScriptEntity.CheckArgsForAsmExtents(new List<double> { offset });
            offset /= scaleFactor;
            return Wrap(PolySurfaceEntity.Chamfer(Edge.Unwrap(edges), offset));
        }

    }

}
