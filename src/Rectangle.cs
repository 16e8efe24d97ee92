/*
 * Wraps a host rectangle entity so scripts can build rectangles from four corner points, or from a
 * width and length on the world XY plane, a given plane or a coordinate system, and read back
 * their width and height. The factory methods divide length inputs by the shared scale factor
 * before passing them to the host factory. The properties multiply host values by the same factor,
 * so user units round-trip. Wrap and Unwrap convert between this wrapper and the host interface,
 * singly or in arrays. InitType registers the constructor lambda for the host type.
 */
using System;
using Autodesk.DesignScript.Interfaces;
using Autodesk.DesignScript.Geometry;
using Autodesk.DesignScript.Runtime;
using System.Linq;
using System.Collections.Generic;
using System.Collections;
using System.Dynamic;

namespace Autodesk.DesignScript.Geometry
{
    /// <summary>
    /// A rectangle is a Polygon with exactly four corners
    /// </summary>
    /// <version>0.8.0</version>
    public class Rectangle : Polygon
    {
        /// <summary>
        /// Keeps the host only through the base Polygon chain; the rectangle-specific view is
        /// recovered later by casting HostImpl in RectangleEntity.
        /// </summary>
        internal Rectangle(IRectangleEntity host)
            : base(host)
        {
        }

        public override String ToString()
        {
            // Formats Width and Height, already in user units, with the invariant culture so the
            // decimal separator does not depend on the current culture.
            return "Rectangle(Width = " +
                   Width.ToString(GeometryExtension.DoublePrintFormat, System.Globalization.CultureInfo.InvariantCulture) +
                   ", Height = " + Height.ToString(GeometryExtension.DoublePrintFormat, System.Globalization.CultureInfo.InvariantCulture)
                   + ")";
        }

        internal static void InitType()
        {
            // Registers a lambda that builds a Rectangle from a host of this interface type; the
            // `as` cast yields null for a host of another type, and that null is what reaches the
            // constructor.
            RegisterHostType(typeof (IRectangleEntity), host => new Rectangle(host as IRectangleEntity));
        }

        internal static Rectangle Wrap(IRectangleEntity host)
        {
            // A null host maps to a null wrapper rather than a wrapper around nothing, so a null
            // result from the host factory surfaces as a null Rectangle.
            if (host == null) return null;

            return new Rectangle(host);
        }

        internal static Rectangle[] Wrap(IRectangleEntity[] hosts)
        {
            // Element-wise: null entries become null wrappers, while a null array throws from
            // Select.
            return hosts.Select(x => Wrap(x)).ToArray();
        }

        internal static Rectangle[][] Wrap(IRectangleEntity[][] hosts)
        {
            // Applies the array overload to each row, so the jagged shape of the input is kept.
            return hosts.Select(x => Wrap(x)).ToArray();
        }

        internal static IRectangleEntity[][] Unwrap(Rectangle[][] o)
        {
           return o.Select(x => Unwrap(x)).ToArray();
        }

        internal static IRectangleEntity[] Unwrap(Rectangle[] o)
        {
           return o.Select(x => Unwrap(x)).ToArray();
        }

        internal static IRectangleEntity[] Unwrap(IEnumerable<Rectangle> o)
        {
           return o.Select(x => Unwrap(x)).ToArray();
        }

        internal static IRectangleEntity Unwrap(Rectangle o)
        {
            // Requires a non-null wrapper; the result comes through RectangleEntity, which is null
            // if the host is not a rectangle entity.
            return o.RectangleEntity;
        }

        /// <summary>
        /// Create a rectangle by four corner points, points should be on the same plane
        /// </summary>
        public static Rectangle ByCornerPoints(IEnumerable<Point> points)
        {
            // Unlike the width and length overloads, nothing is scaled here; the points are handed
            // to the factory as host points.
            return Wrap(HostFactory.Factory.RectangleByCornerPoints(Point.Unwrap(points)));
        }

        public static Rectangle ByCornerPoints(Point p1, Point p2, Point p3, Point p4)
        {
            return Wrap(HostFactory.Factory.RectangleByCornerPoints(Point.Unwrap(p1), Point.Unwrap(p2), Point.Unwrap(p3), Point.Unwrap(p4)));
        }

        /// <summary>
        /// Create a rectangle by its width (dimension in x direction) and length (dimension in y direction) on xy plane.
        /// </summary>
        /// <param name="width">x dimension of the rectangle, Default value is 1</param>
        /// <param name="length">y dimension of the rectangle, Default value is 1</param>
        public static Rectangle ByWidthLength([Scaling(Scaling.ScalingDimensionEnum.Length)]double width = 1, [Scaling(Scaling.ScalingDimensionEnum.Length)]double length = 1)
        {
            // The check sees the values in user units, before they are divided by the scale
            // factor.
            DesignScriptEntity.CheckArgsForAsmExtents(new List<double>{width, length});

            // Converts user units to host units. With a scale factor of 10, width 50 reaches the
            // host as 5, and Width later reports 5 × 10 = 50.
            width /= DesignScriptEntity.scaleFactor;
            length /= DesignScriptEntity.scaleFactor;

            return Wrap(HostFactory.Factory.RectangleByWidthLength(width, length));
        }
        /// <summary>
        /// Create a rectangle on the plane, given its width (dimension in x direction) and length (dimension in y direction) on that plane. 
        /// </summary>
        public static Rectangle ByWidthLength(Plane plane, [Scaling(Scaling.ScalingDimensionEnum.Length)]double width = 1, [Scaling(Scaling.ScalingDimensionEnum.Length)]double length = 1)
        {
            DesignScriptEntity.CheckArgsForAsmExtents(new List<double>{width, length});

            width /= DesignScriptEntity.scaleFactor;
            length /= DesignScriptEntity.scaleFactor;

            // Uses the same scaling as the world-plane overload; the plane is unwrapped and passed
            // without rescaling.
            return Wrap(HostFactory.Factory.RectangleByWidthLength(Plane.Unwrap(plane), width, length));
        }

        /// <summary>
        /// Create a rectangle on the world xy plane, transform it to given coordinateSystem, given its width (dimension in x direction)
        /// and length (dimension in y direction). 
        /// </summary>
        /// <param name="coordinateSystem">coordinate system to transform to</param>
        /// <param name="width">width (dimension in x direction)</param>
        /// <param name="length">length (dimension in y direction)</param>
        public static Rectangle ByWidthLength([DefaultArgument("Autodesk.DesignScript.Geometry.CoordinateSystem.ByOrigin(0, 0, 0)")]CoordinateSystem coordinateSystem, [Scaling(Scaling.ScalingDimensionEnum.Length)]double width = 1, [Scaling(Scaling.ScalingDimensionEnum.Length)]double length = 1)
        {
            DesignScriptEntity.CheckArgsForAsmExtents(new List<double>{width, length});

            width /= DesignScriptEntity.scaleFactor;
            length /= DesignScriptEntity.scaleFactor;

            // The default argument supplies a coordinate system at the origin when the caller
            // gives none; width and length are scaled as in the other overloads.
            return Wrap(HostFactory.Factory.RectangleByWidthLength(CoordinateSystem.Unwrap(coordinateSystem), width, length));
        }

        /// <summary>
        /// The `as` cast gives null when HostImpl is not a rectangle entity, and Width and Height
        /// would then throw on the dereference.
        /// </summary>
        internal IRectangleEntity RectangleEntity { get { return HostImpl as IRectangleEntity; } }

        #region properties
        /// <summary>
        /// The width of the rectangle (X dimension)
        /// </summary>
        [Scaling(Scaling.ScalingDimensionEnum.Length)]
        public double Width
        {
            // The host width is in host units; multiplying by the scale factor undoes the division
            // done in ByWidthLength.
            get { return RectangleEntity.Width* DesignScriptEntity.scaleFactor; }
        }

        /// <summary>
        /// The height of the rectangle (Y dimension)
        /// </summary>
        [Scaling(Scaling.ScalingDimensionEnum.Length)]
        public double Height
        {
            // Uses the same conversion as Width, so a length passed to ByWidthLength is reported
            // back here in user units.
            get { return RectangleEntity.Height* DesignScriptEntity.scaleFactor; }
        }

        #endregion
    }
}
