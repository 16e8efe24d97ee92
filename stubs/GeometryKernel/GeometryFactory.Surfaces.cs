// Stand-in for the geometry kernel, for this library's tests and example.
using System;
using System.Linq;
using Autodesk.DesignScript.Interfaces;

namespace GeometryKernel
{
    public partial class GeometryFactory
    {
        private static CurveEntity[] Curves(ICurveEntity[] curves) => curves.Cast<CurveEntity>().ToArray();
        private static Vec[][] Grid(IPointEntity[][] points) => points.Select(r => r.Select(p => p.ToVec()).ToArray()).ToArray();
        private static Vec[] Vecs(IVectorEntity[] vectors) => vectors.Select(v => v.ToVec()).ToArray();

        public ICurveEntity CurveByIsoCurveOnSurface(ISurfaceEntity baseSurface, int direction, double parameter) => baseSurface.GetIsoline(direction, parameter);

        public ICurveEntity CurveByParameterLineOnSurface(ISurfaceEntity baseSurface, IUVEntity startParams, IUVEntity endParams) =>
            new SurfaceCurveEntity((SurfaceEntity)baseSurface, new[] { (startParams.U, startParams.V), (endParams.U, endParams.V) });

        public INurbsSurfaceEntity NurbsSurfaceByControlPoints(IPointEntity[][] controlVertices, int uDegree, int vDegree) =>
            NurbsSurfaceEntity.ByControlPoints(Grid(controlVertices), uDegree, vDegree);

        public INurbsSurfaceEntity NurbsSurfaceByControlPointsWeightsKnots(IPointEntity[][] controlVertices, double[][] weights, double[] knotsU, double[] knotsV, int uDegree, int vDegree) =>
            new NurbsSurfaceEntity(Grid(controlVertices), weights.Select(r => r.ToArray()).ToArray(), knotsU.ToArray(), knotsV.ToArray(), uDegree, vDegree);

        public INurbsSurfaceEntity NurbsSurfaceByPoints(IPointEntity[][] points, int uDegree, int vDegree) =>
            NurbsSurfaceEntity.ByPoints(Grid(points), uDegree, vDegree);

        public INurbsSurfaceEntity NurbsSurfaceByPointsTangents(IPointEntity[][] points, IVectorEntity[] startUTangents, IVectorEntity[] endUTangents, IVectorEntity[] startVTangents, IVectorEntity[] endVTangents) =>
            NurbsSurfaceEntity.ByPointsTangents(Grid(points), Vecs(startUTangents), Vecs(endUTangents), Vecs(startVTangents), Vecs(endVTangents));

        public INurbsSurfaceEntity NurbsSurfaceByPointsTangentsKnotsDerivatives(IPointEntity[][] points, IVectorEntity[] startUTangents, IVectorEntity[] endUTangents, IVectorEntity[] startVTangents, IVectorEntity[] endVTangents, double[] uKnots, double[] vKnots, IVectorEntity[] cornerTwistDerivatives) =>
            NurbsSurfaceEntity.ByPointsTangents(Grid(points), Vecs(startUTangents), Vecs(endUTangents), Vecs(startVTangents), Vecs(endVTangents), uKnots, vKnots, Vecs(cornerTwistDerivatives));

        public IPolySurfaceEntity PolySurfaceByJoinedSurfaces(ISurfaceEntity[] surfaces) => new PolySurfaceEntity(surfaces.Cast<SurfaceEntity>());

        /// <summary>
        /// One surface for each segment when every section is a chain of as many segments, else one surface.
        /// </summary>
        public IPolySurfaceEntity PolySurfaceByLoft(ICurveEntity[] crossSections)
        {
            var sections = Curves(crossSections);
            var chains = sections.Select(Meshing.Parts).ToList();
            if (chains.Any(c => c.Count != chains[0].Count))
                return new PolySurfaceEntity(new[] { SurfaceEntity.Loft(sections) });
            return new PolySurfaceEntity(Enumerable.Range(0, chains[0].Count).Select(k => SurfaceEntity.Loft(chains.Select(c => c[k]).ToList())));
        }

        public IPolySurfaceEntity PolySurfaceByLoft(ICurveEntity[] crossSections, ICurveEntity guideCurve) =>
            PolySurfaceByLoftGuides(crossSections, new[] { guideCurve });

        public IPolySurfaceEntity PolySurfaceByLoftGuides(ICurveEntity[] crossSections, ICurveEntity[] guideCurves) =>
            new PolySurfaceEntity(new[] { SurfaceEntity.Loft(Curves(crossSections), Curves(guideCurves)) });

        public IPolySurfaceEntity PolySurfaceBySweep(ICurveEntity rail, ICurveEntity[] crossSection) =>
            new PolySurfaceEntity(Curves(crossSection).Select(c => SurfaceEntity.Sweep(c, (CurveEntity)rail, false)));

        public ISurfaceEntity SurfaceByLoft(ICurveEntity[] crossSections) => SurfaceEntity.Loft(Curves(crossSections));
        public ISurfaceEntity SurfaceByLoft(ICurveEntity[] crossSections, ICurveEntity[] guideCurves) => SurfaceEntity.Loft(Curves(crossSections), Curves(guideCurves));
        public ISurfaceEntity SurfaceByPatch(ICurveEntity closedCurve) => SurfaceEntity.Patch((CurveEntity)closedCurve);
        public ISurfaceEntity SurfaceByPerimeterPoints(IPointEntity[] points) => SurfaceEntity.ByPolygon(points.Select(p => p.ToVec()).ToList());

        public ISurfaceEntity SurfaceByRevolve(ICurveEntity profile, IPointEntity axisOrigin, IVectorEntity axisDirection, double startAngle, double sweepAngle) =>
            SurfaceEntity.Revolve((CurveEntity)profile, axisOrigin.ToVec(), axisDirection.ToVec(), startAngle, sweepAngle);

        public ISurfaceEntity SurfaceByRuledLoft(ILineEntity[] crossSections) => SurfaceEntity.Loft(Curves(crossSections), true);
        public ISurfaceEntity SurfaceBySweep(ICurveEntity profile, ICurveEntity path) => SurfaceBySweep(profile, path, false);
        public ISurfaceEntity SurfaceBySweep(ICurveEntity profile, ICurveEntity path, bool cutEndOff) => SurfaceEntity.Sweep((CurveEntity)profile, (CurveEntity)path, cutEndOff);

        public ISurfaceEntity SurfaceBySweep2Rails(ICurveEntity path, ICurveEntity guideRail, ICurveEntity profile) =>
            SurfaceEntity.Sweep((CurveEntity)profile, (CurveEntity)path, false, (CurveEntity)guideRail);

        /// <summary>
        /// Each surface less what the earlier ones cover, joined; a single surface is its own union.
        /// </summary>
        public ISurfaceEntity SurfaceByUnion(ISurfaceEntity[] surfaces) =>
            surfaces.Length == 1 ? surfaces[0] : new PolySurfaceEntity(surfaces.Cast<SurfaceEntity>().SelectMany((s, i) => s.Outside(surfaces.Take(i))));
    }
}
