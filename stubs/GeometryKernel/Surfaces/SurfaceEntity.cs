// Stand-in for the geometry kernel, for this library's tests and example.
// A surface: an evaluator on its (u, v) range [U0, U1] x [V0, V1] plus its boundary loops.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.DesignScript.Interfaces;

namespace GeometryKernel
{
    public abstract partial class SurfaceEntity : GeometryEntity, ISurfaceEntity
    {
        public abstract double U0 { get; }
        public abstract double U1 { get; }
        public abstract double V0 { get; }
        public abstract double V1 { get; }
        public abstract Vec PointAt(double u, double v);

        /// <summary>
        /// The surface sampled on an nu x nv grid of its range, as quads.
        /// </summary>
        public virtual PolyMesh Tessellate(int nu, int nv)
        {
            var vertices = new List<Vec>();
            for (int j = 0; j <= nv; j++)
                for (int i = 0; i <= nu; i++)
                    vertices.Add(PointAt(U0 + (U1 - U0) * i / nu, V0 + (V1 - V0) * j / nv));
            var faces = new List<int[]>();
            for (int j = 0; j < nv; j++)
                for (int i = 0; i < nu; i++)
                {
                    int k = j * (nu + 1) + i;
                    faces.Add(new[] { k, k + 1, k + nu + 2, k + nu + 1 });
                }
            return new PolyMesh(vertices, faces);
        }

        /// <summary>
        /// A planar surface bounded by a polygon.
        /// </summary>
        public static SurfaceEntity ByPolygon(IReadOnlyList<Vec> corners) => throw new NotImplementedException();

        public virtual INurbsSurfaceEntity ApproximateWithTolerance(double tolerance) => throw new NotImplementedException();
        public virtual double Area => throw new NotImplementedException();
        public virtual bool Closed => throw new NotImplementedException();
        public virtual bool ClosedInU => throw new NotImplementedException();
        public virtual bool ClosedInV => throw new NotImplementedException();
        public virtual ICoordinateSystemEntity CoordinateSystemAtParameter(double u, double v) => throw new NotImplementedException();
        public virtual ICoordinateSystemEntity CurvatureAtParameter(double u, double v) => throw new NotImplementedException();
        public virtual IVectorEntity[] DerivativesAtParameter(double u, double v) => throw new NotImplementedException();
        public virtual ISurfaceEntity FlipNormalDirection() => throw new NotImplementedException();
        public virtual double GaussianCurvatureAtParameter(double u, double v) => throw new NotImplementedException();
        public virtual ICurveEntity GetIsoline(int isoDirection, double parameter) => throw new NotImplementedException();
        public virtual IPolySurfaceEntity Join(ISurfaceEntity[] otherSurfaces) => throw new NotImplementedException();
        public virtual IVectorEntity NormalAtParameter(double u, double v) => throw new NotImplementedException();
        public virtual IVectorEntity NormalAtPoint(IPointEntity point) => throw new NotImplementedException();
        public virtual ISurfaceEntity Offset(double distance) => throw new NotImplementedException();
        public virtual double Perimeter => throw new NotImplementedException();
        public virtual ICurveEntity[] PerimeterCurves() => throw new NotImplementedException();
        public virtual IPointEntity PointAtParameter(double u, double v) => throw new NotImplementedException();
        public virtual double[] PrincipalCurvaturesAtParameter(double u, double v) => throw new NotImplementedException();
        public virtual IVectorEntity[] PrincipalDirectionsAtParameter(double u, double v) => throw new NotImplementedException();
        public virtual IGeometryEntity[] ProjectInputOnto(IGeometryEntity geometryToProject, IVectorEntity projectionDirection) => throw new NotImplementedException();
        public virtual IGeometryEntity Repair() => throw new NotImplementedException();
        public virtual IVectorEntity TangentAtUParameter(double u, double v) => throw new NotImplementedException();
        public virtual IVectorEntity TangentAtVParameter(double u, double v) => throw new NotImplementedException();
        public virtual INurbsSurfaceEntity ToNurbsSurface() => throw new NotImplementedException();
        public virtual INurbsSurfaceEntity ToNurbsSurface(bool limitSurface) => throw new NotImplementedException();
        public virtual ISurfaceEntity TrimWithEdgeLoops(IPolyCurveEntity[] loops) => throw new NotImplementedException();
        public virtual ISurfaceEntity TrimWithEdgeLoops(IPolyCurveEntity[] loops, double tolerance) => throw new NotImplementedException();
        public virtual IUVEntity UVParameterAtPoint(IPointEntity point) => throw new NotImplementedException();
    }
}
