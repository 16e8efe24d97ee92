// Stand-in for the geometry kernel, for this library's tests and example.
// An axis-aligned box given by its lowest and highest corners.
using Autodesk.DesignScript.Interfaces;

namespace GeometryKernel
{
    public class BoundingBoxEntity : Entity, IBoundingBoxEntity
    {
        public BoundingBoxEntity(Vec min, Vec max)
        {
            Min = min;
            Max = max;
        }

        public Vec Min { get; }
        public Vec Max { get; }
        public IPointEntity MinPoint => Min.ToPoint();
        public IPointEntity MaxPoint => Max.ToPoint();
    }
}
