using System.Collections.Generic;
using System.Linq;
using static Autodesk.DesignScript.Runtime.Scaling;
using Autodesk.DesignScript.Interfaces;
using Autodesk.DesignScript.Runtime;

namespace Autodesk.DesignScript.Geometry
{
    /// <summary>
    /// Represents general circle geometry.
    /// CircleEntity is a wrapped circle geometry of LibG.
    /// </summary>
    public class Circle : Curve
    {
        internal Circle(ICircleEntity host) : base(host) { }

        /// <summary>
        /// Returns string that represents the Circle.
        /// </summary>
        public override string ToString()
        {
            return $"Circle(Normal = {Normal}, CenterPoint = {CenterPoint}, Radius = {Radius.ToString(GeometryExtension.DoublePrintFormat, System.Globalization.CultureInfo.InvariantCulture)})";
        }

        #region Internal static methods

        internal static void InitType()
        {
            RegisterHostType(typeof(ICircleEntity), host => new Circle(host as ICircleEntity));
        }

        internal static Circle Wrap(ICircleEntity host)
        {
            return host == null ? null : new Circle(host);
        }

        internal static Circle[] Wrap(ICircleEntity[] hosts)
        {
            return hosts.Select(x => Wrap(x)).ToArray();
        }

        internal static Circle[][] Wrap(ICircleEntity[][] hosts)
        {
            return hosts.Select(x => Wrap(x)).ToArray();
        }

        internal static ICircleEntity[][] Unwrap(Circle[][] o)
        {
            return o.Select(x => Unwrap(x)).ToArray();
        }

        internal static ICircleEntity[] Unwrap(Circle[] o)
        {
            return o.Select(x => Unwrap(x)).ToArray();
        }

        internal static ICircleEntity[] Unwrap(System.Collections.Generic.IEnumerable<Circle> o)
        {
            return o.Select(x => Unwrap(x)).ToArray();
        }

        internal static ICircleEntity Unwrap(Circle o)
        {
            return o.CircleEntity;
        }

        #endregion

        #region Public Static methods

        /// <summary>
        /// Creates a Circle by center point and radius and default normal (0,0,1)
        /// </summary>
        /// <param name="centerPoint"></param>
        /// <param name="radius"></param>
        /// <returns></returns>
        /// <search>
        /// circlefromcenter
        /// circlebycenterpointradius
        /// ByCenterPointRadius
        /// </search>
        public static Circle ByCenterPointRadius([DefaultArgument("Autodesk.DesignScript.Geometry.Point.ByCoordinates(0, 0, 0)")] Point centerPoint, [Scaling(ScalingDimensionEnum.Dimensionless)] double radius = 1)
        {
            CheckArgsForAsmExtents(new List<double> { radius });
            radius /= scaleFactor;
            return Wrap(HostFactory.Factory.CircleByCenterPointRadius(Point.Unwrap(centerPoint), radius));
        }

        /// <summary>
        /// Creates a Circle by center point, radius, and normal
        /// </summary>
        /// <param name="centerPoint"></param>
        /// <param name="radius"></param>
        /// <param name="normal"></param>
        /// <returns></returns>
        /// <search>
        /// circlefromcenterradius
        /// ByCenterPointRadiusNormal
        /// circlebycenterpointradiusnormal
        /// </search>
        public static Circle ByCenterPointRadiusNormal([DefaultArgument("Autodesk.DesignScript.Geometry.Point.ByCoordinates(0, 0, 0)")] Point centerPoint, [DefaultArgument("1"), Scaling(ScalingDimensionEnum.Dimensionless)] double radius, [DefaultArgument("Autodesk.DesignScript.Geometry.Vector.ByCoordinates(0, 0, 1)")] Vector normal)
        {
            CheckArgsForAsmExtents(new List<double> { radius });
            radius /= scaleFactor;
            return Wrap(HostFactory.Factory.CircleByCenterPointRadiusNormal(Point.Unwrap(centerPoint), radius, Vector.Unwrap(normal)));
        }

        /// <summary>
        /// Creates a Circle by plane and radius.
        /// </summary>
        /// <param name="plane"></param>
        /// <param name="radius"></param>
        /// <returns></returns>
        /// <search>
        /// circlecenterplane
        /// circlebyplaneradius
        /// byplaneradius
        /// </search>
        public static Circle ByPlaneRadius([DefaultArgument("Autodesk.DesignScript.Geometry.Plane.XY()")] Plane plane, [Scaling(ScalingDimensionEnum.Dimensionless)] double radius = 1)
        {
            CheckArgsForAsmExtents(new List<double> { radius });
            radius /= scaleFactor;
            return Wrap(HostFactory.Factory.CircleByPlaneRadius(Plane.Unwrap(plane), radius));
        }

        /// <summary>
        /// Creates a Circle by three points
        /// </summary>
        /// <param name="p1"></param>
        /// <param name="p2"></param>
        /// <param name="p3"></param>
        /// <returns></returns>
        /// <search>
        /// circlefromthreepoints
        /// circlebythreepoints
        /// ByThreePoints
        /// circlebythreepoints
        /// </search>
        public static Circle ByThreePoints(Point p1, Point p2, Point p3)
        {
            return Wrap(HostFactory.Factory.CircleByThreePoints(Point.Unwrap(p1), Point.Unwrap(p2), Point.Unwrap(p3)));
        }

        /// <summary>
        /// Creates a Circle by best fitting throughpoints.
        /// </summary>
        /// <param name="points"></param>
        /// <returns></returns>
        /// <search>
        /// circlefreefit
        /// circlebyleastsquares
        /// bystationarysweep
        /// circlebybestfitthroughpoints
        /// </search>
        public static Circle ByBestFitThroughPoints(System.Collections.Generic.IEnumerable<Point> points)
        {
            return Wrap(HostFactory.Factory.CircleByBestFitThroughPoints(Point.Unwrap(points)));
        }

        #endregion

        #region Internal Properties

        internal ICircleEntity CircleEntity => HostImpl as ICircleEntity;
        #endregion

        #region Public Properties

        /// <summary>
        /// Returns the CenterPoint of the Circle.
        /// </summary>
        /// <search>
        /// circlecenterpoint
        /// </search>
        public Point CenterPoint => Point.Wrap(CircleEntity.CenterPoint);


        /// <summary>
        /// Returns the radius of this circle.
        /// </summary>
        /// <search>
        /// circleradius
        /// </search>
        [Scaling(ScalingDimensionEnum.Dimensionless)]
        public double Radius => CircleEntity.Radius * scaleFactor;

        #endregion
    }

}
