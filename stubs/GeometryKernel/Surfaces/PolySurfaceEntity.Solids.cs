// Stand-in for the geometry kernel, for this library's tests and example.
// The polysurface members that make solids.
using System;
using Autodesk.DesignScript.Interfaces;

namespace GeometryKernel
{
    public partial class PolySurfaceEntity
    {
        public virtual ISolidEntity[] ExtractSolids() => throw new NotImplementedException();
    }
}
