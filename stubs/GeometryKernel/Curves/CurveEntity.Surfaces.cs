// Stand-in for the geometry kernel, for this library's tests and example.
// The curve members that make or use surfaces.
using System;
using Autodesk.DesignScript.Interfaces;

namespace GeometryKernel
{
    public abstract partial class CurveEntity
    {
        public virtual ISurfaceEntity Extrude(double distance) => throw new NotImplementedException();
        public virtual ISurfaceEntity Extrude(IVectorEntity direction) => throw new NotImplementedException();
        public virtual ISurfaceEntity Extrude(IVectorEntity direction, double distance) => throw new NotImplementedException();
        public virtual ISurfaceEntity Patch() => throw new NotImplementedException();
        public virtual IGeometryEntity[] Project(IGeometryEntity baseGeometry, IVectorEntity projectionDirection) => throw new NotImplementedException();
        public virtual ICurveEntity PullOntoSurface(ISurfaceEntity surface) => throw new NotImplementedException();
        public virtual ISurfaceEntity SweepAsSurface(ICurveEntity path) => throw new NotImplementedException();
    }
}
