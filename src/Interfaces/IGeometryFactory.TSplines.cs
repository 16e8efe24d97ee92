/*
 * T-spline members of the kernel factory: they read and write TSM and TSS content, make symmetry
 * and reflection settings, and build T-spline surfaces from primitives, planes, curves, NURBS
 * surfaces or other T-spline surfaces. Only the file and text members take a scaleFactor; the
 * builders take their lengths as plain numbers. The builders take span counts, and every one of
 * them except TSplineSurfaceByCombinedTSplineSurfaces takes inSmoothMode, as the loaders do.
 */
namespace Autodesk.DesignScript.Interfaces
{
    public partial interface IGeometryFactory
    {
        /// <summary>
        /// The text counterpart of LoadTSM, as SerializeAsTSM is of SaveTSM.
        /// </summary>
        ITSplineSurfaceEntity DeserializeFromTSM(string content, double scaleFactor, bool inSmoothMode);
        ITSplineSurfaceEntity LoadTSM(string filePath, double scaleFactor, bool inSmoothMode);
        /// <summary>
        /// TSS content can hold several surfaces, hence the array here and in SaveTSS, while the
        /// TSM members handle one.
        /// </summary>
        ITSplineSurfaceEntity[] LoadTSS(string fileName, double scaleFactor, bool inSmoothMode);
        string SaveTSM(ITSplineSurfaceEntity tSplineSurface, string filePath, double scaleFactor);
        string SaveTSS(ITSplineSurfaceEntity[] tSplineSurfaceEntities, string filePath, double scaleFactor);
        string SerializeAsTSM(ITSplineSurfaceEntity tSplineSurface, double scaleFactor);
        /// <summary>
        /// Symmetry comes either by axis, with one flag per coordinate axis, or radially by a count
        /// of symmetric faces; the result goes in as the symmetry argument of the primitive, plane
        /// and revolve builders.
        /// </summary>
        ITSplineInitialSymmetryEntity TSplineInitialSymmetryByAxial(bool xAxis, bool yAxis, bool zAxis);
        ITSplineInitialSymmetryEntity TSplineInitialSymmetryByRadial(int symmetricFaces);
        /// <summary>
        /// Reflections are built from a plane; the radial form adds a segment count and an angle.
        /// </summary>
        ITSplineReflectionEntity TSplineReflectionByAxial(IPlaneEntity plane);
        ITSplineReflectionEntity TSplineReflectionByRadial(IPlaneEntity plane, int segmentsCount, double segmentAngle);
        ITSplineSurfaceEntity TSplineSurfaceBuildFromLines(ICurveEntity[] lines, int maxFaceValence, double snappingTolerance, bool creaseOuterVertices, bool inSmoothMode);
        /// <summary>
        /// Every pipe option beyond defaultRadius comes as an array beside the curve array;
        /// rotations, radii and positions each have a start and an end form.
        /// </summary>
        ITSplineSurfaceEntity TSplineSurfaceBuildPipes(ICurveEntity[] curves, double defaultRadius, double snappingTolerance, int[] segmentsCount, bool autoHandleStart, bool autoHandleEnd, double[] startRotations, double[] endRotations, double[] startRadii, double[] endRadii, double[] startPositions, double[] endPositions, bool inSmoothMode);
        /// <summary>
        /// Box builders: two corner points here, or width, length and height in the three overloads
        /// below, placed nowhere, at an origin point or by a coordinate system, each with a span
        /// count per axis.
        /// </summary>
        ITSplineSurfaceEntity TSplineSurfaceByBoxCorners(IPointEntity lowPoint, IPointEntity highPoint, int xSpans, int ySpans, int zSpans, ITSplineInitialSymmetryEntity symmetry, bool inSmoothMode);
        ITSplineSurfaceEntity TSplineSurfaceByBoxLengths(double width, double length, double height, int xSpans, int ySpans, int zSpans, ITSplineInitialSymmetryEntity symmetry, bool inSmoothMode);
        ITSplineSurfaceEntity TSplineSurfaceByBoxLengths(IPointEntity origin, double width, double length, double height, int xSpans, int ySpans, int zSpans, ITSplineInitialSymmetryEntity symmetry, bool inSmoothMode);
        ITSplineSurfaceEntity TSplineSurfaceByBoxLengths(ICoordinateSystemEntity cs, double width, double length, double height, int xSpans, int ySpans, int zSpans, ITSplineInitialSymmetryEntity symmetry, bool inSmoothMode);
        ITSplineSurfaceEntity TSplineSurfaceByCombinedTSplineSurfaces(ITSplineSurfaceEntity[] tSplineSurfaces);
        /// <summary>
        /// Cone builders come in pairs, two radii or one, placed by a coordinate system or by start
        /// and end points.
        /// </summary>
        ITSplineSurfaceEntity TSplineSurfaceByConeCoordinateSystemHeightRadii(ICoordinateSystemEntity cs, double height, double startRadius, double endRadius, int radiusSpans, int heightSpans, ITSplineInitialSymmetryEntity symmetry, bool inSmoothMode);
        ITSplineSurfaceEntity TSplineSurfaceByConeCoordinateSystemHeightRadius(ICoordinateSystemEntity cs, double height, double radius, int radiusSpans, int heightSpans, ITSplineInitialSymmetryEntity symmetry, bool inSmoothMode);
        ITSplineSurfaceEntity TSplineSurfaceByConePointsRadii(IPointEntity startPoint, IPointEntity endPoint, double startRadius, double endRadius, int radiusSpans, int heightSpans, ITSplineInitialSymmetryEntity symmetry, bool inSmoothMode);
        ITSplineSurfaceEntity TSplineSurfaceByConePointsRadius(IPointEntity startPoint, IPointEntity endPoint, double radius, int radiusSpans, int heightSpans, ITSplineInitialSymmetryEntity symmetry, bool inSmoothMode);
        /// <summary>
        /// Cylinders likewise take two points or a coordinate system, with one radius and separate
        /// radius and height span counts.
        /// </summary>
        ITSplineSurfaceEntity TSplineSurfaceByCylinderPointsRadius(IPointEntity startPoint, IPointEntity endPoint, double radius, int radiusSpans, int heightSpans, ITSplineInitialSymmetryEntity symmetry, bool inSmoothMode);
        ITSplineSurfaceEntity TSplineSurfaceByCylinderRadiusHeight(ICoordinateSystemEntity cs, double radius, double height, int radiusSpans, int heightSpans, ITSplineInitialSymmetryEntity symmetry, bool inSmoothMode);
        /// <summary>
        /// frontDistance pairs with frontSpans and backDistance with backSpans, and profileSpans is
        /// counted apart from both.
        /// </summary>
        ITSplineSurfaceEntity TSplineSurfaceByExtrude(ICurveEntity curve, IVectorEntity direction, double frontDistance, double backDistance, int frontSpans, int backSpans, int profileSpans, bool uniform, bool inSmoothMode);
        /// <summary>
        /// The curvature form takes no span counts, so the kernel chooses them; the uniform form
        /// takes u and v span counts with one arc-length flag per direction.
        /// </summary>
        ITSplineSurfaceEntity TSplineSurfaceByNurbsSurfaceCurvature(INurbsSurfaceEntity nurbsSurface, bool inSmoothMode);
        ITSplineSurfaceEntity TSplineSurfaceByNurbsSurfaceUniform(INurbsSurfaceEntity nurbsSurface, int uSpans, int vSpans, bool uUseArcLen, bool vUseArcLen, bool inSmoothMode);
        /// <summary>
        /// Plane builders share minCorner, maxCorner, xSpans and ySpans and differ only in how the
        /// plane is fixed: best fit through points, a line and a point, origin and normal, the same
        /// with an x axis added, origin and two axes, or three points.
        /// </summary>
        ITSplineSurfaceEntity TSplineSurfaceByPlaneBestFitThroughPoints(IPointEntity[] points, IPointEntity minCorner, IPointEntity maxCorner, int xSpans, int ySpans, ITSplineInitialSymmetryEntity symmetry, bool inSmoothMode);
        ITSplineSurfaceEntity TSplineSurfaceByPlaneLineAndPoint(ILineEntity line, IPointEntity point, IPointEntity minCorner, IPointEntity maxCorner, int xSpans, int ySpans, ITSplineInitialSymmetryEntity symmetry, bool inSmoothMode);
        ITSplineSurfaceEntity TSplineSurfaceByPlaneOriginNormal(IPointEntity origin, IVectorEntity normal, IPointEntity minCorner, IPointEntity maxCorner, int xSpans, int ySpans, ITSplineInitialSymmetryEntity symmetry, bool inSmoothMode);
        ITSplineSurfaceEntity TSplineSurfaceByPlaneOriginNormalXAxis(IPointEntity origin, IVectorEntity normal, IVectorEntity xAxis, IPointEntity minCorner, IPointEntity maxCorner, int xSpans, int ySpans, ITSplineInitialSymmetryEntity symmetry, bool inSmoothMode);
        ITSplineSurfaceEntity TSplineSurfaceByPlaneOriginXAxisYAxis(IPointEntity origin, IVectorEntity xAxis, IVectorEntity yAxis, IPointEntity minCorner, IPointEntity maxCorner, int xSpans, int ySpans, ITSplineInitialSymmetryEntity symmetry, bool inSmoothMode);
        ITSplineSurfaceEntity TSplineSurfaceByPlaneThreePoints(IPointEntity p1, IPointEntity p2, IPointEntity p3, IPointEntity minCorner, IPointEntity maxCorner, int xSpans, int ySpans, ITSplineInitialSymmetryEntity symmetry, bool inSmoothMode);
        ITSplineSurfaceEntity TSplineSurfaceByQuadballCenterRadius(IPointEntity center, double radius, int spans, ITSplineInitialSymmetryEntity symmetry, bool inSmoothMode);
        ITSplineSurfaceEntity TSplineSurfaceByQuadballCoordinateSystemRadius(ICoordinateSystemEntity cs, double radius, int spans, ITSplineInitialSymmetryEntity symmetry, bool inSmoothMode);
        /// <summary>
        /// The revolution's angles come as a start and a sweep, like an arc's StartAngle and
        /// SweepAngle, with separate radial and axial span counts.
        /// </summary>
        ITSplineSurfaceEntity TSplineSurfaceByRevolve(ICurveEntity profile, IPointEntity axisOrigin, IVectorEntity axisDirection, double startAngle, double sweepAngle, int radialSpans, int axialSpans, bool uniform, ITSplineInitialSymmetryEntity symmetry, bool inSmoothMode);
        /// <summary>
        /// Sphere builders: a best fit through any number of points, a center and radius, or an
        /// array of points whose length the type does not fix.
        /// </summary>
        ITSplineSurfaceEntity TSplineSurfaceBySphereBestFit(IPointEntity[] points, int radiusSpans, int heightSpans, ITSplineInitialSymmetryEntity symmetry, bool inSmoothMode);
        ITSplineSurfaceEntity TSplineSurfaceBySphereCenterPointRadius(IPointEntity centerPoint, double radius, int radiusSpans, int heightSpans, ITSplineInitialSymmetryEntity symmetry, bool inSmoothMode);
        ITSplineSurfaceEntity TSplineSurfaceBySphereFourPoints(IPointEntity[] points, int radiusSpans, int heightSpans, ITSplineInitialSymmetryEntity symmetry, bool inSmoothMode);
        ITSplineSurfaceEntity TSplineSurfaceBySweep(ICurveEntity profile, ICurveEntity path, bool parallel, int pathSpans, int profileSpans, bool pathUniform, bool profileUniform, bool inSmoothMode);
        /// <summary>
        /// Torus by center or coordinate system, with each radius paired to its own span count.
        /// </summary>
        ITSplineSurfaceEntity TSplineSurfaceByTorusCenterRadii(IPointEntity center, double innerRadius, double outerRadius, int innerRadiusSpans, int outerRadiusSpans, ITSplineInitialSymmetryEntity symmetry, bool inSmoothMode);
        ITSplineSurfaceEntity TSplineSurfaceByTorusCoordinateSystemRadii(ICoordinateSystemEntity cs, double innerRadius, double outerRadius, int innerRadiusSpans, int outerRadiusSpans, ITSplineInitialSymmetryEntity symmetry, bool inSmoothMode);
    }
}
