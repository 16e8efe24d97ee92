// Stand-in for the geometry kernel, for this library's tests and example.
// The curve members that make solids.
using Autodesk.DesignScript.Interfaces;

namespace GeometryKernel
{
    public abstract partial class CurveEntity
    {
        /// <summary>
        /// Along the normal of the curve's plane (counterclockwise about it); a negative distance goes the other way.
        /// </summary>
        public virtual ISolidEntity ExtrudeAsSolid(double distance) => Shapes.Extrude(this, Meshing.Profile(this).Normal * distance);
        public virtual ISolidEntity ExtrudeAsSolid(IVectorEntity direction) => Shapes.Extrude(this, direction.ToVec());
        public virtual ISolidEntity ExtrudeAsSolid(IVectorEntity direction, double distance) => Shapes.Extrude(this, direction.ToVec().Normalize() * distance);
        public virtual ISolidEntity SweepAsSolid(ICurveEntity path) => SweepAsSolid(path, false);
        public virtual ISolidEntity SweepAsSolid(ICurveEntity path, bool cutEndOff) => Shapes.Sweep(this, (CurveEntity)path, cutEndOff);
    }
}
