/*
 * Wraps a host T-spline surface entity and prints its vertex, edge and face counts.
 */
namespace Autodesk.DesignScript.Geometry.TSpline
{
    public partial class TSplineSurface : TSplineTopology
    {
        /// <summary>
        /// Both Wrap and the host-type factory registered in InitType call this; Wrap returns null
        /// for a null host before reaching it.
        /// </summary>
        internal TSplineSurface(Autodesk.DesignScript.Interfaces.ITSplineSurfaceEntity host)
            : base(host)
        {
        }

        /// <summary>
        /// String representation of a TSpline. 
        /// </summary>
        public override string ToString()
        {
            return $"TSplineSurface(VerticesCount = {VerticesCount}, EdgesCount = {EdgesCount}, FacesCount = {FacesCount})";
        }
    }
}
