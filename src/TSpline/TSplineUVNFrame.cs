/*
 * Exposes a host T-spline UVN frame to scripts as a position point and U, V and Normal vectors.
 * Each property reads the host entity held by the base class and wraps the value, and the three
 * direction vectors are first scaled by 1/scaleFactor. The static Wrap and Unwrap overloads
 * convert single items, arrays and jagged arrays between wrapper and host forms.
 */
using System.Linq;
using Autodesk.DesignScript.Interfaces;
using Autodesk.DesignScript.Runtime;
using System.Collections.Generic;

namespace Autodesk.DesignScript.Geometry.TSpline
{
    public class TSplineUVNFrame : DesignScriptEntity
    {
        #region public members

        /// <summary>
        /// Position is wrapped as it is, without the 1/scaleFactor that is applied to the vectors
        /// below.
        /// </summary>
        public Point Position { get { return Point.Wrap(TSplineUVNFrameEntity.Position); } }
        /// <summary>
        /// With a scaleFactor of 2, a host U of (4, 0, 0) is returned as (2, 0, 0).
        /// </summary>
        [Scaling(Scaling.ScalingDimensionEnum.Vector)]
        public Vector U { get { return Vector.Wrap(TSplineUVNFrameEntity.U.Scale(1/scaleFactor)); } }

        [Scaling(Scaling.ScalingDimensionEnum.Vector)]
        public Vector V { get { return Vector.Wrap(TSplineUVNFrameEntity.V.Scale(1/scaleFactor)); } }

        [Scaling(Scaling.ScalingDimensionEnum.Vector)]
        public Vector Normal { get { return Vector.Wrap(TSplineUVNFrameEntity.Normal.Scale(1/scaleFactor)); } }

        #endregion

        #region IDesignScriptEntity

        /// <summary>
        /// Returns string representation of the TSplineUVNFrame
        /// </summary>
        public override string ToString()
        {
            // Each property is read again here, so one call wraps four new values taken from the
            // host.
            return $@"TSplineUVNFrame(Position = {Position}, U = {U}, V = {V}, Normal = {Normal})";
        }

        #endregion

        #region internal members

        internal static TSplineUVNFrame Wrap(ITSplineUVNFrameEntity host)
        {
            // A null host maps to null, so the array overloads keep null entries.
            return host == null ? null : new TSplineUVNFrame(host);
        }

        internal static TSplineUVNFrame[] Wrap(ITSplineUVNFrameEntity[] hosts)
        {
            return hosts.Select(x => TSplineUVNFrame.Wrap(x)).ToArray();
        }

        internal static TSplineUVNFrame[][] Wrap(ITSplineUVNFrameEntity[][] hosts)
        {
            // Each inner array goes through the array overload, and a null inner array makes
            // Select throw.
            return hosts.Select(x => TSplineUVNFrame.Wrap(x)).ToArray();
        }

        internal static ITSplineUVNFrameEntity[][] Unwrap(TSplineUVNFrame[][] o)
        {
            return o.Select(x => Unwrap(x)).ToArray();
        }

        internal static ITSplineUVNFrameEntity[] Unwrap(TSplineUVNFrame[] o)
        {
            return o.Select(x => Unwrap(x)).ToArray();
        }

        internal static ITSplineUVNFrameEntity[] Unwrap(IEnumerable<TSplineUVNFrame> o)
        {
            return o.Select(x => Unwrap(x)).ToArray();
        }

        internal static ITSplineUVNFrameEntity Unwrap(TSplineUVNFrame o)
        {
            // A null argument throws NullReferenceException, and the result is null when the host
            // is not an ITSplineUVNFrameEntity.
            return o.TSplineUVNFrameEntity;
        }
        #endregion

        #region internal properties

        internal ITSplineUVNFrameEntity TSplineUVNFrameEntity { get { return HostImpl as ITSplineUVNFrameEntity; } }

        internal TSplineUVNFrame(ITSplineUVNFrameEntity host) : base(host)
        {
        }

        #endregion
    }
}
