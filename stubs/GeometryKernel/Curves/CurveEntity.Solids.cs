// Stand-in for the geometry kernel, for this library's tests and example.
// The curve members that make solids.
using System;
using Autodesk.DesignScript.Interfaces;

namespace GeometryKernel
{
    public abstract partial class CurveEntity
    {
        public virtual ISolidEntity ExtrudeAsSolid(double distance) => throw new NotImplementedException();
        public virtual ISolidEntity ExtrudeAsSolid(IVectorEntity direction) => throw new NotImplementedException();
        public virtual ISolidEntity ExtrudeAsSolid(IVectorEntity direction, double distance) => throw new NotImplementedException();
        public virtual ISolidEntity SweepAsSolid(ICurveEntity path) => throw new NotImplementedException();
        public virtual ISolidEntity SweepAsSolid(ICurveEntity path, bool cutEndOff) => throw new NotImplementedException();
    }
}
