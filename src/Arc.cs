using System.Collections.Generic;
using System.Linq;
using static Autodesk.DesignScript.Runtime.Scaling;
using Autodesk.DesignScript.Interfaces;
using Autodesk.DesignScript.Runtime;

namespace Autodesk.DesignScript.Geometry
{
    /// <summary>
    /// The Arc class represents an arc curve. An arc can be defined by three points, by a center point,
    /// radius and angles, by a center point with start and end points, or as a fillet between curves.
    /// ArcEntity is a wrapped arc geometry of LibG.
    /// </summary>
    public class Arc : Curve
    {
        internal Arc(IArcEntity host) : base(host) { }

        public override string ToString()
        {
            return $"Arc(Normal = {Normal}, CenterPoint = {CenterPoint}, Radius = {Radius.ToString(GeometryExtension.DoublePrintFormat, System.Globalization.CultureInfo.InvariantCulture)}, StartAngle = {StartAngle.ToString(GeometryExtension.DoublePrintFormat, System.Globalization.CultureInfo.InvariantCulture)}, SweepAngle = {SweepAngle.ToString(GeometryExtension.DoublePrintFormat, System.Globalization.CultureInfo.InvariantCulture)})";
        }

        #region Internal static methods

        internal static void InitType()
        {
            RegisterHostType(typeof(IArcEntity), host => new Arc(host as IArcEntity));
        }

        internal static Arc Wrap(IArcEntity host)
        {
            return host == null ? null : new Arc(host);
        }

        internal static Arc[] Wrap(IArcEntity[] hosts)
        {
            return hosts.Select(x => Wrap(x)).ToArray();
        }

        internal static Arc[][] Wrap(IArcEntity[][] hosts)
        {
            return hosts.Select(x => Wrap(x)).ToArray();
        }

        internal static IArcEntity[][] Unwrap(Arc[][] o)
        {
            return o.Select(x => Unwrap(x)).ToArray();
        }

        internal static IArcEntity[] Unwrap(Arc[] o)
        {
            return o.Select(x => Unwrap(x)).ToArray();
        }

        internal static IArcEntity[] Unwrap(System.Collections.Generic.IEnumerable<Arc> o)
        {
            return o.Select(x => Unwrap(x)).ToArray();
        }

        internal static IArcEntity Unwrap(Arc o)
        {
            return o.ArcEntity;
        }

        #endregion

        #region Public Static methods

        /// <summary>
        /// Creates an Arc by three points
        /// </summary>
        /// <param name="firstPoint"></param>
        /// <param name="secondPoint"></param>
        /// <param name="thirdPoint"></param>
        /// <returns></returns>
        /// <search>
        /// arcfromthreepoints
        /// arcbythreepoints
        /// ByThreePoints
        /// ArcThreePoints
        /// </search>
        public static Arc ByThreePoints(Point firstPoint, Point secondPoint, Point thirdPoint)
        {
            return Wrap(HostFactory.Factory.ArcByThreePoints(Point.Unwrap(firstPoint), Point.Unwrap(secondPoint), Point.Unwrap(thirdPoint)));
        }

        /// <summary>
        /// Creates an Arc by center point, radius and angle parameters
        /// </summary>
        /// <param name="center">Center of Arc.</param>
        /// <param name="radius">Radius of the Arc.</param>
        /// <param name="startAngle">Start angle of the arc in degrees, e.g. 15.</param>
        /// <param name="endAngle">End angle of the arc in degrees, e.g. 180.</param>
        /// <param name="normal">Normal that defines the surface the arc is sitting on.</param>
        /// <returns></returns>
        /// <search>
        /// arcbycenterpointradiusangle
        /// ByCenterPointRadiusAngle
        /// ArcCenterRadiusAngle
        /// </search>
        public static Arc ByCenterPointRadiusAngle([DefaultArgument("Autodesk.DesignScript.Geometry.Point.ByCoordinates(0, 0, 0)")] Point center, [DefaultArgument("1"), Scaling(ScalingDimensionEnum.Dimensionless)] double radius, [DefaultArgument("0")] double startAngle, [DefaultArgument("90")] double endAngle, [DefaultArgument("Autodesk.DesignScript.Geometry.Vector.ByCoordinates(0, 0, 1)")] Vector normal)
        {
            CheckArgsForAsmExtents(new List<double> { radius });
            radius /= scaleFactor;
            return Wrap(HostFactory.Factory.ArcByCenterPointRadiusAngle(Point.Unwrap(center), radius, startAngle, endAngle, Vector.Unwrap(normal)));
        }

        /// <summary>
        /// Creates an Arc by center point, start point, and sweep angle parameters
        /// </summary>
        /// <param name="centerPoint">The center point of the Arc.</param>
        /// <param name="startPoint">The start point of the Arc.</param>
        /// <param name="sweepAngle">The sweep angle of the Arc.</param>
        /// <param name="normal">Normal that defines the surface the arc is sitting on.</param>
        /// <returns></returns>
        /// <search>
        /// ArcByCenterPointStartPointSweepAngle
        /// ByCenterPointStartPointSweepAngle
        /// ArcCenterStartSweepAngle
        /// </search>
        public static Arc ByCenterPointStartPointSweepAngle([DefaultArgument("Autodesk.DesignScript.Geometry.Point.ByCoordinates(0, 0, 0)")] Point centerPoint, [DefaultArgument("Autodesk.DesignScript.Geometry.Point.ByCoordinates(1, 0, 0)")] Point startPoint, [DefaultArgument("90")] double sweepAngle, [DefaultArgument("Autodesk.DesignScript.Geometry.Vector.ByCoordinates(0, 0, 1)")] Vector normal)
        {
            return Wrap(HostFactory.Factory.ArcByCenterPointStartPointSweepAngle(Point.Unwrap(centerPoint), Point.Unwrap(startPoint), sweepAngle, Vector.Unwrap(normal)));
        }

        /// <summary>
        /// Creates an Arc by center point, start point, and end point parameters.
        /// </summary>
        /// <param name="centerPoint">The Circle that contains the Arc will be sitting on the plane that links the three points.</param>
        /// <param name="startPoint">The start point of the Arc.</param>
        /// <param name="endPoint">The end point of the Arc.</param>
        /// <returns></returns>
        /// <search>
        /// ArcByCenterPointStartPointEndPoint
        /// ByCenterPointStartPointEndPoint
        /// ArcCenterStartEnd
        /// </search>
        public static Arc ByCenterPointStartPointEndPoint([DefaultArgument("Autodesk.DesignScript.Geometry.Point.ByCoordinates(0, 0, 0)")] Point centerPoint, [DefaultArgument("Autodesk.DesignScript.Geometry.Point.ByCoordinates(1, 0, 0)")] Point startPoint, [DefaultArgument("Autodesk.DesignScript.Geometry.Point.ByCoordinates(0, 1, 0)")] Point endPoint)
        {
            return Wrap(HostFactory.Factory.ArcByCenterPointStartPointEndPoint(Point.Unwrap(centerPoint), Point.Unwrap(startPoint), Point.Unwrap(endPoint)));
        }

        /// <summary>
        /// Computes an arc that fillets the two curves given. The algorithm returns a valid fillet of the given radius if one exists.
        /// </summary>
        /// <param name="curve1"></param>
        /// <param name="curve2"></param>
        /// <param name="radius"></param>
        /// <returns></returns>
        /// <search>
        /// ArcFillet
        /// ByFillet
        /// ArcByFillet
        /// </search>
        public static Arc ByFillet(Curve curve1, Curve curve2, [Scaling(ScalingDimensionEnum.Dimensionless)] double radius)
        {
            CheckArgsForAsmExtents(new List<double> { radius });
            radius /= scaleFactor;
            return Wrap(HostFactory.Factory.ArcByFillet(Curve.Unwrap(curve1), Curve.Unwrap(curve2), radius));
        }

        /// <summary>
        /// Computes an arc that fillets the two curves given and is tangent to a third one.
        /// </summary>
        /// <param name="curve1"></param>
        /// <param name="curveTangentTo"></param>
        /// <param name="curve2"></param>
        /// <returns></returns>
        /// <search>
        /// ArcFilletTangent
        /// ByFilletTangentToCurve
        /// ArcByFilletTangent
        /// ArcByFilletTangentToCurve
        /// ArcFilletTangentToCurve
        /// </search>
        public static Arc ByFilletTangentToCurve(Curve curve1, Curve curveTangentTo, Curve curve2)
        {
            return Wrap(HostFactory.Factory.ArcByFilletTangentToCurve(Curve.Unwrap(curve1), Curve.Unwrap(curveTangentTo), Curve.Unwrap(curve2)));
        }

        /// <summary>
        /// Creates an Arc by best fitting through points.
        /// </summary>
        /// <param name="points"></param>
        /// <returns></returns>
        /// <search>
        /// ArcByBestFitThroughPoints
        /// ByBestFitThroughPoints
        /// ArcBestFit
        /// ArcthroughPoints
        /// </search>
        public static Arc ByBestFitThroughPoints(System.Collections.Generic.IEnumerable<Point> points)
        {
            return Wrap(HostFactory.Factory.ArcByBestFitThroughPoints(Point.Unwrap(points)));
        }

        /// <summary>
        /// Generates two arcs passing through two given points at the given vectors.
        /// Returns a list of arcs. Note that point1 corresponds to vector1 and point2 corresponds to vector2.
        /// </summary>
        /// <param name="point1"></param>
        /// <param name="vector1"></param>
        /// <param name="point2"></param>
        /// <param name="vector2"></param>
        /// <returns></returns>
        /// <search>
        /// ArcStartEndTangencies
        /// ByStartEndAndTangencies
        /// </search>
        public static Arc[] ByStartEndAndTangencies(Point point1, Vector vector1, Point point2, Vector vector2)
        {
            return Wrap(HostFactory.Factory.ArcByStartEndAndTangencies(Point.Unwrap(point1), Vector.Unwrap(vector1), Point.Unwrap(point2), Vector.Unwrap(vector2)));
        }

        /// <summary>
        /// Creates an arc from start point, end point, and start tangent vector.
        /// The start tangent vector is normalized internally
        /// before using.
        /// </summary>
        /// <param name="startPoint"></param>
        /// <param name="endPoint"></param>
        /// <param name="startTangent"></param>
        /// <returns></returns>
        /// <search>
        /// ArcStartEndAndStartTangent
        /// ByStartPointEndPointStartTangent
        /// ArcStartEndAndTangent
        /// </search>
        public static Arc ByStartPointEndPointStartTangent(Point startPoint, Point endPoint, Vector startTangent)
        {
            return Wrap(HostFactory.Factory.ArcByStartPointEndPointStartTangent(Point.Unwrap(startPoint), Point.Unwrap(endPoint), Vector.Unwrap(startTangent)));
        }

        #endregion

        #region Internal properties

        internal IArcEntity ArcEntity => HostImpl as IArcEntity;

        #endregion

        #region Public Properties

        /// <summary>
        /// CenterPoint of Arc.
        /// </summary>
        /// <search>
        /// ArcCenterPoint
        /// </search>
        public Point CenterPoint => Point.Wrap(ArcEntity.CenterPoint);

        /// <summary>
        /// Radius of the Arc.
        /// </summary>
        /// <search>
        /// ArcRadius
        /// </search>
        [Scaling(ScalingDimensionEnum.Dimensionless)]
        public double Radius => ArcEntity.Radius * scaleFactor;

        /// <summary>
        /// Returns the Start angle.
        /// </summary>
        public double StartAngle => ArcEntity.StartAngle;

        /// <summary>
        /// Returns the Angle subtended to the arc, equivalent to End angle-Start angle.
        /// </summary>
        public double SweepAngle => ArcEntity.SweepAngle;

        #endregion
    }

}
