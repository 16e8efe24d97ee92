/*
 * Adds the surface's text form, showing both degrees, and hands RegisterHostType a lambda that
 * wraps a kernel surface entity in a NurbsSurface.
 */
using Autodesk.DesignScript.Interfaces;
using Autodesk.DesignScript.Runtime;

namespace Autodesk.DesignScript.Geometry
{
    public partial class NurbsSurface : Surface
    {
        public override string ToString()
        {
            return $"NurbsSurface(DegreeU = {DegreeU}, DegreeV = {DegreeV})";
        }
        internal static void InitType()
        {
             RegisterHostType(typeof(INurbsSurfaceEntity), (host) => new NurbsSurface(host as INurbsSurfaceEntity));
        }
    }
}
