// Stand-in for the geometry kernel, for this library's tests and example.
using System;
using Autodesk.DesignScript.Interfaces;

namespace GeometryKernel
{
    public partial class GeometryFactory
    {
        public IArcEntity ArcByBestFitThroughPoints(IPointEntity[] points) => throw new NotImplementedException("ArcByBestFitThroughPoints comes with the curves.");
        public IArcEntity ArcByCenterPointRadiusAngle(IPointEntity center, double radius, double startAngle, double endAngle, IVectorEntity normal) => throw new NotImplementedException("ArcByCenterPointRadiusAngle comes with the curves.");
        public IArcEntity ArcByCenterPointStartPointEndPoint(IPointEntity centerPoint, IPointEntity startPoint, IPointEntity endPoint) => throw new NotImplementedException("ArcByCenterPointStartPointEndPoint comes with the curves.");
        public IArcEntity ArcByCenterPointStartPointSweepAngle(IPointEntity centerPoint, IPointEntity startPoint, double sweepAngle, IVectorEntity normal) => throw new NotImplementedException("ArcByCenterPointStartPointSweepAngle comes with the curves.");
        public IArcEntity ArcByFillet(ICurveEntity curve1, ICurveEntity curve2, double radius) => throw new NotImplementedException("ArcByFillet comes with the curves.");
        public IArcEntity ArcByFilletTangentToCurve(ICurveEntity curve1, ICurveEntity curveTangentTo, ICurveEntity curve2) => throw new NotImplementedException("ArcByFilletTangentToCurve comes with the curves.");
        public IArcEntity[] ArcByStartEndAndTangencies(IPointEntity point1, IVectorEntity vector1, IPointEntity point2, IVectorEntity vector2) => throw new NotImplementedException("ArcByStartEndAndTangencies comes with the curves.");
        public IArcEntity ArcByStartPointEndPointStartTangent(IPointEntity startPoint, IPointEntity endPoint, IVectorEntity startTangent) => throw new NotImplementedException("ArcByStartPointEndPointStartTangent comes with the curves.");
        public IArcEntity ArcByThreePoints(IPointEntity firstPoint, IPointEntity secondPoint, IPointEntity thirdPoint) => throw new NotImplementedException("ArcByThreePoints comes with the curves.");
        public ICircleEntity CircleByBestFitThroughPoints(IPointEntity[] points) => throw new NotImplementedException("CircleByBestFitThroughPoints comes with the curves.");
        public ICircleEntity CircleByCenterPointRadius(IPointEntity centerPoint, double radius) => throw new NotImplementedException("CircleByCenterPointRadius comes with the curves.");
        public ICircleEntity CircleByCenterPointRadiusNormal(IPointEntity centerPoint, double radius, IVectorEntity normal) => throw new NotImplementedException("CircleByCenterPointRadiusNormal comes with the curves.");
        public ICircleEntity CircleByPlaneRadius(IPlaneEntity plane, double radius) => throw new NotImplementedException("CircleByPlaneRadius comes with the curves.");
        public ICircleEntity CircleByThreePoints(IPointEntity p1, IPointEntity p2, IPointEntity p3) => throw new NotImplementedException("CircleByThreePoints comes with the curves.");
        public ICurveEntity CurveByBlendBetweenCurves(ICurveEntity curve1, ICurveEntity curve2, bool endOrStart1, bool endOrStart2, bool isG2Continuous) => throw new NotImplementedException("CurveByBlendBetweenCurves comes with the curves.");
        public IEllipseArcEntity EllipseArcByPlaneRadiiAngles(IPlaneEntity plane, double xRadius, double yRadius, double startAngle, double sweepAngle) => throw new NotImplementedException("EllipseArcByPlaneRadiiAngles comes with the curves.");
        public IEllipseEntity EllipseByCoordinateSystemRadii(ICoordinateSystemEntity origin, double xAxisRadius, double yAxisRadius) => throw new NotImplementedException("EllipseByCoordinateSystemRadii comes with the curves.");
        public IEllipseEntity EllipseByOriginRadii(IPointEntity origin, double xAxisRadius, double yAxisRadius) => throw new NotImplementedException("EllipseByOriginRadii comes with the curves.");
        public IEllipseEntity EllipseByOriginVectors(IPointEntity origin, IVectorEntity xAxisRadius, IVectorEntity yAxisRadius) => throw new NotImplementedException("EllipseByOriginVectors comes with the curves.");
        public IEllipseEntity EllipseByPlaneRadii(IPlaneEntity plane, double xAxisRadius, double yAxisRadius) => throw new NotImplementedException("EllipseByPlaneRadii comes with the curves.");
        public IHelixEntity HelixByAxis(IPointEntity axisPoint, IVectorEntity axisDirection, IPointEntity startPoint, double pitch, double angleTurns) => throw new NotImplementedException("HelixByAxis comes with the curves.");
        public INurbsCurveEntity NurbsCurveByControlPoints(IPointEntity[] points) => throw new NotImplementedException("NurbsCurveByControlPoints comes with the curves.");
        public INurbsCurveEntity NurbsCurveByControlPoints(IPointEntity[] points, int degree) => throw new NotImplementedException("NurbsCurveByControlPoints comes with the curves.");
        public INurbsCurveEntity NurbsCurveByControlPoints(IPointEntity[] points, int degree, bool closeCurve) => throw new NotImplementedException("NurbsCurveByControlPoints comes with the curves.");
        public INurbsCurveEntity NurbsCurveByControlPointsWeightsKnots(IPointEntity[] points, double[] weights, double[] knots, int degree) => throw new NotImplementedException("NurbsCurveByControlPointsWeightsKnots comes with the curves.");
        public INurbsCurveEntity NurbsCurveByPoints(IPointEntity[] points) => throw new NotImplementedException("NurbsCurveByPoints comes with the curves.");
        public INurbsCurveEntity NurbsCurveByPoints(IPointEntity[] points, bool closeCurve) => throw new NotImplementedException("NurbsCurveByPoints comes with the curves.");
        public INurbsCurveEntity NurbsCurveByPoints(IPointEntity[] points, int degree) => throw new NotImplementedException("NurbsCurveByPoints comes with the curves.");
        public INurbsCurveEntity NurbsCurveByPointsTangents(IPointEntity[] points, IVectorEntity startTangent, IVectorEntity endTangent) => throw new NotImplementedException("NurbsCurveByPointsTangents comes with the curves.");
        public IPlaneEntity PlaneByLineAndPoint(ILineEntity line, IPointEntity point) => throw new NotImplementedException("PlaneByLineAndPoint comes with the curves.");
        public IPolyCurveEntity[] PolyCurveByGroupedCurves(ICurveEntity[] curves, double joinTolerance) => throw new NotImplementedException("PolyCurveByGroupedCurves comes with the curves.");
        public IPolyCurveEntity[] PolyCurveByGroupedCurves(ICurveEntity[] curves, double joinTolerance, bool trimCurves, double trimLength) => throw new NotImplementedException("PolyCurveByGroupedCurves comes with the curves.");
        public IPolyCurveEntity PolyCurveByJoinedCurves(ICurveEntity[] curves, double joinTolerance) => throw new NotImplementedException("PolyCurveByJoinedCurves comes with the curves.");
        public IPolyCurveEntity PolyCurveByJoinedCurves(ICurveEntity[] curves, double joinTolerance, bool trimCurves, double trimLength) => throw new NotImplementedException("PolyCurveByJoinedCurves comes with the curves.");
        public IPolyCurveEntity PolyCurveByPoints(IPointEntity[] points, bool connectLastToFirst) => throw new NotImplementedException("PolyCurveByPoints comes with the curves.");
        public IPolyCurveEntity PolyCurveByThickeningCurve(ICurveEntity curve, double thickness, IVectorEntity nor) => throw new NotImplementedException("PolyCurveByThickeningCurve comes with the curves.");
        public IPolyCurveEntity PolyCurveByThickeningCurveNormal(ICurveEntity curve, double thickness, IVectorEntity normal) => throw new NotImplementedException("PolyCurveByThickeningCurveNormal comes with the curves.");
        public IPolygonEntity PolygonByPoints(IPointEntity[] points) => throw new NotImplementedException("PolygonByPoints comes with the curves.");
        public IPolygonEntity PolygonRegularPolygon(ICircleEntity circle, int numberSides) => throw new NotImplementedException("PolygonRegularPolygon comes with the curves.");
        public IRectangleEntity RectangleByCornerPoints(IPointEntity[] points) => throw new NotImplementedException("RectangleByCornerPoints comes with the curves.");
        public IRectangleEntity RectangleByCornerPoints(IPointEntity p1, IPointEntity p2, IPointEntity p3, IPointEntity p4) => throw new NotImplementedException("RectangleByCornerPoints comes with the curves.");
        public IRectangleEntity RectangleByWidthLength(double width, double length) => throw new NotImplementedException("RectangleByWidthLength comes with the curves.");
        public IRectangleEntity RectangleByWidthLength(IPlaneEntity plane, double width, double length) => throw new NotImplementedException("RectangleByWidthLength comes with the curves.");
        public IRectangleEntity RectangleByWidthLength(ICoordinateSystemEntity coordinateSystem, double width, double length) => throw new NotImplementedException("RectangleByWidthLength comes with the curves.");
    }
}
