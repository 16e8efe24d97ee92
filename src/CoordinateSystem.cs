using System.Globalization;
using System.Linq;
using System.Collections.Generic;
using Autodesk.DesignScript.Geometry.Properties;
using Autodesk.DesignScript.Runtime;
using Autodesk.DesignScript.Interfaces;

namespace Autodesk.DesignScript.Geometry
{
    /// <summary>
    /// A CoordinateSystem describes a 3-dimensional coordinate system,
    /// specified with respect to a global coordinate system (which is
    /// used to interpret the coordinates contained within CoordinateSystem objects)
    /// with an origin and three cardinal (meaning: not equi-planar) axes, along with
    /// their corresponding right-handed Planes (XYPlane, YZPlane, XZPlane).
    /// 
    /// The three axes don't need to be the same length (making them distorted),
    /// and don’t need to be perpendicular to each other(making them non-orthogonal).
    /// In general, a CoordinateSystem object represents a general Affine transform. 
    /// CoordinateSystems are most commonly used with transform closures, helping SDK clients to transform dependent geometry.
    /// </summary>
    public class CoordinateSystem : DesignScriptEntity
    {
        /// <summary>
        /// Constructs a CoordinateSystem using the given host object.
        /// </summary>
        /// <param name="host"></param>
        internal CoordinateSystem(ICoordinateSystemEntity host) : base(host)
        {

        }

        /// <summary>
        /// Gets a string representation of a CoordinateSystem.
        /// </summary>
        /// <returns>string value</returns>
        public override string ToString()
        {
            return "CoordinateSystem(Origin = " + Origin?.ToString() + ", XAxis = " + XAxis?.ToString() + ", YAxis = " + YAxis?.ToString() + ", ZAxis = " + ZAxis?.ToString() + ", XScaleFactor = " + XScaleFactor.ToString(GeometryExtension.DoublePrintFormat, CultureInfo.InvariantCulture) + ", YScaleFactor = " + YScaleFactor.ToString(GeometryExtension.DoublePrintFormat, CultureInfo.InvariantCulture) + ", ZScaleFactor = " + ZScaleFactor.ToString(GeometryExtension.DoublePrintFormat, CultureInfo.InvariantCulture) + ")";
        }

       
        #region private methods

        internal new static CoordinateSystem Wrap(ICoordinateSystemEntity host)
        {
            if (host == null) return null;
            return new CoordinateSystem(host);
        }

        internal static CoordinateSystem[] Wrap(ICoordinateSystemEntity[] hosts)
        {
            return hosts.Select(x => Wrap(x)).ToArray();
        }

        internal static ICoordinateSystemEntity[] Unwrap(CoordinateSystem[] o)
        {
            return o.Select(Unwrap).ToArray();
        }

        internal static ICoordinateSystemEntity Unwrap(CoordinateSystem o)
        {
            return o.CoordinateSystemEntity;
        }

        #endregion

        #region public static constructors

        /// <summary>
        /// Create a CoordinateSystem equal to the global CoordinateSystem
        /// </summary>
        /// <returns>CoordinateSystem</returns>
        public static CoordinateSystem Identity()
        {
            return Wrap(HostFactory.Factory.CoordinateSystemIdentity());
        }

        /// <summary>
        /// Create a CoordinateSystem from a double array [a11,a21,a31,a12,a22,a32,a13,a23,a33,tx,ty,tz,0,0,0,1], representing a column-packed matrix
        /// </summary>
        /// <param name="matrix"></param>
        /// <returns>CoordinateSystem</returns>
        [System.Obsolete("This method is deprecated and will be removed in a future version of Dynamo.")]
        [Autodesk.DesignScript.Runtime.IsVisibleInDynamoLibrary(false)]
        [IsObsoleteAttribute("coordinatesystem_bymatrix_deprecated", typeof(Properties.Resources))]
        public static CoordinateSystem ByMatrix(double[] matrix)
        {
            return Wrap(HostFactory.Factory.CoordinateSystemByMatrix(matrix));
        }
        /// <summary>
        /// Create a CoordinateSystem given an origin and with global Z as the third basis
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns>CoordinateSystem</returns>
             public static CoordinateSystem ByOrigin(double x = 0, double y = 0)
        {
            CheckArgsForAsmExtents(new List<double>() { x, y });
            x /= DesignScriptEntity.scaleFactor;
            y /= DesignScriptEntity.scaleFactor;
            return Wrap(HostFactory.Factory.CoordinateSystemByOrigin(x, y));
        }

        /// <summary>
        /// Create a CoordinateSystem given an origin
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="z"></param>
        /// <returns>CoordinateSystem</returns>
        public static CoordinateSystem ByOrigin(double x = 0, double y = 0, double z = 0)
        {
            CheckArgsForAsmExtents(new List<double>() { x, y, z });
            x /= DesignScriptEntity.scaleFactor;
            y /= DesignScriptEntity.scaleFactor;
            z /= DesignScriptEntity.scaleFactor;
            return Wrap(HostFactory.Factory.CoordinateSystemByOrigin(x, y, z));
        }

        /// <summary>
        /// Create a CoordinateSystem given an origin
        /// </summary>
        /// <param name="origin"></param>
        /// <returns>CoordinateSystem</returns>
        public static CoordinateSystem ByOrigin([DefaultArgumentAttribute("Autodesk.DesignScript.Geometry.Point.ByCoordinates(0, 0, 0)")]Point origin)
        {
            return Wrap(HostFactory.Factory.CoordinateSystemByOrigin(Point.Unwrap(origin)));
        }

        /// <summary>
        /// Create a CoordinateSystem based on a Plane
        /// x- and y-axis are coincident with the Plane, and z-axis is aligned with the Plane normal
        /// </summary>
        /// <param name="plane"></param>
        /// <returns>CoordinateSystem</returns>
        public static CoordinateSystem ByPlane([DefaultArgumentAttribute("Autodesk.DesignScript.Geometry.Plane.XY()")]Plane plane)
        {
            return Wrap(HostFactory.Factory.CoordinateSystemByPlane(Plane.Unwrap(plane)));
        }

        /// <summary>
        /// Create a CoordinateSystem given an origin with x- and y-axis
        /// </summary>
        /// <param name="origin"></param>
        /// <param name="xAxis"></param>
        /// <param name="yAxis"></param>
        /// <returns>CoordinateSystem</returns>
        public static CoordinateSystem ByOriginVectors([DefaultArgumentAttribute("Autodesk.DesignScript.Geometry.Point.ByCoordinates(0, 0, 0)")]Point origin, [DefaultArgumentAttribute("Autodesk.DesignScript.Geometry.Vector.ByCoordinates(1, 0, 0)")]Vector xAxis, [DefaultArgumentAttribute("Autodesk.DesignScript.Geometry.Vector.ByCoordinates(0, 1, 0)")]Vector yAxis)
        {
            return Wrap(HostFactory.Factory.CoordinateSystemByOriginVectors(Point.Unwrap(origin), Vector.Unwrap(xAxis), Vector.Unwrap(yAxis)));
        }

        /// <summary>
        /// Create a CoordinateSystem given an origin with x-, and y-, and z-axis
        /// </summary>
        /// <param name="origin"></param>
        /// <param name="xAxis"></param>
        /// <param name="yAxis"></param>
        /// <param name="zAxis"></param>
        /// <returns>CoordinateSystem</returns>
        public static CoordinateSystem ByOriginVectors(
            [DefaultArgumentAttribute("Autodesk.DesignScript.Geometry.Point.ByCoordinates(0, 0, 0)")]Point origin,
            [DefaultArgumentAttribute("Autodesk.DesignScript.Geometry.Vector.ByCoordinates(1, 0, 0)")]Vector xAxis,
            [DefaultArgumentAttribute("Autodesk.DesignScript.Geometry.Vector.ByCoordinates(0, 1, 0)")]Vector yAxis,
            [DefaultArgumentAttribute("Autodesk.DesignScript.Geometry.Vector.ByCoordinates(0, 0, 1)")]Vector zAxis)
        {
            return Wrap(HostFactory.Factory.CoordinateSystemByOriginVectors(Point.Unwrap(origin), Vector.Unwrap(xAxis), Vector.Unwrap(yAxis), Vector.Unwrap(zAxis)));
        }

        /// <summary>
        /// Create a new CoordinateSystem given another CoordinateSystem reference with values relative to the specified radius, theta angle, and the height in Z index
        /// </summary>
        /// <param name="cs"></param>
        /// <param name="radius"></param>
        /// <param name="theta"></param>
        /// <param name="height"></param>
        /// <returns>A new CoordinateSystem value</returns>
        public static CoordinateSystem ByCylindricalCoordinates([DefaultArgumentAttribute("Autodesk.DesignScript.Geometry.CoordinateSystem.ByOrigin(0, 0, 0)")]CoordinateSystem cs, double radius = 0, double theta = 0, double height = 0)
        {
            CheckArgsForAsmExtents(new List<double>() { radius, height });
            radius /= DesignScriptEntity.scaleFactor;
            height /= DesignScriptEntity.scaleFactor;
            return Wrap(HostFactory.Factory.CoordinateSystemByCylindricalCoordinates(Unwrap(cs), radius, theta, height));
        }

        /// <summary>
        /// Create a new CoordinateSystem given another CoordinateSystem reference with values relative to the particular radius, theta angle, and the phi angle from Z reference
        /// </summary>
        /// <param name="cs"></param>
        /// <param name="radius"></param>
        /// <param name="theta"></param>
        /// <param name="phi"></param>
        /// <returns>A new CoordinateSystem value</returns>
        public static CoordinateSystem BySphericalCoordinates([DefaultArgumentAttribute("Autodesk.DesignScript.Geometry.CoordinateSystem.ByOrigin(0, 0, 0)")]CoordinateSystem cs, double radius = 0, double theta = 0, double phi = 0)
        {
            CheckArgsForAsmExtents(new List<double>() { radius });
            radius /= DesignScriptEntity.scaleFactor;
            return Wrap(HostFactory.Factory.CoordinateSystemBySphericalCoordinates(Unwrap(cs), radius, theta, phi));
        }

        #endregion

        #region private properties

        internal ICoordinateSystemEntity CoordinateSystemEntity => HostImpl as ICoordinateSystemEntity;

        #endregion

        #region public properties

        /// <summary>
        /// Returns whether the matrix is singular, i.e. its determinant is zero
        /// </summary>
        /// <returns>bool</returns>
        public bool IsSingular => CoordinateSystemEntity.IsSingular;

        /// <summary>
        /// Returns whether the CoordinateSystem is an orthogonal transform with possibly non-uniform scaling
        /// </summary>
        /// <returns>bool</returns>
        public bool IsScaledOrtho => CoordinateSystemEntity.IsScaledOrtho;

        /// <summary>
        /// Returns whether CoordinateSystem is an orthogonal transform with uniform scaling
        /// </summary>
        /// <returns>bool</returns>
        public bool IsUniscaledOrtho => CoordinateSystemEntity.IsUniscaledOrtho;

        /// <summary>
        /// Returns the determinant of the affine transform matrix for the CoordinateSystem. 
        /// </summary>
        /// <returns>double</returns>
        public double Determinant => CoordinateSystemEntity.Determinant;

        /// <summary>
        /// Returns the origin point of the CoordinateSystem
        /// </summary>
        /// <returns>Point</returns>
        public Point Origin => Point.Wrap(CoordinateSystemEntity.Origin);

        /// <summary>
        /// Returns the XAxis of the CoordinateSystem
        /// </summary>
        /// <returns>Vector</returns>
        public Vector XAxis => Vector.Wrap(CoordinateSystemEntity.XAxis.Scale(1 / DesignScriptEntity.scaleFactor));

        /// <summary>
        /// Returns the YAxis of the CoordinateSystem
        /// </summary>
        /// <returns>Vector</returns>
        public Vector YAxis => Vector.Wrap(CoordinateSystemEntity.YAxis.Scale(1 / DesignScriptEntity.scaleFactor));

        /// <summary>
        /// Returns the ZAxis of the CoordinateSystem
        /// </summary>
        /// <returns>Vector</returns>
        public Vector ZAxis => Vector.Wrap(CoordinateSystemEntity.ZAxis.Scale(1 / DesignScriptEntity.scaleFactor));

        /// <summary>
        /// Returns the XScaleFactor of the CoordinateSystem
        /// </summary>
        /// <returns>double</returns>
        public double XScaleFactor => CoordinateSystemEntity.XScaleFactor;

        /// <summary>
        /// Returns the YScaleFactor of the CoordinateSystem
        /// </summary>
        /// <returns>double</returns>
        public double YScaleFactor => CoordinateSystemEntity.YScaleFactor;

        /// <summary>
        /// Returns the ZScaleFactor of the CoordinateSystem
        /// </summary>
        /// <returns>double</returns>
        public double ZScaleFactor => CoordinateSystemEntity.ZScaleFactor;

        /// <summary>
        /// Returns the XY Plane of the CoordinateSystem
        /// </summary>
        /// <returns>Plane</returns>
        public Plane XYPlane => Plane.Wrap(CoordinateSystemEntity.XYPlane);

        /// <summary>
        /// Returns the YZ Plane of the CoordinateSystem
        /// </summary>
        /// <returns>Plane</returns>
        public Plane YZPlane => Plane.Wrap(CoordinateSystemEntity.YZPlane);

        /// <summary>
        /// Returns the ZX Plane of the CoordinateSystem
        /// </summary>
        /// <returns>Plane</returns>
        public Plane ZXPlane => Plane.Wrap(CoordinateSystemEntity.ZXPlane);

        #endregion

        #region public methods

        /// <summary>
        /// Return the inverse of a CoordinateSystem.
        /// </summary>
        /// <returns>CoordinateSystem</returns>
        public CoordinateSystem Inverse()
        {
            return Wrap(CoordinateSystemEntity.Inverse());
        }

        /// <summary>
        /// Mirror a CoordinateSystem along a mirror plane.
        /// </summary>
        /// <param name="mirrorPlane"></param>
        /// <returns>CoordinateSystem</returns>
        public new CoordinateSystem Mirror(Plane mirrorPlane)
        {
            return Wrap(CoordinateSystemEntity.Mirror(mirrorPlane.PlaneEntity));
        }

        /// <summary>
        /// Returns a new CoordinateSystem after transformation with the argument.
        /// </summary>
        /// <param name="other"></param>
        /// <returns>CoordinateSystem</returns>
        public CoordinateSystem PostMultiplyBy(CoordinateSystem other)
        {
            return Wrap(CoordinateSystemEntity.PostMultiplyBy(Unwrap(other)));
        }

        /// <summary>
        /// Returns a new CoordinateSystem from the multiplication with the argument.
        /// </summary>
        /// <param name="other"></param>
        /// <returns>CoordinateSystem</returns>
        public CoordinateSystem PreMultiplyBy(CoordinateSystem other)
        {
            return Wrap(CoordinateSystemEntity.PreMultiplyBy(Unwrap(other)));
        }

        /// <summary>
        /// Return the scale vector of the CoordinateSystem
        /// </summary>
        /// <returns>Vector</returns>
        public Vector ScaleFactor()
        {
            return Vector.Wrap(CoordinateSystemEntity.ScaleFactor().Scale(1 / DesignScriptEntity.scaleFactor));
        }

        /// <summary>
        /// Checks if two CoordinateSystem matrix are the same.
        /// </summary>
        /// <param name="other"></param>
        /// <returns>Whether the comparison is equal or not</returns>
        public bool IsEqualTo(CoordinateSystem other)
        {
            return CoordinateSystemEntity.IsEqualTo(Unwrap(other));
        }

        #region ITransformable

        #region CoordinateSystem methods

        /// <summary>
        /// Returns a new CoordinateSystem translated using the given arguments.
        /// </summary>
        /// <param name="xTranslation"></param>
        /// <param name="yTranslation"></param>
        /// <param name="zTranslation"></param>
        /// <returns>CoordinateSystem</returns>
        public CoordinateSystem Translate(double xTranslation = 0d, double yTranslation = 0d, double zTranslation = 0d)
        {
            CheckArgsForAsmExtents(new List<double>() { xTranslation, yTranslation, zTranslation });
            xTranslation = xTranslation / DesignScriptEntity.scaleFactor;
            yTranslation = yTranslation / DesignScriptEntity.scaleFactor;
            zTranslation = zTranslation / DesignScriptEntity.scaleFactor;
            return Wrap(CoordinateSystemEntity.Translate(xTranslation, yTranslation, zTranslation));
        }

        /// <summary>
        /// Returns a new object of the same type as caller, translated using the given arguments.
        /// </summary>
        /// <param name="direction"></param>
        /// <returns>CoordinateSystem</returns>
        public CoordinateSystem Translate(Vector direction)
        { 
            return Wrap(CoordinateSystemEntity.Translate(direction.VectorEntity));
        }

        /// <summary>
        /// Returns a new object of the same type as caller, translated using the given arguments.
        /// </summary>
        /// <param name="direction"></param>
        /// <param name="distance"></param>
        /// <returns>CoordinateSystem</returns>
        public CoordinateSystem Translate(Vector direction, double distance = 0d)
        {
            CheckArgsForAsmExtents(new List<double>() { distance });
            distance /= DesignScriptEntity.scaleFactor;
            return Wrap(CoordinateSystemEntity.Translate(direction.VectorEntity, distance));
        }

        /// <summary>
        /// Returns the caller CoordinateSystem transformed using the given argument CoordinateSystem(s).
        /// </summary>
        /// <param name="coordinateSystem"></param>
        /// <returns>CoordinateSystem</returns>
        public CoordinateSystem Transform(CoordinateSystem coordinateSystem)
        {
            return Wrap(CoordinateSystemEntity.Transform(coordinateSystem.CoordinateSystemEntity));
        }

        /// <summary>
        /// Transform caller by the transform from csFrom to csTo.
        /// </summary>
        /// <param name="fromCoordinateSystem"></param>
        /// <param name="contextCoordinateSystem"></param>
        /// <returns>CoordinateSystem</returns>
        public CoordinateSystem Transform(CoordinateSystem fromCoordinateSystem, CoordinateSystem contextCoordinateSystem)
        {
            return Wrap(CoordinateSystemEntity.TransformFromTo(fromCoordinateSystem.CoordinateSystemEntity, contextCoordinateSystem.CoordinateSystemEntity));
        }

        /// <summary>
        /// Returns a new CoordinateSystem rotated using the given arguments.
        /// </summary>
        /// <param name="origin"></param>
        /// <param name="axis"></param>
        /// <param name="degrees"></param>
        /// <returns>CoordinateSystem</returns>
        public CoordinateSystem Rotate(Point origin, Vector axis, double degrees = 0d)
        {
            return Wrap(CoordinateSystemEntity.Rotate(origin.PointEntity, axis.VectorEntity, degrees));
        }

        /// <summary>
        /// Returns a new CoordinateSystem rotated using the given arguments.
        /// </summary>
        /// <param name="plane"></param>
        /// <param name="degrees"></param>
        /// <returns>CoordinateSystem</returns>
        public CoordinateSystem Rotate(Plane plane, double degrees = 0d)
        {
            return Wrap(CoordinateSystemEntity.Rotate(plane.PlaneEntity, degrees));
        }

        /// <summary>
        /// Returns a new object of the same type as caller, scaled using the given arguments.
        /// </summary>
        /// <param name="amount"></param>
        /// <returns>CoordinateSystem</returns>
        public CoordinateSystem Scale(double amount = 1.0d)
        {
            return Wrap(CoordinateSystemEntity.Scale(amount));
        }

        /// <summary>
        /// Returns a new CoordinateSystem scaled using the given arguments.
        /// </summary>
        /// <param name="xamount"></param>
        /// <param name="yamount"></param>
        /// <param name="zamount"></param>
        /// <returns>CoordinateSystem</returns>
        public CoordinateSystem Scale(double xamount = 1.0d, double yamount = 1.0d, double zamount = 1.0d)
        {
            return Wrap(CoordinateSystemEntity.Scale(xamount, yamount, zamount));
        }

        /// <summary>
        /// Returns a new CoordinateSystem scaled using the given arguments.
        /// </summary>
        /// <param name="plane"></param>
        /// <param name="xamount"></param>
        /// <param name="yamount"></param>
        /// <param name="zamount"></param>
        /// <returns>CoordinateSystem</returns>
        public CoordinateSystem Scale(Plane plane, double xamount = 1.0d, double yamount = 1.0d, double zamount = 1.0d)
        {
            return Wrap(CoordinateSystemEntity.Scale(Plane.Unwrap(plane), xamount, yamount, zamount));
        }

        /// <summary>
        /// Scale this CoordinateSystem by a specified scale factor along a given axis. This method is used when only
        /// one scale factor has been specified. The length of the given axis will be scaled, but the scaling will be
        /// uniform along all three axes such that the units will remain consistent.
        /// </summary>
        /// <param name="basePoint">The base point of the scale operation.</param>
        /// <param name="from">The origin of the ratio represented by the scale factor.</param>
        /// <param name="to">The end of the ratio represented by the scale factor.</param>
        /// <returns></returns>
        public CoordinateSystem Scale(Point basePoint, Point from, Point to)
        {
            return Wrap(CoordinateSystemEntity.Scale(basePoint.PointEntity, from.PointEntity, to.PointEntity));
        }

        /// <summary>
        /// Scale this CoordinateSystem by a specified scale factor along a given axis. This method is used when only
        /// one scale factor has been specified. The length of the given axis will be scaled, but the scaling will be
        /// uniform along all three axes such that the units will remain consistent.
        /// </summary>
        /// <param name="basePoint">The base point of the scale operation.</param>
        /// <param name="from">The origin of the ratio represented by the scale factor.</param>
        /// <param name="to">The end of the ratio represented by the scale factor.</param>
        /// <returns></returns>
        public CoordinateSystem Scale1D(Point basePoint, Point from, Point to)
        {
            return Wrap(CoordinateSystemEntity.Scale1D(basePoint.PointEntity, from.PointEntity, to.PointEntity));
        }

        /// <summary>
        /// Scale this CoordinateSystem by a specified scale factor along a given axis. This method is used when only
        /// one scale factor has been specified. The length of the given axis will be scaled, but the scaling will be
        /// uniform along all three axes such that the units will remain consistent.
        /// </summary>
        /// <param name="basePlane">The plane on which to apply the scale.</param>
        /// <param name="from">The origin of the ratio represented by the scale factor.</param>
        /// <param name="to">The end of the ratio represented by the scale factor.</param>
        /// <returns></returns>
        public CoordinateSystem Scale2D(Plane basePlane, Point from, Point to)
        {
            return Wrap(CoordinateSystemEntity.Scale2D(basePlane.PlaneEntity, from.PointEntity, to.PointEntity));
        }

        #endregion
        #endregion
        #endregion

        #region IJsonPlatformSerialization

        /// <summary>
        /// [EXPERIMENTAL] This method will return a CoordinateSystem from a json string.
        /// This method is experimental. Experimental features are newly introduced 
        /// features available for your exploration and feedback. They may be modified 
        /// or removed in later updates.
        /// </summary>
        [SupressImportIntoVM]
        public static CoordinateSystem FromJson(string json)
        {
            return CoordinateSystem.Wrap(HostFactory.Factory.CoordinateSystemFromJson(json, DesignScriptEntity.scaleFactor));
        }

        /// <summary>
        /// [EXPERIMENTAL] This method will return a string containing the serialized CoordinateSystem.
        /// This method is experimental. Experimental features are newly introduced 
        /// features available for your exploration and feedback. They may be modified 
        /// or removed in later updates.
        /// </summary>
        [SupressImportIntoVM]
        public string ToJson()
        {
            return HostImpl.ToJson(DesignScriptEntity.scaleFactor);
        }
        #endregion IJsonPlatformSerialization
    }
}
