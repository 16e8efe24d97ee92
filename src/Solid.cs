/*
 * Wraps a host solid entity. Static constructors build solids by joining surfaces, lofting, ruled
 * lofting, sweeping, two-rail sweeping, revolving or uniting, and instance methods run booleans,
 * shelling, filleting, chamfering, projection, separation and repair. Every call unwraps its
 * wrapper arguments to host entities, calls either the host factory or the host solid behind
 * SolidEntity, and wraps the result again. Length inputs are divided by the shared scale factor
 * before the host call, while area and volume results are multiplied by its square and cube, so
 * values stay in user units.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using Autodesk.DesignScript.Interfaces;
using Autodesk.DesignScript.Geometry;
using Autodesk.DesignScript.Runtime;
using System.Dynamic;

namespace Autodesk.DesignScript.Geometry
{
    /// <summary>
    /// Solid is a enclosed region
    /// </summary>
    /// <version>0.8.0</version>
    public class Solid : Topology
    {
        /// <summary>
        /// Passes the host to Topology, so vertices, edges and faces are read from the same host
        /// object.
        /// </summary>
        internal Solid(ISolidEntity host) : base(host)
        {
        }

        public override string ToString()
        {
            // Prints a fixed label with no measured values, unlike Rectangle.
            return "Solid";
        }


        internal static void InitType()
        {
            // Registers the constructor for hosts of this interface type so that generic wrapping
            // can produce a Solid.
            RegisterHostType(typeof (ISolidEntity), host => new Solid(host as ISolidEntity));
        }

        internal static Solid Wrap(ISolidEntity host)
        {
            // Delegates to the two-argument base Wrap and then casts with `as`, so a null host, or
            // a wrapper of another type, gives null.
            return Wrap(host, null) as Solid;
        }

        internal static Solid[] Wrap(ISolidEntity[] hosts)
        {
            // Element-wise through the single-host overload; a null array throws from Select.
            return hosts.Select(x => Wrap(x)).ToArray();
        }

        internal static Solid[][] Wrap(ISolidEntity[][] hosts)
        {
            return hosts.Select(x => Wrap(x)).ToArray();
        }

        internal static ISolidEntity[][] Unwrap(Solid[][] o)
        {
           return o.Select(x => Unwrap(x)).ToArray();
        }

        internal static ISolidEntity[] Unwrap(Solid[] o)
        {
           return o.Select(x => Unwrap(x)).ToArray();
        }

        internal static ISolidEntity[] Unwrap(IEnumerable<Solid> o)
        {
            return o.Select(x => Unwrap(x)).ToArray();
        }

        internal static ISolidEntity Unwrap(Solid o)
        {
            // Requires a non-null wrapper; the result is null if the host is not a solid entity.
            return o.SolidEntity;
        }

        #region static constructors

        /// <summary>
        /// Constructs a solid using the collection of surfaces (faces).
        /// </summary>
        /// <param name="facesOfSolid">The faces (surfaces) of solid.</param>
        /// <returns>Solid constructed</returns>
        /// <search>solidbyjoinedsurfaces</search>
        public static Solid ByJoinedSurfaces(IEnumerable<Surface> facesOfSolid)
        {
            // Unwraps each surface to its host entity and lets the factory join them; nothing is
            // scaled because no lengths are passed.
            return Wrap(HostFactory.Factory.SolidByJoinedSurfaces(Surface.Unwrap(facesOfSolid)));
        }

        /// <summary>
        /// Construct a solid by lofting . The first and last curves can either be points or closed curves.  
        /// </summary>
        /// <param name="crossSections">collection of open or closed curves used for lofting.</param>
        /// <returns>Solid</returns>
        public static Solid ByLoft(IEnumerable<Curve> crossSections)
        {
            // Passes no guide curves; the two-argument overload sends guides as well.
            return Wrap(HostFactory.Factory.SolidByLoft(Curve.Unwrap(crossSections)));
        }

        /// <summary>
        /// Construct a solid by lofting multiple cross sections and optional user defined guides.
        /// The first and last curves can either be points or closed curves.  
        /// </summary>
        /// <param name="crossSections">Collection of open or closed curves used to loft a solid.</param>
        /// <param name="guideCurves">Collection of optional curves to guide the loft profile.</param>
        /// <returns>Solid</returns>
        /// <search>solidbyloft</search>
        public static Solid ByLoft(IEnumerable<Curve> crossSections, IEnumerable<Curve> guideCurves)
        {
            // Cross sections and guides are unwrapped separately and passed to one factory call.
            return Wrap(HostFactory.Factory.SolidByLoft(Curve.Unwrap(crossSections), Curve.Unwrap(guideCurves)));
        }

        /// <summary>
        /// Construct a solid by lofting multiple cross sections and optional user defined guides. The first and 
        /// last curves can either be points or closed curves. Unlike Solid.ByLoft() this method constructs a ruled 
        /// based lofting surface (no B-Spline smoothing). The component curves of each cross section are guaranteed
        /// to form ruled loft faces between them, and arbitrary guide curves are not supported.
        /// </summary>
        /// <param name="crossSections">Collection of polycurves used to ruled loft a solid.</param>
        /// <param name="checkAndRepair">If the lofting fails on a topological error and checkAndRepair flag is true, 
        ///     the curve geometry of each cross section will be linearly interpolated, and the lofting will be attempted again.
        ///     This option will only work on linear polycurves (defined using PolyCurve.ByPoints()) or standalone closed line segments
        ///     (defined using Rectangle.ByCornerPoints()).</param>
        /// <returns>Solid</returns>
        /// <search>solidlinearloft</search>
        public static Solid ByRuledLoft(IEnumerable<PolyCurve> crossSections, bool checkAndRepair = true)
        {
            // The checkAndRepair flag goes to the host unchanged, so any retry after interpolation
            // happens inside the factory rather than in this method.
            return Wrap(HostFactory.Factory.SolidByRuledLoft(PolyCurve.Unwrap(crossSections), checkAndRepair));
        }

        /// <summary>
        /// Construct a solid by sweeping a planar curve along path curve.
        /// </summary>
        /// <param name="profile">The open or closed planar profile to sweep.</param>
        /// <param name="path">The path to sweep along. The path must not intersect the plane of the profile curve.</param>
        /// <returns>Solid constructed</returns>
        [IsVisibleInDynamoLibrary(false)]
        [IsObsolete("solid_bysweep_deprecated", typeof(Properties.Resources))]
        [Obsolete("This method is deprecated and will be removed in a future version of Dynamo. Use SolidBySweep(ICurveEntity profile, ICurveEntity path, bool cutEndOff) instead")]
        public static Solid BySweep(Curve profile, Curve path)
        {
            // Hidden from the library and marked obsolete; calls the factory overload that takes
            // no cutEndOff value.
            return Wrap(HostFactory.Factory.SolidBySweep(Curve.Unwrap(profile), Curve.Unwrap(path)));
        }

        /// <summary>
        /// Construct a solid by sweeping a planar curve along path curve.
        /// </summary>
        /// <param name="profile">The open or closed planar profile to sweep.</param>
        /// <param name="path">The path to sweep along. The path must not intersect the plane of the profile curve.</param>
        /// <returns>Solid constructed</returns>
        public static Solid BySweep(Curve profile, Curve path, bool cutEndOff = false)
        {
            // Passes cutEndOff straight to the host; it defaults to false when omitted.
            return Wrap(HostFactory.Factory.SolidBySweep(Curve.Unwrap(profile), Curve.Unwrap(path), cutEndOff));
        }

        /// <summary>
        /// Construct a solid representing a blend solid by blending
        /// an initial profile curve to a guide rail, terminating at a
        /// profile plane along a spine curve.
        /// </summary>
        public static Solid BySweep2Rails(Curve path, Curve guideRail, Curve profile)
        {
            // The arguments reach the host in the order path, guide rail, profile, which matches
            // this method's parameter order.
            return Wrap(HostFactory.Factory.SolidBySweep2Rails(Curve.Unwrap(path), Curve.Unwrap(guideRail), Curve.Unwrap(profile)));
        }

        /// <summary>
        /// Sweeps a profile curve around an axis within a specified angle and creates a Solid.
        /// </summary>
        /// <param name="profile">The profile to sweep around the axis.</param>
        /// <param name="axisOrigin">The origin of revolution.</param>
        /// <param name="axisDirection">The direction of revolution.</param>
        /// <param name="startAngle">The angle in degrees from where the sweep is initiated with respect to the profile curve.</param>
        /// <param name="sweepAngle">The angle in degrees with respect to the startAngle through which the profile is swept.</param>
        /// <returns>The newly created Solid.</returns>
        public static Solid ByRevolve(Curve profile, [DefaultArgument("Autodesk.DesignScript.Geometry.Point.ByCoordinates(0, 0, 0)")]Point axisOrigin, [DefaultArgument("Autodesk.DesignScript.Geometry.Vector.ByCoordinates(0, 0, 1)")]Vector axisDirection, double startAngle = 0, double sweepAngle = 180)
        {
            // Angles are in degrees and are not divided by the scale factor because they are not
            // lengths. With the defaults, the profile turns 180 degrees about the world Z axis
            // through the origin.
            return Wrap(HostFactory.Factory.SolidByRevolve(Curve.Unwrap(profile), Point.Unwrap(axisOrigin), Vector.Unwrap(axisDirection), startAngle, sweepAngle));
        }

        /// <summary>
        /// Construct a new solid by the union of multiple overlapping solids.
        /// </summary>
        /// <param name="solids">Collection of solids.</param>
        /// <returns>Solid that is the union of the existing solids.</returns>
        /// <search>unionsolids</search>
        public static Solid ByUnion(IEnumerable<Solid> solids)
        {
            // Unwraps the whole collection and lets the factory unite it in a single call.
            return Wrap(HostFactory.Factory.SolidByUnion(Solid.Unwrap(solids)));
        }

        #endregion

        /// <summary>
        /// The `as` cast gives null when HostImpl is not a solid entity, and every instance member
        /// below would then throw.
        /// </summary>
        internal ISolidEntity SolidEntity { get { return HostImpl as ISolidEntity; } }

        #region properties

        /// <summary>
        /// The area value of the solid.
        /// </summary>
        [Scaling(Scaling.ScalingDimensionEnum.Area)]
        public double Area
        {
            // Area scales with the square of the factor: a host area of 3 with a factor of 10
            // reports 3 × 100 = 300.
            get { return SolidEntity.Area * Math.Pow(DesignScriptEntity.scaleFactor, 2.0); }
        }

        /// <summary>
        /// The volume of the solid
        /// </summary>
        [Scaling(Scaling.ScalingDimensionEnum.Volume)]
        public double Volume
        {
            // Volume scales with the cube of the factor: a host volume of 2 with a factor of 10
            // reports 2 × 1000 = 2000.
            get { return SolidEntity.Volume * Math.Pow(DesignScriptEntity.scaleFactor, 3.0); }
        }

        #endregion

        #region public methods

        /// <summary>
        /// Returns a point at the center of the solid
        /// </summary>
        /// <returns>Point</returns>
        public Point Centroid()
        {
            // The host centroid is wrapped as it is; no scale factor is applied in this method.
            return Point.Wrap(SolidEntity.Centroid());
        }

        /// <summary>
        /// Returns a Solid that is the union of this and another Solid
        /// </summary>
        public Solid Union(Solid solid)
        {
            // The argument goes through the single-solid Unwrap, which dereferences it, so it must
            // not be null.
            return Wrap(SolidEntity.Union(Unwrap(solid)));
        }

        /// <summary>
        /// Returns a Solid that is the difference from this and another Solid
        /// </summary>
        public Solid Difference(Solid other)
        {
            // The result goes through Wrap, so a host result that is not a solid comes back as
            // null.
            return Wrap(SolidEntity.Difference(Unwrap(other)));
        }

        /// <summary>
        /// Difference from another list of solids, the result will include all solids
        /// that survived the operation, solids that are completely overlapped will be
        /// removed and will not be included in the result.
        /// </summary>
        public Solid DifferenceAll(IEnumerable<Solid> others)
        {
            // Uses the IEnumerable overload of Unwrap, so the other solids are collected into an
            // array before the single host call.
            return Wrap(SolidEntity.DifferenceAll(Unwrap(others)));
        }

        /// <summary>
        /// Make thin shell solid from existing solid.
        /// </summary>
        /// <param name="internalFaceThickness">Internal face thickness</param>
        /// <param name="externalFaceThickness">External face thickness. Default value is 1.</param>
        public Solid ThinShell([Scaling(Scaling.ScalingDimensionEnum.Length)]double internalFaceThickness = 1, [Scaling(Scaling.ScalingDimensionEnum.Length)]double externalFaceThickness = 1)
        {
            // Both thicknesses are checked in user units before they are divided.
            DesignScriptEntity.CheckArgsForAsmExtents(new List<double>{internalFaceThickness, externalFaceThickness});

            // With a scale factor of 10, the default thicknesses of 1 and 1 reach the host as 0.1
            // each.
            internalFaceThickness /= DesignScriptEntity.scaleFactor;
            externalFaceThickness /= DesignScriptEntity.scaleFactor;

            return Wrap(SolidEntity.ThinShell(internalFaceThickness, externalFaceThickness));
        }


        /// <summary>
        /// Project (imprint) a geometry onto solid's surfaces, projection direction will be normal to solid surfaces
        /// </summary>
        /// <param name="geometryToProject">geometry object to be projected</param>
        /// <param name="projectDirection">projection direction</param>

        public Geometry[] ProjectInputOnto(Geometry geometryToProject, Vector projectDirection)
        {
            // Neither the geometry nor the direction is rescaled; the host returns an array that
            // Geometry.Wrap turns back into wrappers.
            return Geometry.Wrap(SolidEntity.ProjectInputOnto(Geometry.Unwrap(geometryToProject), Vector.Unwrap(projectDirection)));
        }

        /// <summary>
        /// Fillet edges of a solid, certain edges won't support fillet operation and they will be ignored
        /// </summary>
        /// <param name="edges">edges subject to round</param>
        /// <param name="radius">radius of fillet</param>
        public Solid Fillet(IEnumerable<Edge> edges, [Scaling(Scaling.ScalingDimensionEnum.Length)]double radius)
        {
            // The radius is checked first and then scaled: a radius of 5 with a factor of 10
            // reaches the host as 0.5.
            DesignScriptEntity.CheckArgsForAsmExtents(new List<double>{radius});

            radius /= DesignScriptEntity.scaleFactor;

            // Edges are unwrapped as a batch and filleted in one host call; the host decides which
            // edges are skipped.
            return Wrap(SolidEntity.Fillet(Edge.Unwrap(edges), radius));
        }

        /// <summary>
        /// Chamfer edges of a solid, certain edges won't support chamfer operation and they will be ignored
        /// </summary>
        /// <param name="edges">edges subject to chamfer</param>
        /// <param name="offset">distance between solid surface and new chamfer surface</param>
        public Solid Chamfer(IEnumerable<Edge> edges, [Scaling(Scaling.ScalingDimensionEnum.Length)]double offset)
        {
            DesignScriptEntity.CheckArgsForAsmExtents(new List<double>{offset});

            // Scaled the same way as the fillet radius, so an offset of 5 with a factor of 10
            // reaches the host as 0.5.
            offset /= DesignScriptEntity.scaleFactor;

            return Wrap(SolidEntity.Chamfer(Edge.Unwrap(edges), offset));
        }

        /// <summary>
        /// Remove overlapping segments of the solids, and return the remaining parts as an array of solids
        /// </summary>
        [AllowRankReduction]
        public Solid[] Separate()
        {
            // Wraps the host array through the array overload of Wrap, one wrapper per separated
            // part.
            return Wrap(SolidEntity.Separate());
        }

        /// <summary>
        /// Repair any face subsets or shells that do not conform to the topological requirements of valid Brep.
        /// Each subset or shell that conforms to the validity criteria is kept in the final result. If no subsets 
        /// or shells conform to the requirements for a valid solid, then this solid will be reconstructed from its 
        /// faces to make a valid solid, with a bigger region enclosed.
        /// </summary>
        /// <returns>A valid Solid is reconstructed if there are open edges. Otherwise a compound of surfaces, 
        /// or a compound of solids are reconstructed (including possibly an empty compound) will be returned.</returns>
        public Geometry Repair()
        {
            // Calls the two-argument Geometry.Wrap instead of Solid.Wrap because the repaired
            // result may be a compound of surfaces or of solids rather than a solid.
            return Geometry.Wrap(SolidEntity.Repair(), null);
        }
        #endregion
    }
}
