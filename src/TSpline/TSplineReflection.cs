/*
 * Wraps a host T-spline reflection entity so that scripts can create axial or radial reflections
 * and read their settings back. The two factory methods unwrap the plane to its host form, call
 * HostFactory.Factory and wrap the result. Each read-only property forwards to the host entity
 * held by the base class. The static Wrap and Unwrap overloads convert single items, arrays and
 * jagged arrays between wrapper and host forms.
 */
using System.Globalization;
using System.Linq;
using Autodesk.DesignScript.Geometry;
using Autodesk.DesignScript.Interfaces;
using Autodesk.DesignScript.Runtime;

namespace Autodesk.DesignScript.Geometry.TSpline
{
    public class TSplineReflection : DesignScriptEntity
    {
        #region public members

        public static TSplineReflection ByAxial([DefaultArgument("Autodesk.DesignScript.Geometry.Plane.XY()")]Plane plane)
        {
            return Wrap(HostFactory.Factory.TSplineReflectionByAxial(Autodesk.DesignScript.Geometry.Plane.Unwrap(plane)));
        }

        public static TSplineReflection ByRadial(
            [DefaultArgument("Autodesk.DesignScript.Geometry.Plane.XY()")]Plane plane, 
            int segmentsCount = 8, double segmentAngle = 0)
        {
            // The segment count and angle go to the host unchanged, so a call with only a plane
            // asks for 8 segments at angle 0.
            return Wrap(HostFactory.Factory.TSplineReflectionByRadial(Autodesk.DesignScript.Geometry.Plane.Unwrap(plane), segmentsCount, segmentAngle));
        }

        public bool IsRadial { get { return TSplineReflectionEntity.IsRadial;  } }
        public int SegmentsCount { get { return TSplineReflectionEntity.SegmentsCount; } }
        public double SegmentAngle { get { return TSplineReflectionEntity.SegmentAngle; } }
        public Plane Plane { get { return Autodesk.DesignScript.Geometry.Plane.Wrap(TSplineReflectionEntity.Plane); } }
        /// <summary>
        /// The host axis is scaled by 1/scaleFactor before wrapping, so with a scaleFactor of 10 a
        /// host axis of length 10 comes back with length 1.
        /// </summary>
        [Scaling(Scaling.ScalingDimensionEnum.Vector)]
        public Vector Axis { get { return Vector.Wrap(TSplineReflectionEntity.Axis.Scale(1/scaleFactor)); } }

        #endregion

        #region IDesignScriptEntity

        /// <summary>
        /// Returns string representation of the TSplineReflection
        /// </summary>
        public override string ToString()
        {
            // SegmentAngle is formatted with the invariant culture so that the decimal separator
            // does not depend on the machine's locale, while Plane and Axis use their own
            // ToString.
            return $@"TSplineReflection(IsRadial = {IsRadial}, SegmentsCount = {SegmentsCount}, SegmentAngle = {SegmentAngle.ToString(GeometryExtension.DoublePrintFormat, CultureInfo.InvariantCulture)}, Plane = {Plane}, Axis = {Axis})";
        }

        #endregion

        #region internal members
        internal static TSplineReflection Wrap(ITSplineReflectionEntity host)
        {
            // A null host gives null rather than a wrapper, so the array overloads carry null
            // entries through for null hosts.
            return host == null ? null : new TSplineReflection(host);
        }

        internal static TSplineReflection[] Wrap(ITSplineReflectionEntity[] hosts)
        {
            return hosts.Select(x => TSplineReflection.Wrap(x)).ToArray();
        }

        internal static TSplineReflection[][] Wrap(ITSplineReflectionEntity[][] hosts)
        {
            // Each inner array goes through the array overload, and a null inner array makes
            // Select throw.
            return hosts.Select(x => TSplineReflection.Wrap(x)).ToArray();
        }

        internal static ITSplineReflectionEntity[][] Unwrap(TSplineReflection[][] o)
        {
            return o.Select(x => Unwrap(x)).ToArray();
        }

        internal static ITSplineReflectionEntity[] Unwrap(TSplineReflection[] o)
        {
            return o.Select(x => Unwrap(x)).ToArray();
        }

        internal static ITSplineReflectionEntity[] Unwrap(System.Collections.Generic.IEnumerable<TSplineReflection> o)
        {
            // Overload resolution picks the single-item Unwrap for each element.
            return o.Select(x => Unwrap(x)).ToArray();
        }

        internal static ITSplineReflectionEntity Unwrap(TSplineReflection o)
        {
            // Unlike Wrap, this has no null check, so a null argument throws
            // NullReferenceException.
            return o.TSplineReflectionEntity;
        }
        #endregion

        #region internal properties

        /// <summary>
        /// The as cast gives null when HostImpl is not an ITSplineReflectionEntity, and each public
        /// property would then throw on access.
        /// </summary>
        internal ITSplineReflectionEntity TSplineReflectionEntity { get { return HostImpl as ITSplineReflectionEntity; } }

        internal TSplineReflection(ITSplineReflectionEntity host) : base(host)
        {
        }

        #endregion
    }
}
