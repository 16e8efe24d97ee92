using Autodesk.DesignScript.Interfaces;
using Autodesk.DesignScript.Runtime;
using Autodesk.DesignScript.Geometry.Properties;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Autodesk.DesignScript.Geometry
{
    /// <summary>
    /// Surfaces are limited two-dimensional geometry in three-dimensional space, analogous to the way that curves are one-dimensional.
    /// Examples of surfaces include planes, spheres, cylinders—and even the Bézier forms, BSplines, and NURBS used in CAD and animation applications.
    /// </summary>
    public class Surface : Topology
    {
        internal Surface(ISurfaceEntity host) : base(host)
        {
        }

        public override string ToString()
        {
            return "Surface";
        }

        internal static void InitType()
        {
            RegisterHostType(typeof(ISurfaceEntity),
                host => new Surface(host as ISurfaceEntity));
        }

        internal static Surface Wrap(ISurfaceEntity host)
        {
            return Wrap(host, null) as Surface;
        }

        internal static Surface[] Wrap(ISurfaceEntity[] hosts)
        {
            return hosts.Select(x=>Wrap(x)).ToArray();
        }
        internal static Surface[][] Wrap(ISurfaceEntity[][] hosts)
        {
            return hosts.Select(x => Wrap(x)).ToArray();
        }

        internal static ISurfaceEntity[][] Unwrap(Surface[][] o)
        {
            return o.Select(x => Unwrap(x)).ToArray();
        }

        internal static ISurfaceEntity[] Unwrap(Surface[] o)
        {
            return o.Select(x => Unwrap(x)).ToArray();
        }

        internal static ISurfaceEntity[] Unwrap(IEnumerable<Surface> o)
        {
            return o.Select(x => Unwrap(x)).ToArray();
        }

        internal static ISurfaceEntity Unwrap(Surface o)
        {
            return o.SurfaceEntity;
        }

        /// <summary>
        /// Computes the Boolean union of two or more surfaces.
        /// The result may return multiple (joined) surfaces if the inputs do not overlap, returns null if boolean union cannot be performed.
        /// </summary>
        /// <param name="surfaces"> The surfaces to union. </param>
        /// <returns name="surface"> The joint surface </returns>
        public static Surface ByUnion(IEnumerable<Surface> surfaces)
        {
            return Wrap(HostFactory.Factory.SurfaceByUnion(Unwrap(surfaces)));
        }

        /// <summary>
        /// Create a new Surface using input Curve objects to define one or more 2D surfaces
        /// </summary>
        /// <param name="crossSections">
        /// A list of closed profile curves. The curves must all be coplanar.
        /// </param>
        /// <returns name="surface">
        /// A new surface defining one or more faces, or null if surface creation fails
        /// </returns>
        public static Surface ByLoft(IEnumerable<Curve> crossSections)
        {
            return Wrap(HostFactory.Factory.SurfaceByLoft(Curve.Unwrap(crossSections)));
        }

        /// <summary>
        /// Create a new Ruled Surface using input Curve objects to define one or more 2D surfaces
        /// using straight line segments or arcs as curve segments to interpolate.
        /// </summary>
        /// <param name="crossSections">
        /// A list of two or more lines or arcs
        /// </param>
        /// <returns name="surface">
        /// A new surface defining the 2D area between all lines or arcs
        /// </returns>
        public static Surface ByRuledLoft(IEnumerable<Line> crossSections)
        {
            return Wrap(HostFactory.Factory.SurfaceByRuledLoft(Line.Unwrap(crossSections)));
        }

        /// <summary>
        /// Create a new Surface surface using input Curve objects to define one or more
        /// 2D surfaces along a curve or curves.
        /// </summary>
        /// <param name="crossSections">
        /// A list of closed profile curves lying on parallel planes. For sensible
        /// results, closed curves should all have the same number of control points and
        /// be in the same order (clockwise or counter-clockwise)
        /// </param>
        /// <param name="guideCurves">
        /// An optional list curves to guide the shape of the lofted surface. The guide curves must intersect each cross section curve at the same number of points.
        /// </param>
        /// <returns name="surface">
        /// A new surface defining one or more faces
        /// </returns>
        public static Surface ByLoft(IEnumerable<Curve> crossSections,
            IEnumerable<Curve> guideCurves)
        {
            return Wrap(HostFactory.Factory.SurfaceByLoft(Curve.Unwrap(crossSections), Curve.Unwrap(guideCurves)));
        }

        /// <summary>
        /// Create a surface by sweep along a path
        /// </summary>
        /// <param name="profile">Profile to sweep. This curve should span strictly positive Y and X coordinates.</param>
        /// <param name="path">Path along which to sweep. This curve should not span negative Y values.</param>
        /// <returns name="surface">Swept surface</returns>
        [IsObsolete("surface_bysweep_deprecated", typeof(Properties.Resources))]
        [Obsolete("This method is deprecated and will be removed in a future version of Dynamo. Use SurfaceBySweep(ICurveEntity profile, ICurveEntity path, bool cutEndOff) instead")]
        [IsVisibleInDynamoLibrary(false)]
        public static Surface BySweep(Curve profile, Curve path)
        {            
            return Wrap(HostFactory.Factory.SurfaceBySweep(Curve.Unwrap(profile), Curve.Unwrap(path)));
        }

        /// <summary>
        /// Create a surface by sweeping one curve along another.
        /// </summary>
        /// <param name="profile">Profile to sweep. This curve should span strictly positive Y and X coordinates.</param>
        /// <param name="path">Path along which to sweep. This curve should not span negative Y values.</param>
        /// <param name="cutEndOff">True if the result should be planarly cutoff at
        /// both of its ends. False if the result's start vertex and end vertex
        /// profile normal at the path's tangent vector. Default value is False.</param>
        /// <returns name="surface">Swept surface</returns>
        public static Surface BySweep(Curve profile, Curve path, bool cutEndOff = false)
        {
            return Wrap(HostFactory.Factory.SurfaceBySweep(Curve.Unwrap(profile), Curve.Unwrap(path), cutEndOff));
        }

        /// <summary>
        /// Create a new Surface by coons patches using points. [To be deprecated]
        /// </summary>
        /// <param name="points"> A 2d list of points defining a grid of at least 4x4. (2nd level of list should be U's)</param>
        /// <returns name="surface"> A surface (Coons patches) defined by the grid of given points </returns>
        public static Surface ByPerimeterPoints(IEnumerable<Point> points)
        {
            return Wrap(HostFactory.Factory.SurfaceByPerimeterPoints(Point.Unwrap(points)));
        }

        /// <summary>
        /// Create a surface by sweeping a profile curve along two rails that are guide curves.
        /// </summary>
        /// <param name="path">
        /// Curves defining the path to sweep. They do not have to intersect the spine.
        /// </param>
        /// <param name="guideRail">
        /// The guide rail to sweep along. This also affects the scale.
        /// </param>
        /// <param name="profile">
        /// Curve defining the form of cross-section.
        /// </param>
        /// <returns name="surface">Swept surface</returns>
        public static Surface BySweep2Rails(Curve path, Curve guideRail, Curve profile)
        {
            return Wrap(HostFactory.Factory.SurfaceBySweep2Rails(Curve.Unwrap(path), Curve.Unwrap(guideRail), Curve.Unwrap(profile)));
        }

        /// <summary>
        /// Revolves a profile about an axis
        /// </summary>
        /// <param name="profile">The profile of the surface which is either a closed planar curve profile or
        /// it is a curve profile that lies in a plane that contains the axis.</param>
        /// <param name="axisOrigin">The point of origin of revolve axis</param>
        /// <param name="axisDirection">The axis direction of revolve axis</param>
        /// <param name="startAngle">The start angle of the revolve surface.
        /// The parameter value should be in interval (-360 degrees, 360 degrees).
        /// Default value is 0.</param>
        /// <param name="sweepAngle">The angle of sweep of the revolve surface.
        /// Angle goes from startAngle to startAngle + sweepAngle.
        /// The parameter value should be in interval (0, 360 degrees].
        /// Default value is 180.</param>
        /// <returns name="surface">Surface that is created from lofting profiles</returns>
        public static Surface ByRevolve(
            Curve profile,
            [DefaultArgument("Autodesk.DesignScript.Geometry.Point.ByCoordinates(0, 0, 0)")]
            Point axisOrigin,
            [DefaultArgument("Autodesk.DesignScript.Geometry.Vector.ByCoordinates(0, 0, 1)")]
            Vector axisDirection,
            double startAngle = 0.0, double sweepAngle = 180.0)
        {
            return Wrap(HostFactory.Factory.SurfaceByRevolve(Curve.Unwrap(profile), Point.Unwrap(axisOrigin), Vector.Unwrap(axisDirection), startAngle, sweepAngle));
        }

        /// <summary>
        /// Creates a planar from a given closed curve.
        /// </summary>
        /// <param name="closedCurve"> A closed curve.</param>
        /// <returns name="surface"> A planar surface created from the input curve.</returns>
        public static Surface ByPatch(Curve closedCurve)
        {
            return Wrap(HostFactory.Factory.SurfaceByPatch(Curve.Unwrap(closedCurve)));
        }

        internal ISurfaceEntity SurfaceEntity
        {
            get { return HostImpl as ISurfaceEntity; }
        }

        /// <summary>
        /// The area of the surface.
        /// </summary>
        [Scaling(Scaling.ScalingDimensionEnum.Area)]
        public virtual double Area
        {
            get
            {
                return this.SurfaceEntity.Area * System.Math.Pow(DesignScriptEntity.scaleFactor, 2.0);
            }
        }
        /// <summary>
        /// The Perimeter of a surface
        /// </summary>
        [Scaling(Scaling.ScalingDimensionEnum.Length)]
        public virtual double Perimeter
        {
            get
            {
                return this.SurfaceEntity.Perimeter * DesignScriptEntity.scaleFactor;
            }
        }
        /// <summary>
        /// Flag indicating whether the surface is closed in U parameteric direction.
        /// </summary>
        public bool ClosedInU
        {
            get { return this.SurfaceEntity.ClosedInU; }
        }
        /// <summary>
        /// Flag indicating whether the surface is closed in V parameteric direction.
        /// </summary>
        public bool ClosedInV
        {
            get { return this.SurfaceEntity.ClosedInV; }
        }
        /// <summary>
        /// Returns true if the surface is split in the U or V direction.
        /// If it is, it must be closed smoothly where the split occurs (i.e. edges of the surface
        /// must have no discontinuities in the input direction)
        /// </summary>
        public bool Closed
        {
            get { return this.SurfaceEntity.Closed; }
        }
        /// <summary>
        /// Computes the difference between this surface and a solid object.
        /// </summary>
        /// <param name="trimmingEntity">
        /// A solid object to difference the surface with.
        /// </param>
        /// <returns name="geometry">
        /// The result of Boolean operation as Ruled &amp; Scanned geometry
        /// </returns>
        public Geometry[] SubtractFrom(Solid trimmingEntity)
        {
            return Geometry.Wrap(this.SurfaceEntity.SubtractFrom(Solid.Unwrap(trimmingEntity)));
        }

        /// <summary>
        /// Difference this geometry with one or multiple other geometries.
        /// The result may return multiple surfaces if it is split
        /// </summary>
        /// <param name="others"> Other geometries for boolean operation.</param>
        /// <returns name="surface"> The shape of this surface and its Colliding other geometries. </returns>
        public Surface Difference(IEnumerable<Surface> others)
        {
            return Wrap(this.SurfaceEntity.Difference(Unwrap(others)));
        }


        /// <summary>
        /// Returns UV parameters of a point on the surface.
        /// </summary>
        /// <param name="point">
        /// Point on the surface.
        /// </param>
        /// <returns name="uvs"> UV parameters </returns>
        public UV UVParameterAtPoint(Point point)
        {
            return UV.Wrap(SurfaceEntity.UVParameterAtPoint(Point.Unwrap(point)));
        }


        /// <summary>
        /// Trim the surface with edge loops
        /// </summary>
        /// <param name="loops">Loops that form boundary</param>

        /// <returns name="surface">The trimmed surface by edge loops</returns>
        [IsObsolete("surface_trimwithedgeloops_deprecated", typeof(Properties.Resources))]
        [Obsolete("This method is deprecated and will be removed in a future Dynamo release. Use Surface.TrimWithEdgeLoops(PolyCurve[] loops, double tolerance) instead.")]
        [IsVisibleInDynamoLibrary(false)]
        public Surface TrimWithEdgeLoops(IEnumerable<PolyCurve> loops)
        {
            return Wrap(SurfaceEntity.TrimWithEdgeLoops(PolyCurve.Unwrap(loops)));
        }

        /// <summary>
        /// Trim the surface with edge loops
        /// </summary>
        /// <param name="loops">Loops that form boundary</param>
        /// <param name="tolerance">Tolerance to be used. Default value is 0</param>
        /// <returns name="surface">The trimmed surface by edge loops</returns>
        public Surface TrimWithEdgeLoops(IEnumerable<PolyCurve> loops, [Scaling(Scaling.ScalingDimensionEnum.Length)] double tolerance = 0.0)
        {
            DesignScriptEntity.CheckArgsForAsmExtents(new List<double>() { tolerance });
            tolerance = tolerance / scaleFactor;
            return Wrap(this.SurfaceEntity.TrimWithEdgeLoops(PolyCurve.Unwrap(loops), tolerance));
        }

        /// <summary>
        /// The normal vector of the surface at given point
        /// </summary>
        /// <param name="point">point on surface</param>
        /// <returns name="normal">normal vector</returns>
        [Scaling(Scaling.ScalingDimensionEnum.Vector)]
        public Vector NormalAtPoint(Point point)
        {
            return Vector.Wrap(SurfaceEntity.NormalAtPoint(Point.Unwrap(point)).Scale(1.0/DesignScriptEntity.scaleFactor));
        }

        /// <summary>
        /// Creates a NURBS surface representation .
        /// </summary>
        /// <returns name="nurbs_surface">The NURBS surface representation.</returns>
        [Obsolete("This method is deprecated and will be removed in a future version of Dynamo. Use ToNurbsSurface(bool limitSurface) instead.")]
        [IsObsolete("surface_tonurbs_deprecated", typeof(Properties.Resources))]
        [IsVisibleInDynamoLibrary(false)]
        public NurbsSurface ToNurbsSurface()
        {
            return NurbsSurface.Wrap(this.SurfaceEntity.ToNurbsSurface());
        }

        /// <summary>
        /// Creates a NURBS surface representation .
        /// </summary>
        /// <param name="limitSurface" default="true">Whether or not the nurbs representation should be limited to the realm of the surface, or if it should be made periodic.</param>
        /// <returns name="nurbs_surface">The NURBS surface representation.</returns>
        public NurbsSurface ToNurbsSurface(bool limitSurface = true)
        {
            return NurbsSurface.Wrap(this.SurfaceEntity.ToNurbsSurface(limitSurface));
        }

        /// <summary>
        /// Approximate a surface by creating a fit to 3D data within a given
        /// tolerance. A close approximation results in more spans - 4x4 minimum.
        /// A fit within 0.1 tolerance is equal to approx 40x40 spans in U,V
        /// </summary>
        /// <param name="tolerance">tolerance</param>
        /// <returns name="nurbsSurface">NURBS Surface approx</returns>
        public NurbsSurface ApproximateWithTolerance([Scaling(Scaling.ScalingDimensionEnum.Length)]double tolerance = 0.001)
        {
            DesignScriptEntity.CheckArgsForAsmExtents(new List<double>() { tolerance });
            tolerance = tolerance / scaleFactor;
            return NurbsSurface.Wrap(this.SurfaceEntity.ApproximateWithTolerance(tolerance));
        }

        /// <summary>
        /// Thicken a surface in the direction of its normal in solid modeling space
        /// </summary>
        /// <param name="thickness">Thickness</param>
        /// <returns name="Solid"> Solid representation of thickened surface</returns>
        public Solid Thicken([Scaling(Scaling.ScalingDimensionEnum.Length)]double thickness = 1.0)
        {
            DesignScriptEntity.CheckArgsForAsmExtents(new List<double>() { thickness });
            thickness = thickness / scaleFactor;
            return Solid.Wrap(this.SurfaceEntity.Thicken(thickness));
        }
        /// <summary>
        /// Thicken surface bidirectionally or unidirectionally
        /// </summary>
        /// <param name="thickness">Thickness</param>
        /// <param name="both_sides">Surface is thickened in both normal and opposite normal directions</param>
        /// <returns name="Solid"> Solid representation of thickened surface</returns>
        public Solid Thicken([Scaling(Scaling.ScalingDimensionEnum.Length)]double thickness = 1.0, bool both_sides = true)
        {
            DesignScriptEntity.CheckArgsForAsmExtents(new List<double>() { thickness });
            thickness = thickness / scaleFactor;
            return Solid.Wrap(this.SurfaceEntity.Thicken(thickness, both_sides));
        }

        /// <summary>
        /// The Offset surface at a certain distance
        /// </summary>
        /// <param name="distance">distance along surface normal</param>
        /// <returns name="Surface"> Offset surface</returns>
        public Surface Offset([Scaling(Scaling.ScalingDimensionEnum.Length)]double distance = 1.0)
        {
            DesignScriptEntity.CheckArgsForAsmExtents(new List<double>() { distance });
            distance = distance / scaleFactor;
            return Wrap(this.SurfaceEntity.Offset(distance));
        }

        /// <summary>
        /// The surface Curvature at a given point.
        /// </summary>
        /// <param name="u">u parameter</param>
        /// <param name="v">v parameter</param>
        /// <returns name="coordinates">coordinate system containing surface curvature directions and radii</returns>
        public CoordinateSystem CurvatureAtParameter(double u = 0.0, double v = 0.0)
        {
            return CoordinateSystem.Wrap(this.SurfaceEntity.CurvatureAtParameter(u, v));
        }

        /// <summary>
        /// The Frenet frame at a given point
        /// </summary>
        /// <param name="u">u parameter</param>
        /// <param name="v">v parameter</param>
        /// <returns name="coordinates">coordinate system containing the tangent, normal and cross product at the given point</returns>
        public CoordinateSystem CoordinateSystemAtParameter(double u = 0.0, double v = 0.0)
        {
            return CoordinateSystem.Wrap(SurfaceEntity.CoordinateSystemAtParameter(u, v));
        }

        /// <summary>
        /// Gets the partial derivative surfaces of the surface
        /// </summary>
        /// <param name="u">u parameter</param>
        /// <param name="v">v parameter</param>
        /// <returns name="vector">vector containing the partial derivative curves</returns>
        [Scaling(Scaling.ScalingDimensionEnum.Vector)]
        public Vector TangentAtUParameter(double u = 0.0, double v = 0.0)
        {
            return Vector.Wrap(this.SurfaceEntity.TangentAtUParameter(u, v).Scale(1.0/DesignScriptEntity.scaleFactor));
        }

        /// <summary>
        /// Gets the partial derivative surfaces of the surface
        /// </summary>
        /// <param name="u">u parameter</param>
        /// <param name="v">v parameter</param>
        /// <returns name="vector">vector containing the partial derivative curves</returns>
        [Scaling(Scaling.ScalingDimensionEnum.Vector)]
        public Vector TangentAtVParameter(double u = 0.0, double v = 0.0)
        {
            return Vector.Wrap(this.SurfaceEntity.TangentAtVParameter(u, v).Scale(1.0/DesignScriptEntity.scaleFactor));
        }

        /// <summary>
        /// The surface normal at a certain u and v parameter values. The normal is the cross product of the partial derivatives at the u and v parameters
        /// </summary>
        /// <param name="u">u parameter</param>
        /// <param name="v">v parameter</param>
        /// <returns name="vector">vector normal to the surface</returns>
        [Scaling(Scaling.ScalingDimensionEnum.Vector)]
        public Vector NormalAtParameter(double u = 0.0, double v = 0.0)
        {
            return Vector.Wrap(this.SurfaceEntity.NormalAtParameter(u, v).Scale(1.0/DesignScriptEntity.scaleFactor));
        }

        /// <summary>
        /// Gets the partial derivative of this surface at the given parameter.
        /// </summary>
        /// <param name="u">u parameter</param>
        /// <param name="v">v parameter</param>
        /// <returns name="vector">vector containing the partial derivative vectors, order v -> u</returns>
        public Vector[] DerivativesAtParameter(double u = 0.0, double v = 0.0)
        {
            return Vector.Wrap(this.SurfaceEntity.DerivativesAtParameter(u, v));
        }

        /// <summary>
        /// The Guassian Curvature at a given point on the surface. Guassian Curvature is a intrinsic property of the 
        /// surface that gives the product of the normal curvatures at that point measuring how "curved" a surface is.
        /// Positive curvature implies a spherical curvature towards the normal (a bowl), while negative indicates a hyperbolic curvature away from the normal (a saddle or pringle).
        /// </summary>
        /// <param name="u">u parameter</param>
        /// <param name="v">v parameter</param>
        /// <returns name="curvature">Gaussian Curvature</returns>
        public double GaussianCurvatureAtParameter(double u = 0.0, double v = 0.0)
        {
            return this.SurfaceEntity.GaussianCurvatureAtParameter(u, v);
        }

        /// <summary>
        /// The Principal Curvatures at a given point. Principle curvatures specify the maximum and minimum value of curvatures at any given point.
        /// </summary>
        /// <param name="u">u parameter</param>
        /// <param name="v">v parameter</param>
        /// <returns name="curvatures">Principal Curvatures</returns>
        public double[] PrincipalCurvaturesAtParameter(double u = 0.0, double v = 0.0)
        {
            return this.SurfaceEntity.PrincipalCurvaturesAtParameter(u, v);
        }

        /// <summary>
        /// The Principal Curvature Directions at a given point. The directions are orthogonal to each other and unit vectors.
        /// </summary>
        /// <param name="u">u parameter</param>
        /// <param name="v">v parameter</param>
        /// <returns name="directions">Principal Curvature Directions</returns>
        [Scaling(Scaling.ScalingDimensionEnum.Vector)]
        public Vector[] PrincipalDirectionsAtParameter(double u = 0.0, double v = 0.0)
        {
            return Vector.Wrap(this.SurfaceEntity.PrincipalDirectionsAtParameter(u, v).Select(x => x.Scale(1.0 / DesignScriptEntity.scaleFactor)).ToArray());
        }

        /// <summary>
        /// Evaluates the surface at paramater (u,v)
        /// </summary>
        /// <param name="u">u parameter</param>
        /// <param name="v">v parameter</param>
        /// <returns name="point">point</returns>
        public Point PointAtParameter(double u = 0.0, double v = 0.0)
        {
            return Point.Wrap(this.SurfaceEntity.PointAtParameter(u, v));
        }

        /// <summary>
        /// Gets the curves corresponding to perimeter of the surface
        /// </summary>
        /// <returns name="curves">perimeter curves</returns>
        public Curve[] PerimeterCurves()
        {
            return Curve.Wrap(this.SurfaceEntity.PerimeterCurves());
        }

        /// <summary>
        /// Gets the isoline for surface at parameter and for U or V
        /// </summary>
        /// <param name="isoDirection">The direction of the isoline. 0 indicates u direction, 1 indicates v direction</param>
        /// <param name="parameter">The parameter at which the isoline is computed</param>
        /// <returns name="curve">The isoline curve</returns>
        public Curve GetIsoline(int isoDirection = 0, double parameter = 0.0)
        {
            return Curve.Wrap(this.SurfaceEntity.GetIsoline(isoDirection, parameter));
        }

        /// <summary>
        /// The surface with its normals flipped
        /// </summary>
        /// <returns name="Surface">Flipped normal surface</returns>
        public Surface FlipNormalDirection()
        {
            return Wrap(this.SurfaceEntity.FlipNormalDirection());
        }

        /// <summary>
        /// Join to other surface objects making them coincide with each other.
        /// </summary>
        /// <param name="otherSurfaces">Other surface.</param>
        /// <returns name="joinedSurface"> The result of joint surface. It create a new surface that is coincident. </returns>
        [IsObsolete("surface_joinarr_deprecated", typeof(Properties.Resources))]
        [Obsolete("This method is deprecated and will be removed in a future version of Dynamo. Use PolySurface.ByJoinedSurfaces node instead.")]
        [IsVisibleInDynamoLibrary(false)]
        public PolySurface Join(IEnumerable<Surface> otherSurfaces)
        {
            return PolySurface.Wrap(this.SurfaceEntity.Join(Unwrap(otherSurfaces)));
        }

        /// <summary>
        /// Projects the geometry input provided towards an instance of surface in a specified direction
        /// </summary>
        /// <param name="geometryToProject">Geometry to be projected. Should be either Point, Line or Curve.</param>
        /// <param name="projectionDirection">Direction vector to project on.</param>
        /// <returns>Projected Geometry.</returns>
        public Geometry[] ProjectInputOnto(Geometry geometryToProject, Vector projectionDirection)
        {
            return Geometry.Wrap(this.SurfaceEntity.ProjectInputOnto(Geometry.Unwrap(geometryToProject), Vector.Unwrap(projectionDirection)));
        }

        public Geometry Repair()
        {
            return Geometry.Wrap(this.SurfaceEntity.Repair(), null);
        }
    }
}
