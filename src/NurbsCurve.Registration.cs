/*
 * Adds the curve's text form and hands RegisterHostType a lambda that wraps a kernel curve entity
 * in a NurbsCurve.
 */
using Autodesk.DesignScript.Interfaces;
using Autodesk.DesignScript.Runtime;

namespace Autodesk.DesignScript.Geometry
{
    public partial class NurbsCurve : Curve
    {
        public override string ToString()
        {
            return $"NurbsCurve(Degree = {Degree})";
        }
        internal static void InitType()
        {
            RegisterHostType(typeof(INurbsCurveEntity), (host) => new NurbsCurve(host as INurbsCurveEntity));
        }
    }
}
