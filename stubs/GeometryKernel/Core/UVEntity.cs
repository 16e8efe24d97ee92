// Stand-in for the geometry kernel, for this library's tests and example.
using Autodesk.DesignScript.Interfaces;

namespace GeometryKernel
{
    public class UVEntity : Entity, IUVEntity
    {
        public UVEntity(double u, double v)
        {
            U = u;
            V = v;
        }

        public double U { get; }
        public double V { get; }
    }
}
