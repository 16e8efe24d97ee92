/*
 * Provides ellipse, elliptical arc and helix curves as thin wrappers over geometry-kernel entity
 * interfaces, each built by static factory methods that call HostFactory.Factory and wrap the
 * entity it returns. Distance arguments go through a fixed sequence: CheckArgsForAsmExtents tests
 * the user-unit values, each is divided by DesignScriptEntity.scaleFactor into kernel units, and
 * only then is the kernel called. Each class registers its constructor for its entity interface
 * through InitType, and uses paired Wrap and Unwrap helpers to move single objects, arrays and
 * jagged arrays across the boundary. Properties query the held entity on every read rather than
 * caching, so ToString always reflects the entity's current values.
 */
using System.Collections;
using System.Collections.Generic;
using Autodesk.DesignScript.Interfaces;
using Autodesk.DesignScript.Runtime;
using System.Linq;
using System.Globalization;

namespace Autodesk.DesignScript.Geometry
{
    /// <summary>
    /// A geometric ellipse
    /// </summary>
    public class Ellipse : Curve
    {
        /// <summary>
        /// The host is handed to the Curve base, which exposes it as HostImpl; EllipseEntity casts
        /// it back to the ellipse interface.
        /// </summary>
        internal Ellipse(IEllipseEntity host) : base(host) { }

        /// <summary>
        /// Associates the ellipse interface type with a lambda that builds an Ellipse from a host,
        /// so code holding only a generic host of this type can produce the matching wrapper.
        /// </summary>
        internal static void InitType()
        {
            RegisterHostType(typeof(IEllipseEntity), (host) => new Ellipse(host as IEllipseEntity));
        }

        internal static Ellipse Wrap(IEllipseEntity host)
        {
            // A null entity maps to a null result rather than a wrapper around nothing, so a
            // factory call that yields no entity surfaces as null to the caller.
            if (host == null) return null;
            return new Ellipse(host);
        }

        internal static Ellipse[] Wrap(IEllipseEntity[] hosts)
        {
            // Maps element by element and keeps order and length; null entries become null
            // wrappers through the single-entity overload, while a null array makes Select throw.
            return hosts.Select(x => Wrap(x)).ToArray();
        }

        internal static Ellipse[][] Wrap(IEllipseEntity[][] hosts)
        {
            // Applies the one-dimensional overload to each row, so the jagged shape, including
            // rows of different lengths, is preserved.
            return hosts.Select(x => Wrap(x)).ToArray();
        }

        internal static IEllipseEntity[][] Unwrap(Ellipse[][] o)
        {
            return o.Select(x => Unwrap(x)).ToArray();
        }

        internal static IEllipseEntity[] Unwrap(Ellipse[] o)
        {
            return o.Select(x => Unwrap(x)).ToArray();
        }

        /// <summary>
        /// A null element makes the single-item Unwrap throw, because it dereferences the wrapper
        /// to reach its entity.
        /// </summary>
        internal static IEllipseEntity[] Unwrap(IEnumerable<Ellipse> o)
        {
            return o.Select(x => Unwrap(x)).ToArray();
        }

        internal static IEllipseEntity Unwrap(Ellipse o)
        {
            // Returns the entity through the cast property, so the result is null if the held host
            // is not an ellipse entity.
            return o.EllipseEntity;
        }

        public override string ToString()
        {
            // Every property here queries the entity and wraps a fresh Point or Vector, which is
            // then printed through its own ToString; Normal comes from the Curve base.
            return $"Ellipse(" +
                $"Normal = {Normal}, " +
                $"CenterPoint = {CenterPoint}, " +
                $"MajorAxis = {MajorAxis}, " +
                $"MinorAxis = {MinorAxis}" +
                $")";
        }

        #region CONSTRUCTORS
        /// <summary>
        /// Create an ellipse with given origin and radii
        /// </summary>
        /// <param name="origin">A point of origin</param>
        /// <param name="xAxisRadius">Radius along x axis</param>
        /// <param name="yAxisRadius">Radius along y axis</param>
        public static Ellipse ByOriginRadii(
            [DefaultArgument("Autodesk.DesignScript.Geometry.Point.ByCoordinates(0, 0, 0)")]
            Point origin,
            [Scaling(Scaling.ScalingDimensionEnum.Distance)]
            double xAxisRadius = 1.0,
            [Scaling(Scaling.ScalingDimensionEnum.Distance)]
            double yAxisRadius = 1.0
            )
        {
            // The extents check runs before the division, so the range is judged on the values the
            // user typed.
            DesignScriptEntity.CheckArgsForAsmExtents(new List<double>() { xAxisRadius, yAxisRadius });
            // Converts to kernel units; with a scaleFactor of 10, a radius of 5 reaches the kernel
            // as 0.5.
            xAxisRadius /= DesignScriptEntity.scaleFactor;
            yAxisRadius /= DesignScriptEntity.scaleFactor;

            // Wrap turns a null kernel result into a null Ellipse instead of throwing here.
            return Wrap(HostFactory.Factory.EllipseByOriginRadii(Point.Unwrap(origin), xAxisRadius, yAxisRadius));
        }

        /// <summary>
        /// Create an ellipse with given origin and two vectors corresponding 
        /// to x and y axis
        /// </summary>
        /// <param name="origin">Origin of ellipse</param>
        /// <param name="xAxisRadius">Vector along x axis</param>
        /// <param name="yAxisRadius">Vector along y axis</param>
        public static Ellipse ByOriginVectors(
            [DefaultArgument("Autodesk.DesignScript.Geometry.Point.ByCoordinates(0, 0, 0)")]
            Point origin,
            [DefaultArgument("Autodesk.DesignScript.Geometry.Vector.ByCoordinates(1, 0, 0)")]
            Vector xAxisRadius,
            [DefaultArgument("Autodesk.DesignScript.Geometry.Vector.ByCoordinates(0, 2, 0)")]
            Vector yAxisRadius
        )
        {
            // Unlike the radius overloads, the vectors get no extents check and no division by
            // scaleFactor; they reach the kernel as given. The defaults set an x vector of length
            // 1 and a y vector of length 2.
            return Wrap(HostFactory.Factory.EllipseByOriginVectors(Point.Unwrap(origin), Vector.Unwrap(xAxisRadius), Vector.Unwrap(yAxisRadius)));
        }

        /// <summary>
        /// Create an ellipse with given coordinate systems and radii
        /// </summary>
        /// <param name="origin">Coordinate system for an ellipse</param>
        /// <param name="xAxisRadius">Radius along x axis</param>
        /// <param name="yAxisRadius">Radius along y axis</param>
        public static Ellipse ByCoordinateSystemRadii(
            [DefaultArgument("Autodesk.DesignScript.Geometry.CoordinateSystem.ByOrigin(0, 0, 0)")]
            CoordinateSystem origin,
            [Scaling(Scaling.ScalingDimensionEnum.Distance)]
            double xAxisRadius = 1.0,
            [Scaling(Scaling.ScalingDimensionEnum.Distance)]
            double yAxisRadius = 1.0
            )
        {
            // Same check-then-scale order as ByOriginRadii; only the two radii are converted, and
            // the coordinate system passes through unchanged.
            DesignScriptEntity.CheckArgsForAsmExtents(new List<double>() { xAxisRadius, yAxisRadius });
            xAxisRadius /= DesignScriptEntity.scaleFactor;
            yAxisRadius /= DesignScriptEntity.scaleFactor;

            return Wrap(HostFactory.Factory.EllipseByCoordinateSystemRadii(CoordinateSystem.Unwrap(origin), xAxisRadius, yAxisRadius));
        }

        /// <summary>
        /// Create an ellipse with plane and radii
        /// </summary>
        /// <param name="plane">Plane containing ellipse</param>
        /// <param name="xAxisRadius">Radius along x axis</param>
        /// <param name="yAxisRadius">Radius along y radius</param>
        public static Ellipse ByPlaneRadii(
            [DefaultArgument("Autodesk.DesignScript.Geometry.Plane.XY()")]
            Plane plane,
            [Scaling(Scaling.ScalingDimensionEnum.Distance)]
            double xAxisRadius = 1.0,
            [Scaling(Scaling.ScalingDimensionEnum.Distance)]
            double yAxisRadius = 1.0
            )
        {
            // Same check-then-scale order as the other radius factories, with the plane passed
            // through unchanged.
            DesignScriptEntity.CheckArgsForAsmExtents(new List<double>() { xAxisRadius, yAxisRadius });
            xAxisRadius /= DesignScriptEntity.scaleFactor;
            yAxisRadius /= DesignScriptEntity.scaleFactor;

            return Wrap(HostFactory.Factory.EllipseByPlaneRadii(Plane.Unwrap(plane), xAxisRadius, yAxisRadius));
        }
        #endregion

        #region PROPERTIES
        /// <summary>
        /// The 'as' cast yields null if HostImpl holds another entity type, and each property below
        /// would then throw on access.
        /// </summary>
        internal IEllipseEntity EllipseEntity { get { return HostImpl as IEllipseEntity; } }

        /// <summary>
        /// Center point of the ellipse
        /// </summary>
        public Point CenterPoint 
        {
            // The point is wrapped as the kernel returns it, with no multiplication by
            // scaleFactor, and each read creates a new wrapper.
            get { return Point.Wrap(EllipseEntity.CenterPoint); } 
        }

        /// <summary>
        /// Axis along "x" direction.
        /// </summary>
        public Vector MajorAxis 
        { 
            // The axis vector comes straight from the entity with no scale conversion.
            get { return Vector.Wrap(EllipseEntity.MajorAxis); } 
        }

        /// <summary>
        /// Axis along "y" direction.
        /// </summary>
        public Vector MinorAxis 
        {
            get { return Vector.Wrap(EllipseEntity.MinorAxis); } 
        }
        #endregion
    }

    /// <summary>
    /// Geometry ellipse arc
    /// </summary>
    public class EllipseArc : Curve
    {
        /// <summary>
        /// Stores the arc entity in the Curve base; EllipseArcEntity reads it back as the arc
        /// interface.
        /// </summary>
        internal EllipseArc(IEllipseArcEntity host) : base(host) { }

        public override string ToString()
        {
            // The angles are formatted with the invariant culture and the shared print format, so
            // the decimal separator does not change with the machine's locale.
            return $"EllipseArc(" +
                $"Normal = {Normal}, " +
                $"CenterPoint = {CenterPoint}, " +
                $"MajorAxis = {MajorAxis}, " +
                $"MinorAxis = {MinorAxis}, " +
                $"StartAngle = {StartAngle.ToString(GeometryExtension.DoublePrintFormat, CultureInfo.InvariantCulture)}, " +
                $"SweepAngle = {SweepAngle.ToString(GeometryExtension.DoublePrintFormat, CultureInfo.InvariantCulture)}" +
                $")";
        }

        /// <summary>
        /// Registers the arc constructor for the arc interface type, in the same way as
        /// Ellipse.InitType.
        /// </summary>
        internal static void InitType()
        {
            RegisterHostType(typeof(IEllipseArcEntity), (host) => new EllipseArc(host as IEllipseArcEntity));
        }

        internal static EllipseArc Wrap(IEllipseArcEntity host)
        {
            // Null entity gives a null arc, matching Ellipse.Wrap.
            if (host == null) return null;
            return new EllipseArc(host);
        }

        internal static EllipseArc[] Wrap(IEllipseArcEntity[] hosts)
        {
            // Converts element by element through the single-entity overload, keeping nulls as
            // nulls.
            return hosts.Select(x => Wrap(x)).ToArray();
        }

        internal static EllipseArc[][] Wrap(IEllipseArcEntity[][] hosts)
        {
            // Converts each row with the one-dimensional overload, preserving the jagged shape.
            return hosts.Select(x => Wrap(x)).ToArray();
        }

        internal static IEllipseArcEntity[][] Unwrap(EllipseArc[][] o)
        {
            return o.Select(x => Unwrap(x)).ToArray();
        }

        internal static IEllipseArcEntity[] Unwrap(EllipseArc[] o)
        {
            return o.Select(x => Unwrap(x)).ToArray();
        }

        internal static IEllipseArcEntity[] Unwrap(IEnumerable<EllipseArc> o)
        {
            return o.Select(x => Unwrap(x)).ToArray();
        }

        internal static IEllipseArcEntity Unwrap(EllipseArc o)
        {
            // Throws on a null wrapper; returns null if the held host is not an arc entity.
            return o.EllipseArcEntity;
        }

        #region CONSTRUCTORS
        /// <summary>
        /// Create an elliptical arc with given plane, radii and angles
        /// </summary>
        /// <param name="plane">Plane containing arc</param>
        /// <param name="xRadius">Radius along local x direction</param>
        /// <param name="yRadius">Radius along local y direction</param>
        /// <param name="startAngle">Start angle of arc, angles are not periodic and thus range is from 0-360 in degrees</param>
        /// <param name="sweepAngle">Included angle of arc, angles are not periodic and thus range is from 0-360 in degrees</param>
        public static EllipseArc ByPlaneRadiiAngles(
            [DefaultArgument("Autodesk.DesignScript.Geometry.Plane.XY()")]
            Plane plane,
            [Scaling(Scaling.ScalingDimensionEnum.Distance)]
            double xRadius = 1.0,
            [Scaling(Scaling.ScalingDimensionEnum.Distance)]
            double yRadius = 1.0,
            double startAngle = 0.0,
            double sweepAngle = 180.0
            )
        {
            // Only the radii are range-checked and divided by scaleFactor; the angles are in
            // degrees and go to the kernel unchanged. The defaults, a start of 0 and a sweep of
            // 180, describe half of the ellipse.
            DesignScriptEntity.CheckArgsForAsmExtents(new List<double>() { xRadius, yRadius });
            xRadius /= DesignScriptEntity.scaleFactor;
            yRadius /= DesignScriptEntity.scaleFactor;

            return Wrap(HostFactory.Factory.EllipseArcByPlaneRadiiAngles(Plane.Unwrap(plane), xRadius, yRadius, startAngle, sweepAngle));
        }
        #endregion

        #region PROPERTIES
        /// <summary>
        /// Source for every arc property below; each of them reads the kernel entity on every call.
        /// </summary>
        internal IEllipseArcEntity EllipseArcEntity { get { return HostImpl as IEllipseArcEntity; } }

        /// <summary>
        /// Center point of the ellipse arc
        /// </summary>
        public Point CenterPoint { get { return Point.Wrap(EllipseArcEntity.CenterPoint); } }

        /// <summary>
        /// Axis along "x" direction.
        /// </summary>
        public Vector MajorAxis { get { return Vector.Wrap(EllipseArcEntity.MajorAxis); } }

        /// <summary>
        /// Axis along "y" direction.
        /// </summary>
        public Vector MinorAxis { get { return Vector.Wrap(EllipseArcEntity.MinorAxis); } }

        /// <summary>
        /// Arc start angle in degrees (0.0 &lt;= StartAngle &lt;= 360.0)
        /// </summary>
        public double StartAngle { get { return EllipseArcEntity.StartAngle; } }

        /// <summary>
        /// Arc included angle in degrees (0.0 &lt; SweepAngle &lt;= 360.0)
        /// </summary>
        public double SweepAngle { get { return EllipseArcEntity.SweepAngle; } }

        /// <summary>
        /// The ellipse arc's base plane.
        /// Projecting (by normal) any point of the ellipse arc onto its
        /// base plane leaves the point unchanged. 
        /// Note that the base plane does not necessarily pass through 
        /// the ellipse arc, nor is it located at the ellipse arc's center.
        /// </summary>
        public Plane Plane { get { return Autodesk.DesignScript.Geometry.Plane.Wrap(EllipseArcEntity.Plane); } }
        #endregion
    }

    /// <summary>
    /// Geometry helix
    /// </summary>
    public class Helix : Curve
    {
        /// <summary>
        /// Stores the helix entity in the Curve base; HelixEntity casts it back.
        /// </summary>
        internal Helix(IHelixEntity host) : base(host) { }

        public override string ToString()
        {
            // Pitch and Radius are already converted back to user units by their getters, so the
            // printed values match what ByAxis was given.
            return $"Helix(" +
                $"Angle = {Angle.ToString(GeometryExtension.DoublePrintFormat, CultureInfo.InvariantCulture)}, " +
                $"Pitch = {Pitch.ToString(GeometryExtension.DoublePrintFormat, CultureInfo.InvariantCulture)}, " +
                $"Radius = {Radius.ToString(GeometryExtension.DoublePrintFormat, CultureInfo.InvariantCulture)}, " +
                $"AxisDirection = {AxisDirection}, " +
                $"AxisPoint = {AxisPoint}" +
                $")";
        }

        /// <summary>
        /// Registers the helix constructor for the helix interface type, as the other InitType
        /// methods do.
        /// </summary>
        internal static void InitType()
        {
            RegisterHostType(typeof(IHelixEntity), (host) => new Helix(host as IHelixEntity));
        }

        internal static Helix Wrap(IHelixEntity host)
        {
            // Null entity gives a null helix, as in the other Wrap methods.
            if (host == null) return null;
            return new Helix(host);
        }

        internal static Helix[] Wrap(IHelixEntity[] hosts)
        {
            return hosts.Select(x => Wrap(x)).ToArray();
        }

        internal static Helix[][] Wrap(IHelixEntity[][] hosts)
        {
            return hosts.Select(x => Wrap(x)).ToArray();
        }

        internal static IHelixEntity[][] Unwrap(Helix[][] o)
        {
            return o.Select(x => Unwrap(x)).ToArray();
        }

        internal static IHelixEntity[] Unwrap(Helix[] o)
        {
            return o.Select(x => Unwrap(x)).ToArray();
        }

        internal static IHelixEntity[] Unwrap(IEnumerable<Helix> o)
        {
            return o.Select(x => Unwrap(x)).ToArray();
        }

        internal static IHelixEntity Unwrap(Helix o)
        {
            // Throws on a null wrapper and returns null if the host is not a helix entity.
            return o.HelixEntity;
        }

        #region CONSTRUCTORS
        /// <summary>
        /// Create a helix given axis point, axis, and starting point.
        /// </summary>
        public static Helix ByAxis(
            [DefaultArgument("Autodesk.DesignScript.Geometry.Point.ByCoordinates(0, 0, 0)")]
            Point axisPoint,
            [DefaultArgument("Autodesk.DesignScript.Geometry.Vector.ByCoordinates(0, 0, 1)")]
            Vector axisDirection,
            [DefaultArgument("Autodesk.DesignScript.Geometry.Point.ByCoordinates(1, 0, 0)")]
            Point startPoint,
            [Scaling(Scaling.ScalingDimensionEnum.Distance)]
            double pitch = 1.0,
            double angleTurns = 360)
        {
            // Only pitch is range-checked; angleTurns and the points are passed without any
            // extents check.
            DesignScriptEntity.CheckArgsForAsmExtents(new List<double>() { pitch });
            // With a scaleFactor of 10, a pitch of 20 reaches the kernel as 2.
            pitch /= DesignScriptEntity.scaleFactor;

            // Only pitch is converted here; the axis point, direction and start point go to the
            // kernel as given.
            return Wrap(HostFactory.Factory.HelixByAxis(
                Point.Unwrap(axisPoint), Vector.Unwrap(axisDirection), Point.Unwrap(startPoint),
                pitch, angleTurns));
        }

        #endregion

        #region PROPERTIES
        /// <summary>
        /// Pitch and Radius multiply the kernel values by scaleFactor, undoing the division in
        /// ByAxis: a kernel pitch of 2 with a scaleFactor of 10 reads back as 20. AxisDirection
        /// instead scales the kernel vector by 1/scaleFactor, and AxisPoint is returned unscaled.
        /// </summary>
        internal IHelixEntity HelixEntity { get { return HostImpl as IHelixEntity; } }

        /// <summary>Radians per 'pitch' increase(could be send to DoubleRange for Number parameters, for range in [0.0, 4*PI])</summary>
        public double Angle { get { return HelixEntity.Angle; } }

        /// <summary>Offset in the direction of the AxisDirection Vector between turns</summary>
        [Scaling(Scaling.ScalingDimensionEnum.Distance)]
        public double Pitch { get { return HelixEntity.Pitch * DesignScriptEntity.scaleFactor; } }

        /// <summary>The starting radial distance from the Axis Direction Vector</summary>
        [Scaling(Scaling.ScalingDimensionEnum.Distance)]
        public double Radius { get { return HelixEntity.Radius * DesignScriptEntity.scaleFactor; } }

        /// <summary>The axis that the helix rotates about</summary>
        [Scaling(Scaling.ScalingDimensionEnum.Direction)]
        public Vector AxisDirection { get { return Vector.Wrap(HelixEntity.AxisDirection.Scale(1.0 / DesignScriptEntity.scaleFactor)); } }

        /// <summary>A point that the Axis Direction Vector passes through</summary>
        public Point AxisPoint { get { return Point.Wrap(HelixEntity.AxisPoint); } }

        #endregion
    }
}
