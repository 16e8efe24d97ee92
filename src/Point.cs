using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using Autodesk.DesignScript.Runtime;
using Autodesk.DesignScript.Interfaces;
using static Autodesk.DesignScript.Runtime.Scaling;

namespace Autodesk.DesignScript.Geometry
{
    public class Point : Geometry
    {
        /// <summary>
        ///     Private constructor used for wrapping the Element returned from
        ///     underlying Geometry calls within the class's methods.
        /// </summary>
        internal Point(IPointEntity host) : base(host)
        {
        }

        /// <summary>
        /// Override to customize presentation of the Point to users in interactive environments.
        /// </summary>
        /// <returns>Formatted string of the Point.</returns>
        public override string ToString()
        {
            return "Point(X = " + X.ToString(GeometryExtension.DoublePrintFormat, CultureInfo.InvariantCulture) + ", Y = " +
                   Y.ToString(GeometryExtension.DoublePrintFormat, CultureInfo.InvariantCulture) + ", Z = " +
                   Z.ToString(GeometryExtension.DoublePrintFormat, CultureInfo.InvariantCulture) + ")";
        }

        /// <summary>
        /// Override to be able to differentiate between points whose coords are within the geomtry epsilon
        /// and points whose coords are much much more closer (less epsilon away).
        /// </summary>
        /// <param name="other">Object to compare against.</param>
        /// <returns>True if the objects are equal.</returns>
        protected override bool Equals(DesignScriptEntity other)
        {
            if (base.Equals(other))
                return true;

            var that = other as Point;
            if (null == that)
                return false;

            return that.X.Equals(X) && that.Y.Equals(Y) && that.Z.Equals(Z);
        }

        /// <summary>
        /// Use different factors for X Y and Z since we override Equals.
        /// </summary>
        /// <returns>Hash code of the object.</returns>
        protected override int ComputeHashCode()
        {
            int hashCode = 17;
            hashCode = hashCode * 23 + X.GetHashCode();
            hashCode = hashCode * 23 + Y.GetHashCode();
            hashCode = hashCode * 23 + Z.GetHashCode();
            return hashCode;
        }

        internal static void InitType()
        {
            Geometry.RegisterHostType(typeof(IPointEntity), (host) => new Point(host as IPointEntity));
        }

        internal static Point Wrap(IPointEntity host)
        {
            return (host == null) ? null : (new Point(host));
        }

        internal static Point[] Wrap(IPointEntity[] hosts)
        {
            return hosts.Select((x) => Wrap(x)).ToArray();
        }

        internal static Point[][] Wrap(IPointEntity[][] hosts)
        {
            return hosts.Select((x) => Wrap(x)).ToArray();
        }

        internal static IPointEntity[][] Unwrap(Point[][] o)
        {
            return o.Select((x) => Unwrap(x)).ToArray();
        }

        internal static IPointEntity[] Unwrap(Point[] o)
        {
            return o.Select((x) => Unwrap(x)).ToArray();
        }

        internal static IPointEntity[] Unwrap(IEnumerable<Point> o)
        {
            return o.Select((x) => Unwrap(x)).ToArray();
        }

        internal static IPointEntity Unwrap(Point o)
        {
            return o.PointEntity;
        }

        /// <summary>
        /// Create a two-dimensional Point corresponding to Cartesian coordinates.
        /// </summary>
        /// <param name="x">Value in X Coordinate direction (default = 0).</param>
        /// <param name="y">Value in Y Coordinate direction (default = 0).</param>
        /// <returns>Point corresponding to the coordinates.</returns>
        public static Point ByCoordinates([Scaling(ScalingDimensionEnum.Length)] double x = 0,
            [Scaling(ScalingDimensionEnum.Length)] double y = 0)
        {
            DesignScriptEntity.CheckArgsForAsmExtents(new List<double> { x, y });
            x /= scaleFactor;
            y /= scaleFactor;
            return Wrap(HostFactory.Factory.PointByCoordinates(x, y));
        }

        /// <summary>
        /// Create a Point at the origin.
        /// </summary>
        /// <returns>Point at the origin.</returns>
        public static Point Origin()
        {
            return Wrap(HostFactory.Factory.PointOrigin());
        }

        /// <summary>
        /// Create a three-dimensional Point by Cartesian coordinates.
        /// </summary>
        /// <param name="x">Value in X Cartesian Coordinate direction  (default = 0).</param>
        /// <param name="y">Value in Y Cartesian Coordinate direction (default = 0).</param>
        /// <param name="z">Value in Z Cartesian Coordinate direction (default = 0).</param>
        /// <returns>Point corresponding to the coordinates.</returns>
        public static Point ByCoordinates(
            [Scaling(ScalingDimensionEnum.Length)] double x = 0,
            [Scaling(ScalingDimensionEnum.Length)] double y = 0,
            [Scaling(ScalingDimensionEnum.Length)] double z = 0)
        {
            DesignScriptEntity.CheckArgsForAsmExtents(new List<double> {x, y, z});
            x /= scaleFactor;
            y /= scaleFactor;
            z /= scaleFactor;
            return Wrap(HostFactory.Factory.PointByCoordinates(x, y, z));
        }

        /// <summary>
        /// Create a three-dimensional point by a formulation in Cartesian coordinates.
        /// </summary>
        /// <param name="coordinateSystem">Cartesian coordinate system in which the Point is formulated (default = CoordinateSystem.ByOrigin(0.0,0.0,0.0)).</param>
        /// <param name="x">Value in X direction (default = 0).</param>
        /// <param name="y">Value in Y direction (default = 0).</param>
        /// <param name="z">Value in Z direction (default = 0).</param>
        /// <returns>Point corresponding to the coordinates.</returns>
        public static Point ByCartesianCoordinates([DefaultArgument("Autodesk.DesignScript.Geometry.CoordinateSystem.ByOrigin(0, 0, 0)")] CoordinateSystem coordinateSystem,
            [Scaling(ScalingDimensionEnum.Length)] double x = 0,
            [Scaling(ScalingDimensionEnum.Length)] double y = 0,
            [Scaling(ScalingDimensionEnum.Length)] double z = 0)
        {
            DesignScriptEntity.CheckArgsForAsmExtents(new List<double> {x, y, z});
            x /= scaleFactor;
            y /= scaleFactor;
            z /= scaleFactor;
            return Wrap(HostFactory.Factory.PointByCartesianCoordinates(CoordinateSystem.Unwrap(coordinateSystem), x, y, z));
        }

        /// <summary>
        /// Create a three-dimensional Point by a formulation in Cylindrical coordinates.
        /// </summary>
        /// <param name="coordinateSystem">Cartesian coordinate system in which the Point is formulated (default = CoordinateSystem.ByOrigin(0.0,0.0,0.0)).</param>
        /// <param name="angle">Value for rotation (in degrees) about local z-Axis of the coordinate system (default = 0).</param>
        /// <param name="elevation">Value for location of the Point on the z-Axis of the coordinate system (default = 0).</param>
        /// <param name="radius">Value in for distance of the Point from that local z-Axis (default = 1).</param>
        /// <returns>Point corresponding to the coordinates.</returns>
        public static Point ByCylindricalCoordinates(
            [DefaultArgument("Autodesk.DesignScript.Geometry.CoordinateSystem.ByOrigin(0, 0, 0)")] CoordinateSystem coordinateSystem,
            double angle = 0,
            [Scaling(ScalingDimensionEnum.Length)] double elevation = 0,
            [Scaling(ScalingDimensionEnum.Length)] double radius = 1)
        {
            DesignScriptEntity.CheckArgsForAsmExtents(new List<double> {elevation, radius});
            elevation /= scaleFactor;
            radius /= scaleFactor;
            return Wrap(HostFactory.Factory.PointByCylindricalCoordinates(CoordinateSystem.Unwrap(coordinateSystem), angle, elevation,
                radius));
        }

        /// <summary>
        /// Create a three-dimensional Point by a formulation in Spherical coordinates.
        /// </summary>
        /// <param name="coordinateSystem">Cartesian coordinate system in which the Point is formulated (default = CoordinateSystem.ByOrigin(0.0,0.0,0.0)).</param>
        /// <param name="phi">Value for rotation (in degrees) about parallel of latitude (default = 0).</param>
        /// <param name="theta">Value for rotation (in degrees) about local z Axis (default = 0).</param>
        /// <param name="radius">Radius of the sphere on which the Point is formulated (default = 1).</param>
        /// <returns>Point corresponding to the coordinates.</returns>
        public static Point BySphericalCoordinates(
            [DefaultArgument("Autodesk.DesignScript.Geometry.CoordinateSystem.ByOrigin(0, 0, 0)")] CoordinateSystem coordinateSystem,
            double phi = 0,
            double theta = 0,
            [Scaling(ScalingDimensionEnum.Length)] double radius = 1)
        {
            DesignScriptEntity.CheckArgsForAsmExtents(new List<double> {radius});
            radius /= scaleFactor;
            return Wrap(HostFactory.Factory.PointBySphericalCoordinates(CoordinateSystem.Unwrap(coordinateSystem), phi, theta, radius));
        }

        /// <summary>
        /// Removes points whose coordinates are within a tolerance from each other in a List of Points.
        /// </summary>
        /// <param name="points">Input Points.</param>
        /// <param name="tolerance">Tolerance within which points are considered duplicates.</param>
        /// <returns>List of Points where any point within the supplied tolerance with another Point has been removed.</returns>
        public static Point[] PruneDuplicates(IEnumerable<Point> points,
            [Scaling(ScalingDimensionEnum.Length)] double tolerance = 1E-03)
        {
            DesignScriptEntity.CheckArgsForAsmExtents(new List<double> {tolerance});
            tolerance /= scaleFactor;
            return Wrap(HostFactory.Factory.PointPruneDuplicates(Unwrap(points), tolerance));
        }

        internal IPointEntity PointEntity
        {
            get
            {
                return HostImpl as IPointEntity;
            }
        }

        /// <summary>
        /// The x-coordinate of the point.
        /// </summary>
        [Scaling(ScalingDimensionEnum.Length)]
        public double X
        {
            get
            {
                return PointEntity.X * scaleFactor;
            }
        }

        /// <summary>
        /// The y-coordinate of the point.
        /// </summary>
        [Scaling(ScalingDimensionEnum.Length)]
        public double Y
        {
            get
            {
                return PointEntity.Y * scaleFactor;
            }
        }

        /// <summary>
        /// The z-coordinate of the point.
        /// </summary>
        [Scaling(ScalingDimensionEnum.Length)]
        public double Z
        {
            get
            {
                return PointEntity.Z * scaleFactor;
            }
        }

        /// <summary>
        /// Converts a Point to a Vector.
        /// </summary>
        /// <returns>Vector parallel to the Point from the origin.</returns>
        public Vector AsVector()
        {
            return Vector.Wrap(PointEntity.AsVector());
        }

        /// <summary>
        /// Tranrslates a Point along a vector by a distance corresponding to the vector's length.
        /// </summary>
        /// <param name="vectorToAdd">The Vector by which to translate.</param>
        /// <returns>Translated Point.</returns>
        public Point Add(Vector vectorToAdd)
        {
            return Wrap(PointEntity.Add(Vector.Unwrap(vectorToAdd)));
        }

        /// <summary>
        /// Tranrslates a Point along a vector by a distance corresponding to the negative of the vector's length.
        /// </summary>
        /// <param name="vectorToSubtract">The Vector by which to translate.</param>
        /// <returns>Translated Point.</returns>
        public Point Subtract(Vector vectorToSubtract)
        {
            return Wrap(PointEntity.Subtract(Vector.Unwrap(vectorToSubtract)));
        }

        /// <summary>
        /// Project a nominally orthogonal Curve or Surface onto a second Curve or Surface to obtain a three-dimensional connector.
        /// </summary>
        /// <param name="baseGeometry">The Geometry that serves as the base of the projection (should be of a dimension below the projection).</param>
        /// <param name="projectionDirection">The direction along which the connector is to be projected.</param>
        /// <returns>List of connectors formed.</returns>
        public Geometry[] Project(Geometry baseGeometry, Vector projectionDirection)
        {
            return Geometry.Wrap(PointEntity.Project(Geometry.Unwrap(baseGeometry), Vector.Unwrap(projectionDirection)));
        }
    }
}
