// Stand-in for the geometry kernel, for this library's tests and example.
using System;
using Autodesk.DesignScript.Interfaces;

namespace GeometryKernel
{
    public partial class GeometryFactory
    {
        public ICurveEntity CurveByIsoCurveOnSurface(ISurfaceEntity baseSurface, int direction, double parameter) => throw new NotImplementedException("CurveByIsoCurveOnSurface comes with the surfaces.");
        public ICurveEntity CurveByParameterLineOnSurface(ISurfaceEntity baseSurface, IUVEntity startParams, IUVEntity endParams) => throw new NotImplementedException("CurveByParameterLineOnSurface comes with the surfaces.");
        public INurbsSurfaceEntity NurbsSurfaceByControlPoints(IPointEntity[][] controlVertices, int uDegree, int vDegree) => throw new NotImplementedException("NurbsSurfaceByControlPoints comes with the surfaces.");
        public INurbsSurfaceEntity NurbsSurfaceByControlPointsWeightsKnots(IPointEntity[][] controlVertices, double[][] weights, double[] knotsU, double[] knotsV, int uDegree, int vDegree) => throw new NotImplementedException("NurbsSurfaceByControlPointsWeightsKnots comes with the surfaces.");
        public INurbsSurfaceEntity NurbsSurfaceByPoints(IPointEntity[][] points, int uDegree, int vDegree) => throw new NotImplementedException("NurbsSurfaceByPoints comes with the surfaces.");
        public INurbsSurfaceEntity NurbsSurfaceByPointsTangents(IPointEntity[][] points, IVectorEntity[] startUTangents, IVectorEntity[] endUTangents, IVectorEntity[] startVTangents, IVectorEntity[] endVTangents) => throw new NotImplementedException("NurbsSurfaceByPointsTangents comes with the surfaces.");
        public INurbsSurfaceEntity NurbsSurfaceByPointsTangentsKnotsDerivatives(IPointEntity[][] points, IVectorEntity[] startUTangents, IVectorEntity[] endUTangents, IVectorEntity[] startVTangents, IVectorEntity[] endVTangents, double[] uKnots, double[] vKnots, IVectorEntity[] cornerTwistDerivatives) => throw new NotImplementedException("NurbsSurfaceByPointsTangentsKnotsDerivatives comes with the surfaces.");
        public IPolySurfaceEntity PolySurfaceByJoinedSurfaces(ISurfaceEntity[] surfaces) => throw new NotImplementedException("PolySurfaceByJoinedSurfaces comes with the surfaces.");
        public IPolySurfaceEntity PolySurfaceByLoft(ICurveEntity[] crossSections) => throw new NotImplementedException("PolySurfaceByLoft comes with the surfaces.");
        public IPolySurfaceEntity PolySurfaceByLoft(ICurveEntity[] crossSections, ICurveEntity guideCurve) => throw new NotImplementedException("PolySurfaceByLoft comes with the surfaces.");
        public IPolySurfaceEntity PolySurfaceByLoftGuides(ICurveEntity[] crossSections, ICurveEntity[] guideCurves) => throw new NotImplementedException("PolySurfaceByLoftGuides comes with the surfaces.");
        public IPolySurfaceEntity PolySurfaceBySweep(ICurveEntity rail, ICurveEntity[] crossSection) => throw new NotImplementedException("PolySurfaceBySweep comes with the surfaces.");
        public ISurfaceEntity SurfaceByLoft(ICurveEntity[] crossSections) => throw new NotImplementedException("SurfaceByLoft comes with the surfaces.");
        public ISurfaceEntity SurfaceByLoft(ICurveEntity[] crossSections, ICurveEntity[] guideCurves) => throw new NotImplementedException("SurfaceByLoft comes with the surfaces.");
        public ISurfaceEntity SurfaceByPatch(ICurveEntity closedCurve) => throw new NotImplementedException("SurfaceByPatch comes with the surfaces.");
        public ISurfaceEntity SurfaceByPerimeterPoints(IPointEntity[] points) => throw new NotImplementedException("SurfaceByPerimeterPoints comes with the surfaces.");
        public ISurfaceEntity SurfaceByRevolve(ICurveEntity profile, IPointEntity axisOrigin, IVectorEntity axisDirection, double startAngle, double sweepAngle) => throw new NotImplementedException("SurfaceByRevolve comes with the surfaces.");
        public ISurfaceEntity SurfaceByRuledLoft(ILineEntity[] crossSections) => throw new NotImplementedException("SurfaceByRuledLoft comes with the surfaces.");
        public ISurfaceEntity SurfaceBySweep(ICurveEntity profile, ICurveEntity path) => throw new NotImplementedException("SurfaceBySweep comes with the surfaces.");
        public ISurfaceEntity SurfaceBySweep(ICurveEntity profile, ICurveEntity path, bool cutEndOff) => throw new NotImplementedException("SurfaceBySweep comes with the surfaces.");
        public ISurfaceEntity SurfaceBySweep2Rails(ICurveEntity path, ICurveEntity guideRail, ICurveEntity profile) => throw new NotImplementedException("SurfaceBySweep2Rails comes with the surfaces.");
        public ISurfaceEntity SurfaceByUnion(ISurfaceEntity[] surfaces) => throw new NotImplementedException("SurfaceByUnion comes with the surfaces.");
    }
}
