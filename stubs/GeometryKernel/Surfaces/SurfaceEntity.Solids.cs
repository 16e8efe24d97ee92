// Stand-in for the geometry kernel, for this library's tests and example.
// The surface members that make or use solids, and the surface's topology.
using System;
using Autodesk.DesignScript.Interfaces;

namespace GeometryKernel
{
    public abstract partial class SurfaceEntity
    {
        public virtual ISurfaceEntity Difference(ISurfaceEntity[] others) => throw new NotImplementedException();
        public virtual IGeometryEntity[] SubtractFrom(ISolidEntity trimmingEntity) => throw new NotImplementedException();
        public virtual ISolidEntity Thicken(double thickness) => throw new NotImplementedException();
        public virtual ISolidEntity Thicken(double thickness, bool both_sides) => throw new NotImplementedException();
        public virtual IEdgeEntity[] Edges => throw new NotImplementedException();
        public virtual IFaceEntity[] Faces => throw new NotImplementedException();
        public virtual IVertexEntity[] Vertices => throw new NotImplementedException();
    }
}
