// Stand-in for the geometry kernel, for this library's tests and example.
using System;
using Autodesk.DesignScript.Interfaces;

namespace GeometryKernel
{
    public partial class GeometryFactory
    {
        public IPolySurfaceEntity PolySurfaceBySolid(ISolidEntity solid) => throw new NotImplementedException("PolySurfaceBySolid comes with the solids.");
        public IConeEntity ConeByCoordinateSystemHeightRadii(ICoordinateSystemEntity cs, double height, double startRadius, double endRadius) => throw new NotImplementedException("ConeByCoordinateSystemHeightRadii comes with the solids.");
        public IConeEntity ConeByCoordinateSystemHeightRadius(ICoordinateSystemEntity cs, double height, double startRadius) => throw new NotImplementedException("ConeByCoordinateSystemHeightRadius comes with the solids.");
        public IConeEntity ConeByPointsRadii(IPointEntity startPoint, IPointEntity endPoint, double startRadius, double endRadius) => throw new NotImplementedException("ConeByPointsRadii comes with the solids.");
        public IConeEntity ConeByPointsRadius(IPointEntity startPoint, IPointEntity endPoint, double startRadius) => throw new NotImplementedException("ConeByPointsRadius comes with the solids.");
        public ICylinderEntity CylinderByPointsRadius(IPointEntity startPoint, IPointEntity endPoint, double radius) => throw new NotImplementedException("CylinderByPointsRadius comes with the solids.");
        public ICylinderEntity CylinderByRadiusHeight(ICoordinateSystemEntity coordinateSystem, double radius, double height) => throw new NotImplementedException("CylinderByRadiusHeight comes with the solids.");
        public ISolidEntity SolidByJoinedSurfaces(ISurfaceEntity[] facesOfSolid) => throw new NotImplementedException("SolidByJoinedSurfaces comes with the solids.");
        public ISolidEntity SolidByLoft(ICurveEntity[] crossSections) => throw new NotImplementedException("SolidByLoft comes with the solids.");
        public ISolidEntity SolidByLoft(ICurveEntity[] crossSections, ICurveEntity[] guideCurves) => throw new NotImplementedException("SolidByLoft comes with the solids.");
        public ISolidEntity SolidByRevolve(ICurveEntity profile, IPointEntity axisOrigin, IVectorEntity axisDirection, double startAngle, double sweepAngle) => throw new NotImplementedException("SolidByRevolve comes with the solids.");
        public ISolidEntity SolidByRuledLoft(IPolyCurveEntity[] crossSections, bool checkAndRepair) => throw new NotImplementedException("SolidByRuledLoft comes with the solids.");
        public ISolidEntity SolidBySweep(ICurveEntity profile, ICurveEntity path) => throw new NotImplementedException("SolidBySweep comes with the solids.");
        public ISolidEntity SolidBySweep(ICurveEntity profile, ICurveEntity path, bool cutEndOff) => throw new NotImplementedException("SolidBySweep comes with the solids.");
        public ISolidEntity SolidBySweep2Rails(ICurveEntity path, ICurveEntity guideRail, ICurveEntity profile) => throw new NotImplementedException("SolidBySweep2Rails comes with the solids.");
        public ISolidEntity SolidByUnion(ISolidEntity[] solids) => throw new NotImplementedException("SolidByUnion comes with the solids.");
    }
}
