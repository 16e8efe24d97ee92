/*
 * An axis-aligned box around a geometry, given by its lowest and highest corners.
 */
using Autodesk.DesignScript.Interfaces;

namespace Autodesk.DesignScript.Geometry
{
    public class BoundingBox : DesignScriptEntity
    {
        internal BoundingBox(IBoundingBoxEntity host) : base(host)
        {
        }

        public override string ToString()
        {
            return "BoundingBox(MinPoint = " + Point.Wrap(BoundingBoxEntity.MinPoint) +
                ", MaxPoint = " + Point.Wrap(BoundingBoxEntity.MaxPoint) + ")";
        }

        /// <summary>
        /// Null only if HostImpl is not a bounding-box entity, which the constructor's parameter
        /// type rules out unless the host itself is null.
        /// </summary>
        internal IBoundingBoxEntity BoundingBoxEntity => HostImpl as IBoundingBoxEntity;

        /// <summary>
        /// Maps a null kernel result to null, so callers can wrap without checking first.
        /// </summary>
        internal static BoundingBox Wrap(IBoundingBoxEntity host)
        {
            return host == null ? null : new BoundingBox(host);
        }
    }
}
