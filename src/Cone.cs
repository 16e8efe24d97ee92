/*
 * Wraps a kernel cone entity as a scripting-level Solid and builds new cones from points,
 * coordinate systems, heights and radii. Every constructor passes its length arguments to
 * CheckArgsForAsmExtents first, then divides them by scaleFactor before calling
 * HostFactory.Factory. Every length getter multiplies the kernel value by the same factor, so
 * values go in and out in document units. The Wrap and Unwrap overloads convert between Cone
 * objects and IConeEntity hosts, one element at a time, for single values, arrays and jagged
 * arrays.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Autodesk.DesignScript.Interfaces;
using Autodesk.DesignScript.Runtime;
using Solid = Autodesk.DesignScript.Geometry.Solid;

namespace Autodesk.DesignScript.Geometry
{
    /// <summary>
    /// The Cone class represents a geometric cone, characterized by a pair of circular faces, 
    /// called Top and Bottom. The Top and Bottom faces share the same Axis, but have different radii, called the RadiusRatio
    /// A cone is fully bounded and the Bottom radius is always larger than the other.
    /// </summary>
    public class Cone : Solid
    {
        /// <summary>
        /// The host is handed to the Solid base unchecked; the registered factory in InitType and
        /// the static constructors below create instances through this constructor.
        /// </summary>
        internal Cone(IConeEntity host)
            : base(host)
        {
        }

        /// <summary>
        /// Each property here queries the kernel entity again, and StartPoint and EndPoint are each
        /// read twice, once for the null test and once for the text. The invariant culture keeps
        /// the decimal separator the same on every locale.
        /// </summary>
        public override string ToString()
        {
            return "Cone(StartPoint = " + (StartPoint == null ? "" : StartPoint.ToString()) +
                ", EndPoint = " + (EndPoint == null ? "" : EndPoint.ToString()) +
                ", RadiusRatio = " + RadiusRatio.ToString(GeometryExtension.DoublePrintFormat, CultureInfo.InvariantCulture) +
                ", StartRadius = " + StartRadius.ToString(GeometryExtension.DoublePrintFormat, CultureInfo.InvariantCulture) +
                ", EndRadius = " + EndRadius.ToString(GeometryExtension.DoublePrintFormat, CultureInfo.InvariantCulture) +
                ", Height = " + Height.ToString(GeometryExtension.DoublePrintFormat, CultureInfo.InvariantCulture) +
                ")";
        }

        /// <summary>
        /// Registers a factory that turns an IConeEntity host into a Cone, keyed by the interface
        /// type.
        /// </summary>
        internal static void InitType()
        {
            RegisterHostType(
                typeof(IConeEntity),
                (host) => new Cone(host as IConeEntity)
                );
        }

        #region Internal Operations

        internal static Cone Wrap(IConeEntity host)
        {
            // The base two-argument Wrap does the work, and the "as" cast turns any result that is
            // not a Cone into null.
            return Wrap(host, null) as Cone;
        }

        internal static Cone[] Wrap(IConeEntity[] hosts)
        {
            // Each element is wrapped on its own, so the result keeps the input's length and
            // order; a null array makes Select throw ArgumentNullException.
            return hosts.Select(x => Wrap(x)).ToArray();
        }

        /// <summary>
        /// Each inner array goes through the one-dimensional overload, so the jagged shape is kept.
        /// </summary>
        internal static Cone[][] Wrap(IConeEntity[][] hosts)
        {
            return hosts.Select(x => Wrap(x)).ToArray();
        }

        /// <summary>
        /// Each inner array is unwrapped through the one-dimensional overload, so a null inner
        /// array or a null element throws.
        /// </summary>
        internal static IConeEntity[][] Unwrap(Cone[][] o)
        {
            return o.Select(x => Unwrap(x)).ToArray();
        }

        /// <summary>
        /// Goes through Unwrap(Cone) for each element, so a null element throws
        /// NullReferenceException.
        /// </summary>
        internal static IConeEntity[] Unwrap(Cone[] o)
        {
            return o.Select(x => Unwrap(x)).ToArray();
        }

        /// <summary>
        /// Same as the array overload, but any sequence is accepted and it is enumerated once into
        /// a new array.
        /// </summary>
        internal static IConeEntity[] Unwrap(IEnumerable<Cone> o)
        {
            return o.Select(x => Unwrap(x)).ToArray();
        }

        internal static IConeEntity Unwrap(Cone o)
        {
            // A null cone throws NullReferenceException here, because no null test is made before
            // the member access.
            return o.ConeEntity;
        }

        #endregion

        #region Public Constructors

        /// <summary>
        /// Constructs a cone whose face normals are equal in radius and is defined by a center point at the normal 
        /// of its starting point, an ending point and a starting radius
        /// </summary>
        /// <param name="startPoint">Starting point</param>
        /// <param name="endPoint">Ending point</param>
        /// <param name="startRadius">Radius at start of cone.</param>
        /// <returns>Cone</returns>
        /// <search>geometry,create,construct,cone</search>
        public static Cone ByPointsRadius(
            [DefaultArgument("Autodesk.DesignScript.Geometry.Point.ByCoordinates(0, 0, 0)")]Point startPoint, 
            [DefaultArgument("Autodesk.DesignScript.Geometry.Point.ByCoordinates(0, 0, 1)")]Point endPoint, 
            [Scaling(Scaling.ScalingDimensionEnum.Length)] double startRadius = 1
        )
        {
            // The check receives the radius as the caller entered it, before conversion. Example:
            // with scaleFactor 10, a startRadius of 5 becomes 0.5 for the kernel, and StartRadius
            // later reads back 0.5 * 10 = 5.
            CheckArgsForAsmExtents(new List<double> { startRadius } );
            startRadius = startRadius / scaleFactor;

            // Only the start radius is passed, so the end radius comes from the kernel's
            // ConeByPointsRadius.
            return Wrap(HostFactory.Factory.ConeByPointsRadius(Point.Unwrap(startPoint), Point.Unwrap(endPoint), startRadius));
        }

        /// <summary>
        /// Creates a cone from its top and bottom centroids, and its top and bottom radii.
        /// </summary>
        /// <param name="startPoint">Starting point</param>
        /// <param name="endPoint">Ending point</param>
        /// <param name="startRadius">Radius at start of cone.</param>
        /// <param name="endRadius">Radius at end of cone.</param>
        /// <returns>Cone</returns>
        /// <search>geometry,create,construct,cone</search>
        public static Cone ByPointsRadii(
            [DefaultArgument("Autodesk.DesignScript.Geometry.Point.ByCoordinates(0, 0, 0)")]Point startPoint, 
            [DefaultArgument("Autodesk.DesignScript.Geometry.Point.ByCoordinates(0, 0, 1)")]Point endPoint, 
            [Scaling(Scaling.ScalingDimensionEnum.Length)] double startRadius = 1, 
            [Scaling(Scaling.ScalingDimensionEnum.Length)] double endRadius = 1
        )
        {
            // Both radii are checked together in their document units, then each is divided by the
            // same factor.
            CheckArgsForAsmExtents(new List<double> { startRadius, endRadius } );
            startRadius = startRadius / scaleFactor;
            endRadius = endRadius / scaleFactor;

            return Wrap(HostFactory.Factory.ConeByPointsRadii(Point.Unwrap(startPoint), Point.Unwrap(endPoint), startRadius, endRadius));
        }

        /// <summary>
        /// Constructs a cone whose face normals are equal in radius and is defined by a CoordinateSystem,
        /// a height, and a starting radius.
        /// </summary>
        /// <param name="cs">CoordinateSystem</param>
        /// <param name="height">Cone Height.</param>
        /// <param name="startRadius">Radius at start of cone.</param>
        /// <returns>Cone</returns>        
        /// <search>geometry,create,construct,cone</search>
        public static Cone ByCoordinateSystemHeightRadius(
            [DefaultArgument("Autodesk.DesignScript.Geometry.CoordinateSystem.ByOrigin(0, 0, 0)")]CoordinateSystem cs, 
            [Scaling(Scaling.ScalingDimensionEnum.Length)] double height = 1, 
            [Scaling(Scaling.ScalingDimensionEnum.Length)] double startRadius = 1
        )
        {
            // Height is a length like the radius, so it is checked and scaled the same way;
            // missing the division would make the kernel cone scaleFactor times too tall.
            CheckArgsForAsmExtents(new List<double> { height, startRadius } );
            height = height / scaleFactor;
            startRadius = startRadius / scaleFactor;

            // A null cs goes to CoordinateSystem.Unwrap unchanged, and no check is made here.
            return Wrap(HostFactory.Factory.ConeByCoordinateSystemHeightRadius(CoordinateSystem.Unwrap(cs), height, startRadius));
        }

        /// <summary>
        /// Constructs a cone whose face normals are equal in radius and is defined by a CoordinateSystem,
        /// a height, and a starting radius.
        /// </summary>
        /// <param name="cs">CoordinateSystem</param>
        /// <param name="height">Cone Height.</param>
        /// <param name="startRadius">Radius at start of cone.</param>
        /// <param name="endRadius">Radius at end of cone.</param>
        /// <returns>Cone</returns>
        /// <search>geometry,create,construct,cone</search>
        public static Cone ByCoordinateSystemHeightRadii(
            [DefaultArgument("Autodesk.DesignScript.Geometry.CoordinateSystem.ByOrigin(0, 0, 0)")]CoordinateSystem cs, 
            [Scaling(Scaling.ScalingDimensionEnum.Length)] double height = 1, 
            [Scaling(Scaling.ScalingDimensionEnum.Length)] double startRadius = 1, 
            [Scaling(Scaling.ScalingDimensionEnum.Length)] double endRadius = 1
        )
        {
            // All three lengths are checked in one call before any of them is converted.
            CheckArgsForAsmExtents(new List<double> { height, startRadius, endRadius } );
            height = height / scaleFactor;
            startRadius = startRadius / scaleFactor;
            endRadius = endRadius / scaleFactor;

            return Wrap(HostFactory.Factory.ConeByCoordinateSystemHeightRadii(CoordinateSystem.Unwrap(cs), height, startRadius, endRadius));
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Every public getter below reads through this cast, and a host that is not an IConeEntity
        /// gives null. StartRadius, EndRadius and Height multiply the kernel value by scaleFactor,
        /// but RadiusRatio is returned as it is because a ratio of two lengths carries no unit.
        /// </summary>
        internal IConeEntity ConeEntity { get { return HostImpl as IConeEntity; } }

        /// <summary>
        /// Returns the start point.
        /// </summary>
        public Point StartPoint { get { return Point.Wrap(ConeEntity.StartPoint); } }

        /// <summary>
        /// Returns the end point.
        /// </summary>
        public Point EndPoint { get { return Point.Wrap(ConeEntity.EndPoint); } }

        /// <summary>
        /// Returns the RadiusRatio of this Cone. If a cone's RadiusRatio is zero, 
        /// its EndRadius is zero, and consequently, its CoordinateSystem  will flip along its ZAxis.
        /// </summary>
        public double RadiusRatio { get { return ConeEntity.RadiusRatio; } }

        /// <summary>
        /// Returns the start radius.
        /// </summary>
        [Scaling(Scaling.ScalingDimensionEnum.Length)]
        public double StartRadius { get { return ConeEntity.StartRadius * DesignScriptEntity.scaleFactor; } }

        /// <summary>
        /// Returns the end radius.
        /// </summary>
        [Scaling(Scaling.ScalingDimensionEnum.Length)]
        public double EndRadius { get { return ConeEntity.EndRadius * DesignScriptEntity.scaleFactor; } }

        /// <summary>
        /// Returns the height of this Cone.
        /// </summary>
        [Scaling(Scaling.ScalingDimensionEnum.Length)]
        public double Height { get { return ConeEntity.Height * DesignScriptEntity.scaleFactor; } }

        #endregion

    }
}
