// Stand-in for the geometry kernel, for this library's tests and example.
// A straight curve from Start (T0) to End (T1).
using Autodesk.DesignScript.Interfaces;

namespace GeometryKernel
{
    public class LineEntity : CurveEntity, ILineEntity
    {
        public LineEntity(Vec start, Vec end)
        {
            Start = start;
            End = end;
        }

        public Vec Start { get; }
        public Vec End { get; }
        public override double T0 => 0;
        public override double T1 => 1;
        public override Vec PointAt(double t) => Start + (End - Start) * t;
        public override Vec DerivativeAt(double t) => End - Start;
    }
}
