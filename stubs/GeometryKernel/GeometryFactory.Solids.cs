// Stand-in for the geometry kernel, for this library's tests and example.
using System;
using System.Linq;
using Autodesk.DesignScript.Interfaces;

namespace GeometryKernel
{
    public partial class GeometryFactory
    {
        public IPolySurfaceEntity PolySurfaceBySolid(ISolidEntity solid) => throw new NotImplementedException("PolySurfaceBySolid comes with the solids.");
        public IConeEntity ConeByCoordinateSystemHeightRadii(ICoordinateSystemEntity cs, double height, double startRadius, double endRadius) => ConeEntity.ByFrame(cs, height, startRadius, endRadius);
        public IConeEntity ConeByCoordinateSystemHeightRadius(ICoordinateSystemEntity cs, double height, double startRadius) => ConeEntity.ByFrame(cs, height, startRadius, 0);
        public IConeEntity ConeByPointsRadii(IPointEntity startPoint, IPointEntity endPoint, double startRadius, double endRadius) => ConeEntity.Of(startPoint.ToVec(), endPoint.ToVec(), startRadius, endRadius);
        public IConeEntity ConeByPointsRadius(IPointEntity startPoint, IPointEntity endPoint, double startRadius) => new ConeEntity(startPoint.ToVec(), endPoint.ToVec(), startRadius, 0);
        public ICylinderEntity CylinderByPointsRadius(IPointEntity startPoint, IPointEntity endPoint, double radius) => new CylinderEntity(startPoint.ToVec(), endPoint.ToVec(), radius);

        public ICylinderEntity CylinderByRadiusHeight(ICoordinateSystemEntity coordinateSystem, double radius, double height)
        {
            if (height <= 0)
                throw new ArgumentException("A cylinder's height must be more than zero.");
            var frame = coordinateSystem.ToXform();
            return new CylinderEntity(frame.Origin, frame.Origin + frame.ZAxis.Normalize() * height, radius);
        }

        public ISolidEntity SolidByJoinedSurfaces(ISurfaceEntity[] facesOfSolid) => Shapes.Join(facesOfSolid.Cast<SurfaceEntity>());
        public ISolidEntity SolidByLoft(ICurveEntity[] crossSections) => Shapes.Loft(crossSections.Cast<CurveEntity>().ToList(), false);
        public ISolidEntity SolidByLoft(ICurveEntity[] crossSections, ICurveEntity[] guideCurves) => Shapes.Loft(crossSections.Cast<CurveEntity>().ToList(), false, guideCurves.Cast<CurveEntity>().ToList());
        public ISolidEntity SolidByRevolve(ICurveEntity profile, IPointEntity axisOrigin, IVectorEntity axisDirection, double startAngle, double sweepAngle) => Shapes.Revolve((CurveEntity)profile, axisOrigin.ToVec(), axisDirection.ToVec(), startAngle, sweepAngle);

        public ISolidEntity SolidByRuledLoft(IPolyCurveEntity[] crossSections, bool checkAndRepair)
        {
            var curves = crossSections.Cast<CurveEntity>().ToList();
            if (!checkAndRepair && curves.Any(c => Meshing.Parts(c).Count != Meshing.Parts(curves[0]).Count))
                throw new ArgumentException("The cross sections have different numbers of curves.");
            return Shapes.Loft(curves, true);
        }

        public ISolidEntity SolidBySweep(ICurveEntity profile, ICurveEntity path) => Shapes.Sweep((CurveEntity)profile, (CurveEntity)path, false);
        public ISolidEntity SolidBySweep(ICurveEntity profile, ICurveEntity path, bool cutEndOff) => Shapes.Sweep((CurveEntity)profile, (CurveEntity)path, cutEndOff);
        public ISolidEntity SolidBySweep2Rails(ICurveEntity path, ICurveEntity guideRail, ICurveEntity profile) => Shapes.Sweep((CurveEntity)profile, (CurveEntity)path, false, (CurveEntity)guideRail);
        public ISolidEntity SolidByUnion(ISolidEntity[] solids) => Shapes.Union(solids);
    }
}
