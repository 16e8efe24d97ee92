using System.Collections.Generic;
using System.Linq;
using Autodesk.DesignScript.Interfaces;
using Autodesk.DesignScript.Runtime;

namespace Autodesk.DesignScript.Geometry.TSpline
{
    public partial class TSplineSurface
    {
        internal static void InitType()
        {
            RegisterHostType(typeof(ITSplineSurfaceEntity),
                (host) => (new TSplineSurface(host as ITSplineSurfaceEntity)));
        }

        #region Internal Constructors

        internal static TSplineSurface Wrap(ITSplineSurfaceEntity host)
        {
            if (host == null) return null;

            return new TSplineSurface(host);
        }

        internal static TSplineSurface[] Wrap(ITSplineSurfaceEntity[] hosts)
        {
            return hosts.Select(x => Wrap(x)).ToArray();
        }

        internal static TSplineSurface[][] Wrap(ITSplineSurfaceEntity[][] hosts)
        {
            return hosts.Select(x => Wrap(x)).ToArray();
        }

        internal static ITSplineSurfaceEntity[][] Unwrap(TSplineSurface[][] o)
        {
            return o.Select(x => Unwrap(x)).ToArray();
        }

        internal static ITSplineSurfaceEntity[] Unwrap(TSplineSurface[] o)
        {
            return o.Select(x => Unwrap(x)).ToArray();
        }

        internal static ITSplineSurfaceEntity[] Unwrap(IEnumerable<TSplineSurface> o)
        {
            return o.Select(x => Unwrap(x)).ToArray();
        }

        internal static ITSplineSurfaceEntity Unwrap(TSplineSurface o)
        {
            return o.TSplineSurfaceEntity;
        }

        #endregion

        #region Public Constructors

        /// <summary>
        /// Creates a surface based on an input plane.
        /// </summary>
        /// <param name="origin">Specifies the local origin.</param>
        /// <param name="normal">Specifies the normal of the surface.</param>
        /// <param name="minCorner">Mininum bounding corner.</param>
        /// <param name="maxCorner">Maximum bounding corner.</param>
        /// <param name="xSpans">Number of surface spans in U direction (min: 1, max: 128).</param>
        /// <param name="ySpans">Number of surface spans in V direction (min: 1, max: 128).</param>
        /// <param name="symmetry">Specify the initial symmetry settings. (Default: No Symmetry)</param>
        /// <param name="inSmoothMode">True if initial surface is created in smooth mode.</param>
        /// <returns name="TSplineSurface">TSplineSurface</returns>
        public static TSplineSurface ByPlaneOriginNormal([DefaultArgument("Autodesk.DesignScript.Geometry.Point.ByCoordinates(0, 0, 0)")] Point origin,
            [DefaultArgument("Autodesk.DesignScript.Geometry.Vector.ByCoordinates(0, 0, 1)")] Vector normal,
            [DefaultArgument("Autodesk.DesignScript.Geometry.Point.ByCoordinates(0, 0)")] Point minCorner, [DefaultArgument("Autodesk.DesignScript.Geometry.Point.ByCoordinates(1, 1)")] Point maxCorner,
            [DefaultArgument("2")]int xSpans,
            [DefaultArgument("2")] int ySpans,
            [DefaultArgument("Autodesk.DesignScript.Geometry.TSplineInitialSymmetry.ByAxial(false, false, false)")] TSplineInitialSymmetry symmetry,
            [DefaultArgument("false")] bool inSmoothMode)
        {
            return Wrap(HostFactory.Factory.TSplineSurfaceByPlaneOriginNormal(Point.Unwrap(origin), Vector.Unwrap(normal), Point.Unwrap(minCorner), Point.Unwrap(maxCorner),
                    xSpans, ySpans, TSplineInitialSymmetry.Unwrap(symmetry), inSmoothMode));
        }

        /// <summary>
        /// Creates a surface based on an input origin, normal and x-axis.
        /// </summary>
        /// <param name="origin">Specifies the local origin.</param>
        /// <param name="normal">Specifies the normal of the surface.</param>
        /// <param name="xAxis">Specifies the x-axis of the surface.</param>
        /// <param name="minCorner">Mininum bounding corner.</param>
        /// <param name="maxCorner">Maximum bounding corner.</param>
        /// <param name="xSpans">Number of surface spans in U direction (min: 1, max: 128).</param>
        /// <param name="ySpans">Number of surface spans in V direction (min: 1, max: 128).</param>
        /// <param name="symmetry">Specify the initial symmetry settings. (Default: No Symmetry)</param>
        /// <param name="inSmoothMode">True if initial surface is created in smooth mode.</param>
        /// <returns name="TSplineSurface">TSplineSurface</returns>
        public static TSplineSurface ByPlaneOriginNormalXAxis([DefaultArgument("Autodesk.DesignScript.Geometry.Point.ByCoordinates(0, 0, 0)")] Point origin,
            [DefaultArgument("Autodesk.DesignScript.Geometry.Vector.ByCoordinates(0, 0, 1)")] Vector normal,
            [DefaultArgument("Autodesk.DesignScript.Geometry.Vector.ByCoordinates(1, 0, 0)")] Vector xAxis,
            [DefaultArgument("Autodesk.DesignScript.Geometry.Point.ByCoordinates(0, 0)")] Point minCorner, [DefaultArgument("Autodesk.DesignScript.Geometry.Point.ByCoordinates(1, 1)")] Point maxCorner,
            [DefaultArgument("2")] int xSpans,
            [DefaultArgument("2")] int ySpans,
            [DefaultArgument("Autodesk.DesignScript.Geometry.TSplineInitialSymmetry.ByAxial(false, false, false)")] TSplineInitialSymmetry symmetry,
            [DefaultArgument("false")] bool inSmoothMode)
        {
            return Wrap(HostFactory.Factory.TSplineSurfaceByPlaneOriginNormalXAxis(Point.Unwrap(origin), Vector.Unwrap(normal), Vector.Unwrap(xAxis), Point.Unwrap(minCorner), Point.Unwrap(maxCorner),
                                               xSpans, ySpans, TSplineInitialSymmetry.Unwrap(symmetry), inSmoothMode));
        }

        /// <summary>
        /// Creates a surface with the specified origin, x-axis and y-axis.
        /// </summary>
        /// <param name="origin">Specifies the local origin.</param>
        /// <param name="xAxis">Specifies the x-axis of the surface.</param>
        /// <param name="yAxis">Specifies the y-axis of the surface.</param>
        /// <param name="minCorner">Mininum bounding corner.</param>
        /// <param name="maxCorner">Maximum bounding corner.</param>
        /// <param name="xSpans">Number of surface spans in U direction (min: 1, max: 128).</param>
        /// <param name="ySpans">Number of surface spans in V direction (min: 1, max: 128).</param>
        /// <param name="symmetry">Specify the initial symmetry settings. (Default: No Symmetry)</param>
        /// <param name="inSmoothMode">True if initial surface is created in smooth mode.</param>
        /// <returns name="TSplineSurface">TSplineSurface</returns>
        public static TSplineSurface ByPlaneOriginXAxisYAxis([DefaultArgument("Autodesk.DesignScript.Geometry.Point.ByCoordinates(0, 0, 0)")] Point origin,
            [DefaultArgument("Autodesk.DesignScript.Geometry.Vector.ByCoordinates(1, 0, 0)")] Vector xAxis,
            [DefaultArgument("Autodesk.DesignScript.Geometry.Vector.ByCoordinates(0, 1, 0)")] Vector yAxis,
            [DefaultArgument("Autodesk.DesignScript.Geometry.Point.ByCoordinates(0, 0)")] Point minCorner, [DefaultArgument("Autodesk.DesignScript.Geometry.Point.ByCoordinates(1, 1)")] Point maxCorner,
            [DefaultArgument("2")] int xSpans,
            [DefaultArgument("2")] int ySpans,
            [DefaultArgument("Autodesk.DesignScript.Geometry.TSplineInitialSymmetry.ByAxial(false, false, false)")] TSplineInitialSymmetry symmetry,
            [DefaultArgument("false")] bool inSmoothMode)
        {
            return Wrap(HostFactory.Factory.TSplineSurfaceByPlaneOriginXAxisYAxis(Point.Unwrap(origin), Vector.Unwrap(xAxis), Vector.Unwrap(yAxis), Point.Unwrap(minCorner), Point.Unwrap(maxCorner),
                                               xSpans, ySpans, TSplineInitialSymmetry.Unwrap(symmetry), inSmoothMode));
        }
        
        /// <summary>
        /// Creates a surface by specifying a best fit through input points.
        /// </summary>
        /// <param name="points">Input points to create surface.</param>
        /// <param name="minCorner">Mininum bounding corner.</param>
        /// <param name="maxCorner">Maximum bounding corner.</param>
        /// <param name="xSpans">Number of surface spans in U direction (min: 1, max: 128).</param>
        /// <param name="ySpans">Number of surface spans in V direction (min: 1, max: 128).</param>
        /// <param name="symmetry">Specify the initial symmetry settings. (Default: No Symmetry)</param>
        /// <param name="inSmoothMode">True if initial surface is created in smooth mode.</param>
        /// <returns name="TSplineSurface">TSplineSurface</returns>
        public static TSplineSurface ByPlaneBestFitThroughPoints(IEnumerable<Point> points,
            [DefaultArgument("Autodesk.DesignScript.Geometry.Point.ByCoordinates(0, 0)")] Point minCorner, [DefaultArgument("Autodesk.DesignScript.Geometry.Point.ByCoordinates(1, 1)")] Point maxCorner,
            [DefaultArgument("2")] int xSpans,
            [DefaultArgument("2")] int ySpans,
            [DefaultArgument("Autodesk.DesignScript.Geometry.TSplineInitialSymmetry.ByAxial(false, false, false)")] TSplineInitialSymmetry symmetry,
            [DefaultArgument("false")] bool inSmoothMode)
        {
            return Wrap(HostFactory.Factory.TSplineSurfaceByPlaneBestFitThroughPoints(Point.Unwrap(points), Point.Unwrap(minCorner), Point.Unwrap(maxCorner),
                                                                                      xSpans, ySpans, TSplineInitialSymmetry.Unwrap(symmetry), inSmoothMode));
        }

        /// <summary>
        /// Creates a surface from the input line and point.
        /// </summary>
        /// <param name="line">Specifies the line to create the surface on.</param>
        /// <param name="point">Input point.</param>
        /// <param name="minCorner">Mininum bounding corner.</param>
        /// <param name="maxCorner">Maximum bounding corner.</param>
        /// <param name="xSpans">Number of surface spans in U direction (min: 1, max: 128).</param>
        /// <param name="ySpans">Number of surface spans in V direction (min: 1, max: 128).</param>
        /// <param name="symmetry">Specify the initial symmetry settings. (Default: No Symmetry)</param>
        /// <param name="inSmoothMode">True if initial surface is created in smooth mode.</param>
        /// <returns name="TSplineSurface">TSplineSurface</returns>
        public static TSplineSurface ByPlaneLineAndPoint(Line line, Point point,
            [DefaultArgument("Autodesk.DesignScript.Geometry.Point.ByCoordinates(0, 0)")] Point minCorner, [DefaultArgument("Autodesk.DesignScript.Geometry.Point.ByCoordinates(1, 1)")] Point maxCorner,
            [DefaultArgument("2")] int xSpans,
            [DefaultArgument("2")] int ySpans,
            [DefaultArgument("Autodesk.DesignScript.Geometry.TSplineInitialSymmetry.ByAxial(false, false, false)")] TSplineInitialSymmetry symmetry,
            [DefaultArgument("false")] bool inSmoothMode)
        {
            return Wrap(HostFactory.Factory.TSplineSurfaceByPlaneLineAndPoint(Line.Unwrap(line), Point.Unwrap(point), Point.Unwrap(minCorner), Point.Unwrap(maxCorner),
                xSpans, ySpans, TSplineInitialSymmetry.Unwrap(symmetry), inSmoothMode));
        }

        /// <summary>
        /// Creates a surface from the input three points.
        /// </summary>
        /// <param name="p1">Input point.</param>
        /// <param name="p2">Input point.</param>
        /// <param name="p3">Input point.</param>
        /// <param name="minCorner">Mininum bounding corner.</param>
        /// <param name="maxCorner">Maximum bounding corner.</param>
        /// <param name="xSpans">Number of surface spans in U direction (min: 1, max: 128).</param>
        /// <param name="ySpans">Number of surface spans in V direction (min: 1, max: 128).</param>
        /// <param name="symmetry">Specify the initial symmetry settings. (Default: No Symmetry)</param>
        /// <param name="inSmoothMode">True if initial surface is created in smooth mode.</param>
        /// <returns name="TSplineSurface">TSplineSurface</returns>
        public static TSplineSurface ByPlaneThreePoints(Point p1, Point p2, Point p3,
            [DefaultArgument("Autodesk.DesignScript.Geometry.Point.ByCoordinates(0, 0)")] Point minCorner, [DefaultArgument("Autodesk.DesignScript.Geometry.Point.ByCoordinates(1, 1)")] Point maxCorner,
            [DefaultArgument("2")] int xSpans,
            [DefaultArgument("2")] int ySpans,
            [DefaultArgument("Autodesk.DesignScript.Geometry.TSplineInitialSymmetry.ByAxial(false, false, false)")] TSplineInitialSymmetry symmetry,
            [DefaultArgument("false")] bool inSmoothMode)
        {
            return Wrap(HostFactory.Factory.TSplineSurfaceByPlaneThreePoints(Point.Unwrap(p1), Point.Unwrap(p2), Point.Unwrap(p3), Point.Unwrap(minCorner), Point.Unwrap(maxCorner),
                xSpans, ySpans, TSplineInitialSymmetry.Unwrap(symmetry), inSmoothMode));
        }

        /// <summary>
        /// Creates a surface based on a cylinder.
        /// </summary>
        /// <param name="cs">Input coordinate system.</param>
        /// <param name="radius">Surface radius.</param>
        /// <param name="height">Surface height.</param>
        /// <param name="radiusSpans">Number of surface spans radially (min: 1, max: 128).</param>
        /// <param name="heightSpans">Number of surface spans in the axial direction (min: 1, max: 128).</param>
        /// <param name="symmetry">Specify the initial symmetry settings. (Default: No Symmetry)</param>
        /// <param name="inSmoothMode">True if initial surface is created in smooth mode.</param>
        /// <returns name="TSplineSurface">TSplineSurface</returns>
        public static TSplineSurface ByCylinderRadiusHeight([DefaultArgument("Autodesk.DesignScript.Geometry.CoordinateSystem.ByOrigin(0, 0, 0)")]CoordinateSystem cs,
            [DefaultArgument("1")]double radius, [DefaultArgument("1")]double height,
            [DefaultArgument("8")] int radiusSpans,
            [DefaultArgument("4")] int heightSpans,
            [DefaultArgument("Autodesk.DesignScript.Geometry.TSplineInitialSymmetry.ByAxial(false, false, false)")] TSplineInitialSymmetry symmetry,
            [DefaultArgument("false")] bool inSmoothMode)
        {
            DesignScriptEntity.CheckArgsForAsmExtents(new List<double> { radius, height });

            radius /= DesignScriptEntity.scaleFactor;
            height /= DesignScriptEntity.scaleFactor;

            return Wrap(HostFactory.Factory.TSplineSurfaceByCylinderRadiusHeight(CoordinateSystem.Unwrap(cs), radius, height, radiusSpans, heightSpans, TSplineInitialSymmetry.Unwrap(symmetry), inSmoothMode));
        }

        /// <summary>
        /// Creates a surface from input points and radius.
        /// </summary>
        /// <param name="startPoint">Point to start the surface.</param>
        /// <param name="endPoint">Point to end the surface.</param>
        /// <param name="radius">Surface radius.</param>
        /// <param name="radiusSpans">Number of surface spans radially (min: 1, max: 128).</param>
        /// <param name="heightSpans">Number of surface spans in the axial direction (min: 1, max: 128).</param>
        /// <param name="symmetry">Specify the initial symmetry settings. (Default: No Symmetry)</param>
        /// <param name="inSmoothMode">True if initial surface is created in smooth mode.</param>
        /// <returns name="TSplineSurface">TSplineSurface</returns>
        public static TSplineSurface ByCylinderPointsRadius([DefaultArgument("Autodesk.DesignScript.Geometry.Point.ByCoordinates(0, 0, 0)")]Point startPoint,
            [DefaultArgument("Autodesk.DesignScript.Geometry.Point.ByCoordinates(0, 0, 1)")]Point endPoint,
            [DefaultArgument("1")]double radius,
            [DefaultArgument("8")] int radiusSpans,
            [DefaultArgument("4")] int heightSpans,
            [DefaultArgument("Autodesk.DesignScript.Geometry.TSplineInitialSymmetry.ByAxial(false, false, false)")] TSplineInitialSymmetry symmetry,
            [DefaultArgument("false")] bool inSmoothMode)
        {
            DesignScriptEntity.CheckArgsForAsmExtents(new List<double> { radius });

            radius /= DesignScriptEntity.scaleFactor;

            return Wrap(HostFactory.Factory.TSplineSurfaceByCylinderPointsRadius(Point.Unwrap(startPoint), Point.Unwrap(endPoint), radius, radiusSpans, heightSpans, TSplineInitialSymmetry.Unwrap(symmetry), inSmoothMode));
        }

        /// <summary>
        /// Creates a surface based on input points and radius at the start.
        /// </summary>
        /// <param name="startPoint">Point to start the surface.</param>
        /// <param name="endPoint">Point to end the surface.</param>
        /// <param name="radius">Surface radius.</param>
        /// <param name="radiusSpans">Number of surface spans radially (min: 1, max: 128).</param>
        /// <param name="heightSpans">Number of surface spans in the axial direction (min: 1, max: 128).</param>
        /// <param name="symmetry">Specify the initial symmetry settings. (Default: No Symmetry)</param>
        /// <param name="inSmoothMode">True if initial surface is created in smooth mode.</param>
        /// <returns name="TSplineSurface">TSplineSurface</returns>
        public static TSplineSurface ByConePointsRadius([DefaultArgument("Autodesk.DesignScript.Geometry.Point.ByCoordinates(0, 0, 0)")]Point startPoint,
            [DefaultArgument("Autodesk.DesignScript.Geometry.Point.ByCoordinates(0, 0, 1)")]Point endPoint,
            [DefaultArgument("1")]double radius,
            [DefaultArgument("8")] int radiusSpans,
            [DefaultArgument("4")] int heightSpans,
            [DefaultArgument("Autodesk.DesignScript.Geometry.TSplineInitialSymmetry.ByAxial(false, false, false)")] TSplineInitialSymmetry symmetry,
            [DefaultArgument("false")] bool inSmoothMode)
        {
            DesignScriptEntity.CheckArgsForAsmExtents(new List<double> { radius });

            radius /= DesignScriptEntity.scaleFactor;

            return Wrap(HostFactory.Factory.TSplineSurfaceByConePointsRadius(Point.Unwrap(startPoint), Point.Unwrap(endPoint), radius, radiusSpans, heightSpans, TSplineInitialSymmetry.Unwrap(symmetry), inSmoothMode));
        }

        /// <summary>
        /// Creates a surface from input points and radii.
        /// </summary>
        /// <param name="startPoint">Point to start the surface.</param>
        /// <param name="endPoint">Point to end the surface.</param>
        /// <param name="startRadius">Surface radius at the start.</param>
        /// <param name="endRadius">Surface radius at the end.</param>
        /// <param name="radiusSpans">Number of surface spans radially (min: 1, max: 128).</param>
        /// <param name="heightSpans">Number of surface spans in the axial direction (min: 1, max: 128).</param>
        /// <param name="symmetry">Specify the initial symmetry settings. (Default: No Symmetry)</param>
        /// <param name="inSmoothMode">True if initial surface is created in smooth mode.</param>
        /// <returns name="TSplineSurface">TSplineSurface</returns>
        public static TSplineSurface ByConePointsRadii([DefaultArgument("Autodesk.DesignScript.Geometry.Point.ByCoordinates(0, 0, 0)")]Point startPoint,
            [DefaultArgument("Autodesk.DesignScript.Geometry.Point.ByCoordinates(0, 0, 1)")]Point endPoint,
            [DefaultArgument("1")]double startRadius, [DefaultArgument("0")]double endRadius,
            [DefaultArgument("8")] int radiusSpans,
            [DefaultArgument("4")] int heightSpans,
            [DefaultArgument("Autodesk.DesignScript.Geometry.TSplineInitialSymmetry.ByAxial(false, false, false)")] TSplineInitialSymmetry symmetry,
            [DefaultArgument("false")] bool inSmoothMode)
        {
            DesignScriptEntity.CheckArgsForAsmExtents(new List<double> { startRadius, endRadius });

            startRadius /= DesignScriptEntity.scaleFactor;
            endRadius /= DesignScriptEntity.scaleFactor;

            return Wrap(HostFactory.Factory.TSplineSurfaceByConePointsRadii(Point.Unwrap(startPoint), Point.Unwrap(endPoint), startRadius, endRadius, radiusSpans, heightSpans, TSplineInitialSymmetry.Unwrap(symmetry), inSmoothMode));
        }

        /// <summary>
        /// Creates a surface based on input coordinate system, radius and height.
        /// </summary>
        /// <param name="cs">Input coordinate system.</param>
        /// <param name="height">Surface height.</param>
        /// <param name="radius">Surface radius.</param>
        /// <param name="radiusSpans">Number of surface spans radially (min: 1, max: 128).</param>
        /// <param name="heightSpans">Number of surface spans in the axial direction (min: 1, max: 128).</param>
        /// <param name="symmetry">Specify the initial symmetry settings. (Default: No Symmetry)</param>
        /// <param name="inSmoothMode">True if initial surface is created in smooth mode.</param>
        /// <returns name="TSplineSurface">TSplineSurface</returns>
        public static TSplineSurface ByConeCoordinateSystemHeightRadius([DefaultArgument("Autodesk.DesignScript.Geometry.CoordinateSystem.ByOrigin(0, 0, 0)")]CoordinateSystem cs,
            [DefaultArgument("1")] double height, [DefaultArgument("1")]double radius,
            [DefaultArgument("8")] int radiusSpans,
            [DefaultArgument("4")] int heightSpans,
            [DefaultArgument("Autodesk.DesignScript.Geometry.TSplineInitialSymmetry.ByAxial(false, false, false)")] TSplineInitialSymmetry symmetry,
            [DefaultArgument("false")] bool inSmoothMode)
        {
            DesignScriptEntity.CheckArgsForAsmExtents(new List<double> { height, radius });

            height /= DesignScriptEntity.scaleFactor;
            radius /= DesignScriptEntity.scaleFactor;

            return Wrap(HostFactory.Factory.TSplineSurfaceByConeCoordinateSystemHeightRadius(CoordinateSystem.Unwrap(cs), height, radius, radiusSpans, heightSpans, TSplineInitialSymmetry.Unwrap(symmetry), inSmoothMode));
        }

        /// <summary>
        /// Creates a surface based on input coordinate system, height and radii.
        /// </summary>
        /// <param name="cs">Input coordinate system.</param>
        /// <param name="height">Surface height.</param>
        /// <param name="startRadius">Surface radius at the start.</param>
        /// <param name="endRadius">Surface radius at the end.</param>
        /// <param name="radiusSpans">Number of surface spans radially (min: 1, max: 128).</param>
        /// <param name="heightSpans">Number of surface spans in the axial direction (min: 1, max: 128).</param>
        /// <param name="symmetry">Specify the initial symmetry settings. (Default: No Symmetry)</param>
        /// <param name="inSmoothMode">True if initial surface is created in smooth mode.</param>
        /// <returns name="TSplineSurface">TSplineSurface</returns>
        public static TSplineSurface ByConeCoordinateSystemHeightRadii([DefaultArgument("Autodesk.DesignScript.Geometry.CoordinateSystem.ByOrigin(0, 0, 0)")]CoordinateSystem cs,
            [DefaultArgument("1")] double height,
            [DefaultArgument("1")]double startRadius,
            [DefaultArgument("0")]double endRadius,
            [DefaultArgument("8")] int radiusSpans,
            [DefaultArgument("4")] int heightSpans,
            [DefaultArgument("Autodesk.DesignScript.Geometry.TSplineInitialSymmetry.ByAxial(false, false, false)")] TSplineInitialSymmetry symmetry,
            [DefaultArgument("false")] bool inSmoothMode)
        {
            DesignScriptEntity.CheckArgsForAsmExtents(new List<double> { height, startRadius, endRadius });

            height /= DesignScriptEntity.scaleFactor;
            startRadius /= DesignScriptEntity.scaleFactor;
            endRadius /= DesignScriptEntity.scaleFactor;

            return Wrap(HostFactory.Factory.TSplineSurfaceByConeCoordinateSystemHeightRadii(CoordinateSystem.Unwrap(cs), height, startRadius, endRadius, radiusSpans,heightSpans, TSplineInitialSymmetry.Unwrap(symmetry), inSmoothMode));
        }

        /// <summary>
        /// Creates a sphere based on input center point and radius.
        /// </summary>
        /// <param name="centerPoint">Sphere center point.</param>
        /// <param name="radius">Surface radius.</param>
        /// <param name="radiusSpans">Number of surface spans radially (min: 1, max: 128).</param>
        /// <param name="heightSpans">Number of surface spans in the axial direction (min: 1, max: 128).</param>
        /// <param name="symmetry">Specify the initial symmetry settings. (Default: No Symmetry)</param>
        /// <param name="inSmoothMode">True if initial surface is created in smooth mode.</param>
        /// <returns name="TSplineSurface">TSplineSurface</returns>
        public static TSplineSurface BySphereCenterPointRadius([DefaultArgument("Autodesk.DesignScript.Geometry.Point.ByCoordinates(0, 0, 0)")]Point centerPoint, [DefaultArgument("1")]double radius,
            [DefaultArgument("8")] int radiusSpans,
            [DefaultArgument("4")] int heightSpans,
            [DefaultArgument("Autodesk.DesignScript.Geometry.TSplineInitialSymmetry.ByAxial(false, false, false)")] TSplineInitialSymmetry symmetry,
            [DefaultArgument("false")] bool inSmoothMode)
        {
            DesignScriptEntity.CheckArgsForAsmExtents(new List<double> { radius });

            radius /= DesignScriptEntity.scaleFactor;

            return Wrap(HostFactory.Factory.TSplineSurfaceBySphereCenterPointRadius(Point.Unwrap(centerPoint), radius, radiusSpans, heightSpans, TSplineInitialSymmetry.Unwrap(symmetry), inSmoothMode));
        }

        /// <summary>
        /// Creates a sphere from through four input points.
        /// </summary>
        /// <param name="points">Points to create sphere</param>
        /// <param name="radiusSpans">Number of surface spans radially (min: 1, max: 128).</param>
        /// <param name="heightSpans">Number of surface spans in the axial direction (min: 1, max: 128).</param>
        /// <param name="symmetry">Specify the initial symmetry settings. (Default: No Symmetry)</param>
        /// <param name="inSmoothMode">True if initial surface is created in smooth mode.</param>
        /// <returns name="TSplineSurface">TSplineSurface</returns>
        public static TSplineSurface BySphereFourPoints(IEnumerable<Point> points,
            [DefaultArgument("8")] int radiusSpans,
            [DefaultArgument("4")] int heightSpans,
            [DefaultArgument("Autodesk.DesignScript.Geometry.TSplineInitialSymmetry.ByAxial(false, false, false)")] TSplineInitialSymmetry symmetry,
            [DefaultArgument("false")] bool inSmoothMode)
        {
            return Wrap(HostFactory.Factory.TSplineSurfaceBySphereFourPoints(Point.Unwrap(points), radiusSpans, heightSpans, TSplineInitialSymmetry.Unwrap(symmetry), inSmoothMode));
        }

        /// <summary>
        /// Creates a sphere by computing best fit through input points.
        /// </summary>
        /// <param name="points">Points to create sphere</param>
        /// <param name="radiusSpans">Number of surface spans radially (min: 1, max: 128).</param>
        /// <param name="heightSpans">Number of surface spans in the axial direction (min: 1, max: 128).</param>
        /// <param name="symmetry">Specify the initial symmetry settings. (Default: No Symmetry)</param>
        /// <param name="inSmoothMode">True if initial surface is created in smooth mode.</param>
        /// <returns name="TSplineSurface">TSplineSurface</returns>
        public static TSplineSurface BySphereBestFit(IEnumerable<Point> points,
            [DefaultArgument("8")] int radiusSpans,
            [DefaultArgument("4")] int heightSpans,
            [DefaultArgument("Autodesk.DesignScript.Geometry.TSplineInitialSymmetry.ByAxial(false, false, false)")] TSplineInitialSymmetry symmetry,
            [DefaultArgument("false")] bool inSmoothMode)
        {
            return Wrap(HostFactory.Factory.TSplineSurfaceBySphereBestFit(Point.Unwrap(points), radiusSpans, heightSpans, TSplineInitialSymmetry.Unwrap(symmetry), inSmoothMode));
        }

        /// <summary>
        /// Creates a surface based on a torus coordinate system, inner and outer radius.
        /// </summary>
        /// <param name="cs">Input coordinate system.</param>
        /// <param name="innerRadius">Inner radius of torus surface</param>
        /// <param name="outerRadius">Outer radius of torus surface</param>
        /// <param name="innerRadiusSpans">Number of surface spans radially in inner radius (min: 1, max: 128). Recommended spans should be outerRadiusSpans / 2.</param>
        /// <param name="outerRadiusSpans">Number of surface spans in outer radius (min: 1, max: 128).</param>
        /// <param name="symmetry">Specify the initial symmetry settings. (Default: No Symmetry)</param>
        /// <param name="inSmoothMode">True if initial surface is created in smooth mode.</param>
        /// <returns name="TSplineSurface">TSplineSurface</returns>
        public static TSplineSurface ByTorusCoordinateSystemRadii([DefaultArgument("Autodesk.DesignScript.Geometry.CoordinateSystem.ByOrigin(0, 0, 0)")]CoordinateSystem cs,
            [DefaultArgument("1")] double innerRadius,
            [DefaultArgument("2")] double outerRadius,
            [DefaultArgument("8")] int innerRadiusSpans,
            [DefaultArgument("16")] int outerRadiusSpans,
            [DefaultArgument("Autodesk.DesignScript.Geometry.TSplineInitialSymmetry.ByAxial(false, false, false)")] TSplineInitialSymmetry symmetry,
            [DefaultArgument("false")] bool inSmoothMode)
        {
            DesignScriptEntity.CheckArgsForAsmExtents(new List<double> { innerRadius, outerRadius });

            innerRadius /= DesignScriptEntity.scaleFactor;
            outerRadius /= DesignScriptEntity.scaleFactor;

            return Wrap(HostFactory.Factory.TSplineSurfaceByTorusCoordinateSystemRadii(CoordinateSystem.Unwrap(cs), innerRadius, outerRadius, innerRadiusSpans, outerRadiusSpans, TSplineInitialSymmetry.Unwrap(symmetry), inSmoothMode));
        }

        /// <summary>
        /// Creates a surface based on a torus center, inner and outer radius.
        /// </summary>
        /// <param name="center">Center of torus</param>
        /// <param name="innerRadius">Inner radius of torus surface</param>
        /// <param name="outerRadius">Outer radius of torus surface</param>
        /// <param name="innerRadiusSpans">Number of surface spans radially in inner radius (min: 1, max: 128). Recommended spans should be outerRadiusSpans / 2.</param>
        /// <param name="outerRadiusSpans">Number of surface spans in outer radius (min: 1, max: 128).</param>
        /// <param name="symmetry">Specify the initial symmetry settings. (Default: No Symmetry)</param>
        /// <param name="inSmoothMode">True if initial surface is created in smooth mode.</param>
        /// <returns name="TSplineSurface">TSplineSurface</returns>
        public static TSplineSurface ByTorusCenterRadii([DefaultArgument("Autodesk.DesignScript.Geometry.Point.ByCoordinates(0, 0, 0)")]Point center, [DefaultArgument("1")]double innerRadius, [DefaultArgument("2")]double outerRadius,
            [DefaultArgument("8")] int innerRadiusSpans,
            [DefaultArgument("16")] int outerRadiusSpans,
            [DefaultArgument("Autodesk.DesignScript.Geometry.TSplineInitialSymmetry.ByAxial(false, false, false)")] TSplineInitialSymmetry symmetry,
            [DefaultArgument("false")] bool inSmoothMode)
        {
            DesignScriptEntity.CheckArgsForAsmExtents(new List<double> { innerRadius, outerRadius });

            innerRadius /= DesignScriptEntity.scaleFactor;
            outerRadius /= DesignScriptEntity.scaleFactor;

            return Wrap(HostFactory.Factory.TSplineSurfaceByTorusCenterRadii(Point.Unwrap(center), innerRadius, outerRadius, innerRadiusSpans, outerRadiusSpans, TSplineInitialSymmetry.Unwrap(symmetry), inSmoothMode));
        }

        /// <summary>
        /// Creates a surface that resembles a box.
        /// </summary>
        /// <param name="width">Width (X-axis) of the box.</param>
        /// <param name="length">Length (Y-axis) of the box.</param>
        /// <param name="height">Height (Z-axis) of the box.</param>
        /// <param name="xSpans">Number of surface spans for placement along its x-axis (min: 2, max: 128).</param>
        /// <param name="ySpans">Number of surface spans for placement along its y-axis (min: 2, max: 128).</param>
        /// <param name="zSpans">Number of surface spans for placement along its z-axis (min: 2, max: 128).</param>
        /// <param name="symmetry">Specify the initial symmetry settings. (Default: No Symmetry)</param>
        /// <param name="inSmoothMode">True if initial surface is created in smooth mode.</param>
        /// <returns name="TSplineSurface">TSplineSurface</returns>
        public static TSplineSurface ByBoxLengths([DefaultArgument("1")]double width, [DefaultArgument("1")]double length, [DefaultArgument("1")] double height,
            [DefaultArgument("2")] int xSpans, [DefaultArgument("2")] int ySpans, [DefaultArgument("2")] int zSpans,
            [DefaultArgument("Autodesk.DesignScript.Geometry.TSplineInitialSymmetry.ByAxial(false, false, false)")] TSplineInitialSymmetry symmetry,
            [DefaultArgument("false")] bool inSmoothMode)
        {
            DesignScriptEntity.CheckArgsForAsmExtents(new List<double> { width, length, height });

            width /= DesignScriptEntity.scaleFactor;
            length /= DesignScriptEntity.scaleFactor;
            height /= DesignScriptEntity.scaleFactor;

            return Wrap(HostFactory.Factory.TSplineSurfaceByBoxLengths(width, length, height, xSpans, ySpans, zSpans, TSplineInitialSymmetry.Unwrap(symmetry), inSmoothMode));
        }

        /// <summary>
        /// Creates a surface that resembles a box.
        /// </summary>
        /// <param name="origin">Origin of the box.</param>
        /// <param name="width">Width (X-axis) of the box.</param>
        /// <param name="length">Length (Y-axis) of the box.</param>
        /// <param name="height">Height (Z-axis) of the box.</param>
        /// <param name="xSpans">Number of surface spans for placement along its x-axis (min: 2, max: 128).</param>
        /// <param name="ySpans">Number of surface spans for placement along its y-axis (min: 2, max: 128).</param>
        /// <param name="zSpans">Number of surface spans for placement along its z-axis (min: 2, max: 128).</param>
        /// <param name="symmetry">Specify the initial symmetry settings. (Default: No Symmetry)</param>
        /// <param name="inSmoothMode">True if initial surface is created in smooth mode.</param>
        /// <returns name="TSplineSurface">TSplineSurface</returns>
        public static TSplineSurface ByBoxLengths([DefaultArgument("Autodesk.DesignScript.Geometry.Point.ByCoordinates(0, 0, 0)")]Point origin, [DefaultArgument("1")]double width,
            [DefaultArgument("1")]double length, [DefaultArgument("1")] double height,
            [DefaultArgument("2")] int xSpans, [DefaultArgument("2")] int ySpans, [DefaultArgument("2")] int zSpans,
            [DefaultArgument("Autodesk.DesignScript.Geometry.TSplineInitialSymmetry.ByAxial(false, false, false)")] TSplineInitialSymmetry symmetry,
            [DefaultArgument("false")] bool inSmoothMode)
        {
            DesignScriptEntity.CheckArgsForAsmExtents(new List<double> { width, length, height });

            width /= DesignScriptEntity.scaleFactor;
            length /= DesignScriptEntity.scaleFactor;
            height /= DesignScriptEntity.scaleFactor;

            return Wrap(HostFactory.Factory.TSplineSurfaceByBoxLengths(Point.Unwrap(origin), width, length, height, xSpans, ySpans, zSpans, TSplineInitialSymmetry.Unwrap(symmetry), inSmoothMode));
        }

        /// <summary>
        /// Creates a surface that resembles a box.
        /// </summary>
        /// <param name="cs">Coordinate system.</param>
        /// <param name="width">Width (X-axis) of the box.</param>
        /// <param name="length">Length (Y-axis) of the box.</param>
        /// <param name="height">Height (Z-axis) of the box.</param>
        /// <param name="xSpans">Number of surface spans for placement along its x-axis (min: 2, max: 128).</param>
        /// <param name="ySpans">Number of surface spans for placement along its y-axis (min: 2, max: 128).</param>
        /// <param name="zSpans">Number of surface spans for placement along its z-axis (min: 2, max: 128).</param>
        /// <param name="symmetry">Specify the initial symmetry settings. (Default: No Symmetry)</param>
        /// <param name="inSmoothMode">True if initial surface is created in smooth mode.</param>
        /// <returns name="TSplineSurface">TSplineSurface</returns>
        public static TSplineSurface ByBoxLengths([DefaultArgument("Autodesk.DesignScript.Geometry.CoordinateSystem.ByOrigin(0, 0, 0)")]CoordinateSystem cs, [DefaultArgument("1")]double width,
            [DefaultArgument("1")]double length, [DefaultArgument("1")] double height,
            [DefaultArgument("2")] int xSpans, [DefaultArgument("2")] int ySpans, [DefaultArgument("2")] int zSpans,
            [DefaultArgument("Autodesk.DesignScript.Geometry.TSplineInitialSymmetry.ByAxial(false, false, false)")] TSplineInitialSymmetry symmetry,
            [DefaultArgument("false")] bool inSmoothMode)
        {
            DesignScriptEntity.CheckArgsForAsmExtents(new List<double> { width, length, height });

            width /= DesignScriptEntity.scaleFactor;
            length /= DesignScriptEntity.scaleFactor;
            height /= DesignScriptEntity.scaleFactor;

            return Wrap(HostFactory.Factory.TSplineSurfaceByBoxLengths(CoordinateSystem.Unwrap(cs), width, length, height, xSpans, ySpans, zSpans, TSplineInitialSymmetry.Unwrap(symmetry), inSmoothMode));
        }

        /// <summary>
        /// Creates a surface that resembles a box from the input corners.
        /// </summary>
        /// <param name="lowPoint">Lowest point of the box.</param>
        /// <param name="highPoint">Highest point of the box.</param>
        /// <param name="xSpans">Number of surface spans for placement along its x-axis (min: 2, max: 128).</param>
        /// <param name="ySpans">Number of surface spans for placement along its y-axis (min: 2, max: 128).</param>
        /// <param name="zSpans">Number of surface spans for placement along its z-axis (min: 2, max: 128).</param>
        /// <param name="symmetry">Specify the initial symmetry settings. (Default: No Symmetry)</param>
        /// <param name="inSmoothMode">True if initial surface is created in smooth mode.</param>
        /// <returns name="TSplineSurface">TSplineSurface</returns>
        public static TSplineSurface ByBoxCorners([DefaultArgument("Autodesk.DesignScript.Geometry.Point.ByCoordinates(0, 0, 0)")]Point lowPoint,
            [DefaultArgument("Autodesk.DesignScript.Geometry.Point.ByCoordinates(1, 1, 1)")]Point highPoint,
            [DefaultArgument("2")] int xSpans, [DefaultArgument("2")] int ySpans, [DefaultArgument("2")] int zSpans,
            [DefaultArgument("Autodesk.DesignScript.Geometry.TSplineInitialSymmetry.ByAxial(false, false, false)")] TSplineInitialSymmetry symmetry,
            [DefaultArgument("false")] bool inSmoothMode)
        {
            return Wrap(HostFactory.Factory.TSplineSurfaceByBoxCorners(Point.Unwrap(lowPoint), Point.Unwrap(highPoint), xSpans, ySpans, zSpans, TSplineInitialSymmetry.Unwrap(symmetry), inSmoothMode));
        }

        /// <summary>
        /// Creates a surface that resembles a quadball on the X axis.
        /// </summary>
        /// <param name="cs">Center of the coordinate system.</param>
        /// <param name="radius">Radius of the quadball.</param>
        /// <param name="spans">Spans of the quadball, where the number of spans divided by 4 is the number of segments around of each axis. (min: 3, max: 128).</param>
        /// <param name="symmetry">Specify the initial symmetry settings. (Default: No Symmetry)</param>
        /// <param name="inSmoothMode">True if initial surface is created in smooth mode.</param>
        /// <returns name="TSplineSurface">TSplineSurface</returns>
        public static TSplineSurface ByQuadballCoordinateSystemRadius([DefaultArgument("Autodesk.DesignScript.Geometry.CoordinateSystem.ByOrigin(0, 0, 0)")]CoordinateSystem cs,
            [DefaultArgument("1")] double radius,
            [DefaultArgument("2")] int spans,
            [DefaultArgument("Autodesk.DesignScript.Geometry.TSplineInitialSymmetry.ByAxial(false, false, false)")] TSplineInitialSymmetry symmetry,
            [DefaultArgument("false")] bool inSmoothMode)
        {
            DesignScriptEntity.CheckArgsForAsmExtents(new List<double> { radius });

            radius /= DesignScriptEntity.scaleFactor;

            return Wrap(HostFactory.Factory.TSplineSurfaceByQuadballCoordinateSystemRadius(CoordinateSystem.Unwrap(cs), radius, spans, TSplineInitialSymmetry.Unwrap(symmetry), inSmoothMode));
        }

        /// <summary>
        /// Creates a surface that resembles a quadball on the X axis.
        /// </summary>
        /// <param name="center">Center of the quadball.</param>
        /// <param name="radius">Radius of the quadball.</param>
        /// <param name="spans">Spans of the quadball, where the number of spans divided by 4 is the number of segments around of each axis. (min: 3, max: 128).</param>
        /// <param name="symmetry">Specify the initial symmetry settings. (Default: No Symmetry)</param>
        /// <param name="inSmoothMode">True if initial surface is created in smooth mode.</param>
        /// <returns name="TSplineSurface">TSplineSurface</returns>
        public static TSplineSurface ByQuadballCenterRadius([DefaultArgument("Autodesk.DesignScript.Geometry.Point.ByCoordinates(0, 0, 0)")]Point center,
            [DefaultArgument("1")] double radius,
            [DefaultArgument("2")] int spans,
            [DefaultArgument("Autodesk.DesignScript.Geometry.TSplineInitialSymmetry.ByAxial(false, false, false)")] TSplineInitialSymmetry symmetry,
            [DefaultArgument("false")] bool inSmoothMode)
        {
            DesignScriptEntity.CheckArgsForAsmExtents(new List<double> { radius });

            radius /= DesignScriptEntity.scaleFactor;

            return Wrap(HostFactory.Factory.TSplineSurfaceByQuadballCenterRadius(Point.Unwrap(center), radius, spans, TSplineInitialSymmetry.Unwrap(symmetry), inSmoothMode));
        }

        /// <summary>
        /// Creates a surface that resembles any NurbsSurface with uniform quad spans.
        /// </summary>
        /// <param name="nurbsSurface">NurbsSurface to be converted to TSpline.</param>
        /// <param name="uSpans">Number of surface spans for placement along NurbsSurface's U (min: 2, max: 128).</param>
        /// <param name="vSpans">Number of surface spans for placement along NurbsSurface's V (min: 2, max: 128).</param>
        /// <param name="uUseArcLen">Use Arc Length to compute span placement along U axis.</param>
        /// <param name="vUseArcLen">Use Arc Length to compute span placement along V axis.</param>
        /// <param name="inSmoothMode">True if initial surface is created in smooth mode.</param>
        /// <returns name="TSplineSurface">TSplineSurface</returns>
        public static TSplineSurface ByNurbsSurfaceUniform(NurbsSurface nurbsSurface, [DefaultArgument("8")] int uSpans,
            [DefaultArgument("8")] int vSpans,
            [DefaultArgument("true")] bool uUseArcLen,
            [DefaultArgument("true")] bool vUseArcLen,
            [DefaultArgument("false")] bool inSmoothMode)
        {
            return Wrap(HostFactory.Factory.TSplineSurfaceByNurbsSurfaceUniform(NurbsSurface.Unwrap(nurbsSurface), uSpans, vSpans, uUseArcLen, vUseArcLen, inSmoothMode));
        }

        /// <summary>
        /// Creates a surface that resembles any NurbsSurface with uniform quad spans. Number of spans vary depending on curvature of the surface.
        /// </summary>
        /// <param name="nurbsSurface">NurbsSurface to be converted to TSpline.</param>
        /// <param name="inSmoothMode">True if initial surface is created in smooth mode.</param>
        /// <returns name="TSplineSurface">TSplineSurface</returns>
        public static TSplineSurface ByNurbsSurfaceCurvature(NurbsSurface nurbsSurface, bool inSmoothMode = false)
        {
            return Wrap(HostFactory.Factory.TSplineSurfaceByNurbsSurfaceCurvature(NurbsSurface.Unwrap(nurbsSurface), inSmoothMode));
        }

        /// <summary>
        /// Creates a surface by extruding the input curve.
        /// </summary>
        /// <param name="curve">Curve to extrude.</param>
        /// <param name="direction">Direction of extrusion.</param>
        /// <param name="frontDistance">Distance of the front extrusion.</param>
        /// <param name="backDistance">Distance of the back extrusion.</param>
        /// <param name="frontSpans">Number of surface spans for placement along the height of the front extrusion (min: 1, max: 128).</param>
        /// <param name="backSpans">Number of surface spans for placement along the height of the back extrusion (min: 0, max: 128).</param>
        /// <param name="profileSpans">Number of surface spans for placement along its profile (min: 0, max: 128).</param>
        /// <param name="uniform">Use Uniform spans at the tangent.</param>
        /// <param name="inSmoothMode">True if initial surface is created in smooth mode.</param>
        /// <returns name="TSplineSurface">TSplineSurface</returns>
        public static TSplineSurface ByExtrude(Curve curve,
            [DefaultArgument("Autodesk.DesignScript.Geometry.Vector.ByCoordinates(0, 0, 1)")]Vector direction,
            double frontDistance = 1, double backDistance = 1,
            int frontSpans = 1,
            int backSpans = 0,
            int profileSpans = 0,
            bool uniform = true,
            bool inSmoothMode = false)
        {
            DesignScriptEntity.CheckArgsForAsmExtents(new List<double> { frontDistance, backDistance });

            frontDistance /= DesignScriptEntity.scaleFactor;
            backDistance /= DesignScriptEntity.scaleFactor;

            return Wrap(HostFactory.Factory.TSplineSurfaceByExtrude(Curve.Unwrap(curve), Vector.Unwrap(direction), frontDistance, backDistance, frontSpans, backSpans, profileSpans, uniform, inSmoothMode));
        }

        /// <summary>
        /// Creates a surface from sweeping the input profile.
        /// </summary>
        /// <param name="profile">Profile curve to sweep along a path curve.</param>
        /// <param name="path">Path curve to sweep along a profile.</param>
        /// <param name="parallel">True if profiles are parallel than rotating along the path.</param>
        /// <param name="pathSpans">Number of surface spans for placement along its path (min: 0, max: 128).</param>
        /// <param name="profileSpans">Number of surface spans for placement along its profile (min: 0, max: 128).</param>
        /// <param name="pathUniform">Use Uniform spans on the path.</param>
        /// <param name="profileUniform">Use Uniform spans on the profile.</param>
        /// <param name="inSmoothMode">True if initial surface is created in smooth mode.</param>
        /// <returns name="TSplineSurface">TSplineSurface</returns>
        public static TSplineSurface BySweep(Curve profile,
            Curve path,
            bool parallel = true,
            int pathSpans = 1,
            int profileSpans = 0,
            bool pathUniform = true,
            bool profileUniform = true,
            bool inSmoothMode = false)
        {
            return Wrap(HostFactory.Factory.TSplineSurfaceBySweep(Curve.Unwrap(profile), Curve.Unwrap(path), parallel, pathSpans, profileSpans, pathUniform, profileUniform, inSmoothMode));
        }

        /// <summary>
        /// Creates a surface by revolving an input profile.
        /// </summary>
        /// <param name="profile">Profile curve to revolve.</param>
        /// <param name="axisOrigin">Revolve axis origin</param>
        /// <param name="axisDirection">Revolve axis direction</param>
        /// <param name="startAngle">Revolve start angle</param>
        /// <param name="sweepAngle">Revolve sweep angle</param>
        /// <param name="radialSpans">Number of radial surface spans on revolving the input curve (min: 2, max: 128)</param>
        /// <param name="axialSpans">Number of axial surface spans vertical to the axis of revolve (min: 0, max: 128)</param>
        /// <param name="uniform">Use Uniform Spans</param>
        /// <param name="symmetry">Specify the initial symmetry settings. (Default: No Symmetry)</param>
        /// <param name="inSmoothMode">True if initial surface is created in smooth mode.</param>
        /// <returns name="TSplineSurface">TSplineSurface</returns>
        public static TSplineSurface ByRevolve(Curve profile,
            [DefaultArgument("Autodesk.DesignScript.Geometry.Point.ByCoordinates(0, 0, 0)")]Point axisOrigin,
            [DefaultArgument("Autodesk.DesignScript.Geometry.Vector.ByCoordinates(0, 0, 1)")]Vector axisDirection,
            [DefaultArgument("0")] double startAngle,
            [DefaultArgument("180")] double sweepAngle,
            [DefaultArgument("16")] int radialSpans,
            [DefaultArgument("0")] int axialSpans,
            [DefaultArgument("true")] bool uniform,
            [DefaultArgument("Autodesk.DesignScript.Geometry.TSplineInitialSymmetry.ByAxial(false, false, false)")] TSplineInitialSymmetry symmetry,
            [DefaultArgument("false")] bool inSmoothMode)
        {
            return Wrap(HostFactory.Factory.TSplineSurfaceByRevolve(Curve.Unwrap(profile),
                Point.Unwrap(axisOrigin), Vector.Unwrap(axisDirection),
                startAngle, sweepAngle, radialSpans, axialSpans,
                uniform, TSplineInitialSymmetry.Unwrap(symmetry), inSmoothMode));
        }

        /// <summary>
        /// Creates a surface from building up from lines
        /// </summary>
        /// <param name="lines">Array of lines.</param>
        /// <param name="maxFaceValence">Maximum Face Valence</param>
        /// <param name="snappingTolerance">Snapping Tolerance while building TSplineSurface</param>
        /// <param name="creaseOuterVertices">Crease Outer Vertices</param>
        /// <param name="inSmoothMode">True if initial surface is created in smooth mode.</param>
        /// <returns name="TSplineSurface">TSplineSurface</returns>
        public static TSplineSurface BuildFromLines(IEnumerable<Curve> lines,
            int maxFaceValence = 4,
            double snappingTolerance = 1e-5,
            bool creaseOuterVertices = true,
            bool inSmoothMode = false)
        {
            DesignScriptEntity.CheckArgsForAsmExtents(new List<double> { snappingTolerance });

            snappingTolerance /= DesignScriptEntity.scaleFactor;

            return Wrap(HostFactory.Factory.TSplineSurfaceBuildFromLines(Curve.Unwrap(lines), maxFaceValence, snappingTolerance, creaseOuterVertices, inSmoothMode));
        }

        /// <summary>
        /// Creates a surface by building pipes from given curves.
        /// </summary>
        /// <param name="curves">Curves to build pipes.</param>
        /// <param name="defaultRadius">Default radius for pipes, if radii are unspecified.</param>
        /// <param name="snappingTolerance">Snapping Tolerance while building TSplineSurface.</param>
        /// <param name="segmentsCount">Number of segments on pipes. Same length as curves</param>
        /// <param name="autoHandleStart">Auto Handle pipe start.</param>
        /// <param name="autoHandleEnd">Auto Handle pipe end.</param>
        /// <param name="startRotations">Twist on the start of the pipe.</param>
        /// <param name="endRotations">Twist on the end of the pipe. Same length as curves</param>
        /// <param name="startRadii">Specify the start radius for pipes. Same length as curves</param>
        /// <param name="endRadii">Specify the end radius for pipes. Same length as curves</param>
        /// <param name="startPositions">Specify the start position of pipes. Same length as curves</param>
        /// <param name="endPositions">Specify the end position of pipes. Same length as curves</param>
        /// <param name="inSmoothMode">True if initial surface is created in smooth mode.</param>
        /// <returns name="TSplineSurface">TSplineSurface</returns>
        public static TSplineSurface BuildPipes(IEnumerable<Curve> curves,
            [DefaultArgument("1.0")]double defaultRadius,
            [DefaultArgument("0.001")]double snappingTolerance,
            [DefaultArgument("null")]IEnumerable<int> segmentsCount,
            [DefaultArgument("true")]bool autoHandleStart,
            [DefaultArgument("true")]bool autoHandleEnd,
            [DefaultArgument("null")]IEnumerable<double> startRotations,
            [DefaultArgument("null")]IEnumerable<double> endRotations,
            [DefaultArgument("null")]IEnumerable<double> startRadii,
            [DefaultArgument("null")]IEnumerable<double> endRadii,
            [DefaultArgument("null")]IEnumerable<double> startPositions,
            [DefaultArgument("null")]IEnumerable<double> endPositions,
            [DefaultArgument("false")]bool inSmoothMode)
        {
            defaultRadius /= DesignScriptEntity.scaleFactor;
            snappingTolerance /= DesignScriptEntity.scaleFactor;

            return Wrap(HostFactory.Factory.TSplineSurfaceBuildPipes(Curve.Unwrap(curves),
                defaultRadius,
                snappingTolerance,
                segmentsCount != null ? segmentsCount.ToArray() : null,
                autoHandleStart,
                autoHandleEnd,
                startRotations != null ? startRotations.ToArray() : null,
                endRotations != null ? endRotations.ToArray() : null,
                startRadii != null ? startRadii.Select(x => x / DesignScriptEntity.scaleFactor).ToArray() : null,
                endRadii != null ? endRadii.Select(x => x / DesignScriptEntity.scaleFactor).ToArray() : null,
                startPositions != null ? startPositions.ToArray() : null,
                endPositions != null ? endPositions.ToArray() : null,
                inSmoothMode));
        }

        /// <summary>
        /// Returns a TSplineSurface that is a combination of the input TSplineSurfaces.
        /// </summary>
        /// <param name="tSplineSurfaces">TSpline surfaces to be combined.</param>
        /// <returns name="TSplineSurface">TSplineSurface</returns>
        public static TSplineSurface ByCombinedTSplineSurfaces(IEnumerable<TSplineSurface> tSplineSurfaces)
        {
            return Wrap(HostFactory.Factory.TSplineSurfaceByCombinedTSplineSurfaces(Unwrap(tSplineSurfaces)));
        }

        #endregion
    }
}
