// Stand-in for the geometry kernel, for this library's tests and example.
using System;
using System.Linq;
using Autodesk.DesignScript.Interfaces;

namespace GeometryKernel
{
    public partial class GeometryFactory
    {
        /// <summary>
        /// A surface for each face: a cone's own surfaces, a plane face trimmed by its loops, or a curved face's polygons.
        /// </summary>
        public IPolySurfaceEntity PolySurfaceBySolid(ISolidEntity solid)
        {
            if (solid is ConeEntity cone)
                return new PolySurfaceEntity(cone.FaceSurfaces());
            var s = (SolidEntity)solid;
            return new PolySurfaceEntity(s.Topology.Faces.SelectMany(face =>
            {
                var polygons = face.Polygons.Select(f => s.Mesh.Faces[f].Select(i => s.Mesh.Vertices[i]).ToList()).ToList();
                // In this stub, a face whose polygons do not all share one normal, or a face with
                // no loops, comes back as one flat surface for each of its mesh polygons. Dynamo's
                // kernel is a B-rep kernel, and PolySurface.BySolid there keeps each face's own
                // exact, curved surface.
                if (polygons.Any(p => PolyMesh.NewellNormal(p).Dot(PolyMesh.NewellNormal(polygons[0])) < 1 - 1e-9) || face.Loops.Count == 0)
                    return polygons.Select(SurfaceEntity.ByPolygon);
                var plane = SurfaceEntity.ByPolygon(face.Loops.Single(l => l.External).Uses.SelectMany(c => c.Points.Skip(1)).ToList());
                return new[] { (SurfaceEntity)new TrimmedSurfaceEntity(((TrimmedSurfaceEntity)plane).Base,
                    face.Loops.Select(l => l.Uses.Select(c => (CurveEntity)EdgeEntity.Polyline(c.Points)).ToList()).ToList(), 0) };
            }));
        }
        public IConeEntity ConeByCoordinateSystemHeightRadii(ICoordinateSystemEntity cs, double height, double startRadius, double endRadius) => ConeEntity.ByFrame(cs, height, startRadius, endRadius);
        public IConeEntity ConeByCoordinateSystemHeightRadius(ICoordinateSystemEntity cs, double height, double startRadius) => ConeEntity.ByFrame(cs, height, startRadius, 0);
        public IConeEntity ConeByPointsRadii(IPointEntity startPoint, IPointEntity endPoint, double startRadius, double endRadius) => ConeEntity.Of(startPoint.ToVec(), endPoint.ToVec(), startRadius, endRadius);
        public IConeEntity ConeByPointsRadius(IPointEntity startPoint, IPointEntity endPoint, double startRadius) => new ConeEntity(startPoint.ToVec(), endPoint.ToVec(), startRadius, 0);
        public ICylinderEntity CylinderByPointsRadius(IPointEntity startPoint, IPointEntity endPoint, double radius) => new CylinderEntity(startPoint.ToVec(), endPoint.ToVec(), radius);

        public ICylinderEntity CylinderByRadiusHeight(ICoordinateSystemEntity coordinateSystem, double radius, double height) => (ICylinderEntity)ConeEntity.ByFrame(coordinateSystem, height, radius, radius);

        public ISolidEntity SolidByJoinedSurfaces(ISurfaceEntity[] facesOfSolid) => Shapes.Join(facesOfSolid.Cast<SurfaceEntity>());
        public ISolidEntity SolidByLoft(ICurveEntity[] crossSections) => Shapes.Loft(Curves(crossSections), false);
        public ISolidEntity SolidByLoft(ICurveEntity[] crossSections, ICurveEntity[] guideCurves) => Shapes.Loft(Curves(crossSections), false, Curves(guideCurves));
        public ISolidEntity SolidByRevolve(ICurveEntity profile, IPointEntity axisOrigin, IVectorEntity axisDirection, double startAngle, double sweepAngle) => Shapes.Revolve((CurveEntity)profile, axisOrigin.ToVec(), axisDirection.ToVec(), startAngle, sweepAngle);

        public ISolidEntity SolidByRuledLoft(IPolyCurveEntity[] crossSections, bool checkAndRepair)
        {
            var curves = Curves(crossSections);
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
