/*
 * Wraps a kernel cylinder entity as a Cone subclass and builds cylinders from a coordinate system
 * with radius and height, or from two end points with one radius. Inputs are checked in document
 * units and divided by scaleFactor before they reach HostFactory.Factory. Radius and Height are
 * multiplied back on read, and Axis is wrapped without scaling. The Wrap and Unwrap overloads
 * convert Cylinder objects and ICylinderEntity hosts element by element, keeping array shape.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Autodesk.DesignScript.Interfaces;
using Autodesk.DesignScript.Runtime;

namespace Autodesk.DesignScript.Geometry
{
    /// <summary>
    /// A Cylinder is a geometric representation of a three-dimensional circular prism. It has parallel and congruent top and bottom faces,
    /// and a curved surface that connects the edges of the two faces.
    /// </summary>
    public class Cylinder : Cone
    {
        /// <summary>
        /// The host is passed to the internal Cone constructor, which takes an IConeEntity, so the
        /// inherited Cone members read the same kernel entity.
        /// </summary>
        internal Cylinder(ICylinderEntity host) : base(host)
        {
        }

        public override string ToString()
        {
            // Height here is Cylinder's own property, which reads CylinderEntity.Height rather
            // than ConeEntity.Height.
            return "Cylinder(Radius = " + Radius.ToString(GeometryExtension.DoublePrintFormat, CultureInfo.InvariantCulture) +
                ", Height = " + Height.ToString(GeometryExtension.DoublePrintFormat, CultureInfo.InvariantCulture) +
                ", Axis = " + (Axis == null ? "" : Axis.ToString()) +
                ")";
        }

        /// <summary>
        /// Registers a factory for ICylinderEntity hosts alongside Cone's registration for
        /// IConeEntity.
        /// </summary>
        internal static void InitType()
        {
            RegisterHostType(
                typeof(ICylinderEntity),
                (host) => new Cylinder(host as ICylinderEntity)
                );
        }

        #region Internal Operations

        internal static Cylinder Wrap(ICylinderEntity host)
        {
            // Unlike Cone.Wrap, this builds the Cylinder directly and returns null for a null host
            // without going through the base Wrap.
            return host == null ? null : new Cylinder(host);
        }

        internal static Cylinder[] Wrap(ICylinderEntity[] hosts)
        {
            // Each element is wrapped separately, so nulls in the array stay null in the result.
            return hosts.Select(x => Wrap(x)).ToArray();
        }

        internal static Cylinder[][] Wrap(ICylinderEntity[][] hosts)
        {
            // Inner arrays go through the one-dimensional overload, keeping the jagged shape.
            return hosts.Select(x => Wrap(x)).ToArray();
        }

        internal static ICylinderEntity[][] Unwrap(Cylinder[][] o)
        {
            return o.Select(x => Unwrap(x)).ToArray();
        }

        internal static ICylinderEntity[] Unwrap(Cylinder[] o)
        {
            // Each element goes through Unwrap(Cylinder), so a null element throws.
            return o.Select(x => Unwrap(x)).ToArray();
        }

        internal static ICylinderEntity[] Unwrap(IEnumerable<Cylinder> o)
        {
            return o.Select(x => Unwrap(x)).ToArray();
        }

        internal static ICylinderEntity Unwrap(Cylinder o)
        {
            // A null cylinder throws NullReferenceException here.
            return o.CylinderEntity;
        }

        #endregion

        #region Public Constructors

        /// <summary>
        /// Constructs a cylinder with a radius and height.
        /// </summary>
        /// <param name="coordinateSystem">The CoordinateSystem. If this argument is not specified a default CoordinateSystem will be Created at the Origin.</param>
        /// <param name="radius">The cylinder's radius.</param>
        /// <param name="height">The cylinder's height.</param>
        /// <returns>Cylinder</returns>
        /// <search>geometry,create,construct,cylinder</search>
        public static Cylinder ByRadiusHeight(
            [DefaultArgument("Autodesk.DesignScript.Geometry.CoordinateSystem.ByOrigin(0, 0, 0)")]CoordinateSystem coordinateSystem, 
            [Scaling(Scaling.ScalingDimensionEnum.Length)] double radius = 1, 
            [Scaling(Scaling.ScalingDimensionEnum.Length)] double height = 1
        )
        {
            // Example: with scaleFactor 2, radius 4 and height 6 reach the kernel as 2 and 3, and
            // Radius then reads 2 * 2 = 4.
            CheckArgsForAsmExtents(new List<double> { radius, height } );
            radius = radius / scaleFactor;
            height = height / scaleFactor;

            return Wrap(HostFactory.Factory.CylinderByRadiusHeight(CoordinateSystem.Unwrap(coordinateSystem), radius, height));
        }

        /// <summary>
        /// Constructs a cylinder with a radius and end points.
        /// </summary>
        /// <param name="startPoint">The start point.</param>
        /// <param name="endPoint">The end point.</param>
        /// <param name="radius">The radius.</param>
        /// <returns>Cylinder</returns>
        /// <search>geometry,create,construct,cylinder</search>
        public static Cylinder ByPointsRadius(
            [DefaultArgument("Autodesk.DesignScript.Geometry.Point.ByCoordinates(0, 0, 0)")]Point startPoint, 
            [DefaultArgument("Autodesk.DesignScript.Geometry.Point.ByCoordinates(0, 0, 1)")]Point endPoint, 
            [Scaling(Scaling.ScalingDimensionEnum.Length)] double radius = 1
        )
        {
            CheckArgsForAsmExtents(new List<double> { radius } );
            // One radius serves both ends, and only this length is scaled, because the points are
            // passed as they are.
            radius = radius / scaleFactor;

            return Wrap(HostFactory.Factory.CylinderByPointsRadius(Point.Unwrap(startPoint), Point.Unwrap(endPoint), radius));
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Radius, Height and Axis all read through this cast, and a host that is not an
        /// ICylinderEntity gives null.
        /// </summary>
        internal ICylinderEntity CylinderEntity { get { return HostImpl as ICylinderEntity; } }

        /// <summary>
        /// Returns the radius.
        /// </summary>
        [Scaling(Scaling.ScalingDimensionEnum.Length)]
        public double Radius { get { return CylinderEntity.Radius * DesignScriptEntity.scaleFactor; } }

        /// <summary>
        /// Returns the height.
        /// </summary>
        [Scaling(Scaling.ScalingDimensionEnum.Length)]
        public double Height { get { return CylinderEntity.Height * DesignScriptEntity.scaleFactor; } }

        /// <summary>
        /// Returns the long axis of this cylinder.
        /// </summary>
        public Vector Axis { get { return Vector.Wrap(CylinderEntity.Axis); } }

        #endregion

    }
}
