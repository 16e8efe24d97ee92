using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Autodesk.DesignScript.Interfaces;
using Autodesk.DesignScript.Runtime;
using System.Globalization;
using DynamoServices;
using Autodesk.DesignScript.Geometry.Properties;

namespace Autodesk.DesignScript.Geometry
{
    /// <summary>
    /// A structure holding a collection of curve elements joined end to end. 
    /// They may include line segments and arcs.
    /// </summary>
    /// <seealso cref="Autodesk.DesignScript.Geometry.Curve" />
    public class PolyCurve : Curve
    {
        internal PolyCurve(IPolyCurveEntity host) : 
            base(host)
        {
        }

        public override string ToString()
        {
            return "PolyCurve(" +
                    "NumberOfCurves = " +
                    NumberOfCurves.ToString() +
                    ")";
        }

        internal static void InitType()
        {
            RegisterHostType(typeof(IPolyCurveEntity), delegate(IGeometryEntity host) { return new PolyCurve(host as IPolyCurveEntity); });
        }

        internal static PolyCurve Wrap(IPolyCurveEntity host) => Geometry.Wrap(host) as PolyCurve;

        internal static PolyCurve[] Wrap(IPolyCurveEntity[] hosts)
        {
            return hosts.Select(x => Wrap(x)).ToArray();
        }

        internal static PolyCurve[][] Wrap(IPolyCurveEntity[][] hosts)
        {
            return hosts.Select(x => Wrap(x)).ToArray();
        }

        internal static IPolyCurveEntity[][] Unwrap(PolyCurve[][] o)
        { 
            return o.Select(x => Unwrap(x)).ToArray();
        }

        internal static IPolyCurveEntity[] Unwrap(PolyCurve[] o)
        { 
            return o.Select(x => Unwrap(x)).ToArray();
        }
        internal static IPolyCurveEntity[] Unwrap(IEnumerable<PolyCurve> o)
        {
            return o.Select(x => Unwrap(x)).ToArray();
        }

        internal static IPolyCurveEntity Unwrap(PolyCurve o) => o.PolyCurveEntity;

        /// <summary>
        ///     Create a PolyCurve from joining a collection of curve segments.
        /// </summary>
        /// <param name="curves"> Curves to be joined.</param>
        /// <param name="joinTolerance">The tolerance to apply when joining the curves.
        /// This tolerance defines how close curves must be to one another
        /// to be considered joined.</param>
        /// <returns>PolyCurve result from joining the input curves.</returns>
        [IsVisibleInDynamoLibrary(false)]
        [IsObsolete("polycurve_byjoinedcurves_deprecated", typeof(Autodesk.DesignScript.Geometry.Properties.Resources))]
        [System.Obsolete("This method is deprecated and will be removed in a future version of Dynamo. Use PolyCurve.ByJoinedCurves(Curve[] curves, double joinTolerance, bool trimCurves, double trimLength) instead")]
        public static PolyCurve ByJoinedCurves(IEnumerable<Curve> curves, [Scaling(Scaling.ScalingDimensionEnum.Length)] double joinTolerance = 0.001)
        {
            DesignScriptEntity.CheckArgsForAsmExtents(new List<double> { joinTolerance });
            LogWarningMessageEvents.OnLogInfoMessage(String.Format(CultureInfo.InvariantCulture, Resources.PolyCurveDirectionalityInfoMessage));

            // Scale the inputs
            joinTolerance = joinTolerance / DesignScriptEntity.scaleFactor;

            return Wrap(
            HostFactory.Factory.PolyCurveByJoinedCurves(Curve.Unwrap(curves), joinTolerance));
        }

        /// <summary>
        ///     Create a PolyCurve from joining a collection of curve segments.
        /// </summary>
        /// <param name="curves"> Curves to be joined.</param>
        /// <param name="joinTolerance">The tolerance to apply when joining the curves.
        /// This tolerance defines how close curves must be to one another
        /// to be considered joined.</param>
        /// <param name="trimCurves">Trim the curves before joining from the joining location.
        /// This ensures that the curves match up perfectly. By default this is set to false.
        /// When true this would create curves on every ByJoinedCurves creation that are always
        /// an extension of the input curves and are angular in nature, this implies that
        /// every joint made in a PolyCurve created in this fashion will always be angular.
        /// </param>
        /// <param name="trimLength">Length to be trimmed off of the beginning and end of each input curve,
        /// if ether trimCurves or closed is true. If this is zero, the trimming will occur to match
        /// the curve ends at the appropriate joint. To eliminate angular joints when joining
        /// points, pass in a non-zero value to TrimLength.</param>
        /// <returns>PolyCurve result from joining the input curves.</returns>
        public static PolyCurve ByJoinedCurves(IEnumerable<Curve> curves, 
            [Scaling(Scaling.ScalingDimensionEnum.Length)] double joinTolerance = 0.001, 
            bool trimCurves = false,
            [Scaling(Scaling.ScalingDimensionEnum.Length)] double trimLength = 0.0
            )
        {
            DesignScriptEntity.CheckArgsForAsmExtents(new List<double> { joinTolerance, trimLength });
            LogWarningMessageEvents.OnLogInfoMessage(String.Format(CultureInfo.InvariantCulture, Resources.PolyCurveDirectionalityInfoMessage));

            // Scale the inputs.
            joinTolerance = joinTolerance / DesignScriptEntity.scaleFactor;
            trimLength = trimLength / DesignScriptEntity.scaleFactor;

            return Wrap(
                HostFactory.Factory.PolyCurveByJoinedCurves(Curve.Unwrap(curves),
                    joinTolerance,
                    trimCurves,
                    trimLength));
        }

        /// <summary>
        ///     Create a PolyCurve from joining a collection of curve segments.
        ///     They will be grouped by closeness within tolerance.
        /// </summary>
        /// <param name="curves"> Curves to be joined.</param>
        /// <param name="joinTolerance">The tolerance to apply when joining the curves.
        /// This tolerance defines how close curves must be to one another
        /// to be considered joined.</param>
        /// <returns>PolyCurve result from joining the input curves.</returns>
        [IsVisibleInDynamoLibrary(false)]
        [IsObsolete("polycurve_bygroupedcurves_deprecated", typeof(Autodesk.DesignScript.Geometry.Properties.Resources))]
        [System.Obsolete("This method is deprecated and will be removed in a future version of Dynamo. Use PolyCurve.ByGroupedCurves(Curve[] curves, double joinTolerance, bool trimCurves, double trimLength) instead")]
        [AllowRankReduction]
        public static PolyCurve[] ByGroupedCurves(IEnumerable<Curve> curves, [Scaling(Scaling.ScalingDimensionEnum.Length)] double joinTolerance = 0.001)
        {
            DesignScriptEntity.CheckArgsForAsmExtents(new List<double> { joinTolerance });
            LogWarningMessageEvents.OnLogInfoMessage(String.Format(CultureInfo.InvariantCulture, Resources.PolyCurveDirectionalityInfoMessage));

            // Scale the inputs
            joinTolerance = joinTolerance / DesignScriptEntity.scaleFactor;

            return Wrap(HostFactory.Factory.PolyCurveByGroupedCurves(Curve.Unwrap(curves), joinTolerance));
        }

        /// <summary>
        ///     Create an array of PolyCurves from joining a collection of curve segments.
        /// </summary>
        /// <param name="curves"> Curves to be joined.</param>
        /// <param name="joinTolerance">The tolerance to apply when joining the curves.
        /// This tolerance defines how close curves must be to one another
        /// to be considered joined.</param>
        /// <param name="trimCurves">Trim the curves before joining from the joining location.
        /// This ensures that the curves match up perfectly. By default this is set to false.
        /// When true this would create curves on every ByJoinedCurves creation that are always
        /// an extension of the input curves and are angular in nature, this implies that
        /// every joint made in a PolyCurve created in this fashion will always be angular.
        /// </param>
        /// <param name="trimLength">Length to be trimmed off of the beginning and end of each input curve,
        /// if ether trimCurves or closed is true. If this is zero, the trimming will occur to match
        /// the curve ends at the appropriate joint. To eliminate angular joints when joining
        /// points, pass in a non-zero value to TrimLength.</param>
        /// <returns>PolyCurve result from joining the input curves.</returns>
        [AllowRankReduction]
        public static PolyCurve[] ByGroupedCurves(IEnumerable<Curve> curves, 
            [Scaling(Scaling.ScalingDimensionEnum.Length)] double joinTolerance = 0.001, 
            bool trimCurves = false,
            [Scaling(Scaling.ScalingDimensionEnum.Length)] double trimLength = 0.0)
        {
            DesignScriptEntity.CheckArgsForAsmExtents(new List<double> { joinTolerance, trimLength });
            LogWarningMessageEvents.OnLogInfoMessage(String.Format(CultureInfo.InvariantCulture, Resources.PolyCurveDirectionalityInfoMessage));

            // Scale the inputs
            joinTolerance = joinTolerance / DesignScriptEntity.scaleFactor;
            trimLength = trimLength / DesignScriptEntity.scaleFactor;

            return Wrap(
                    HostFactory.Factory.PolyCurveByGroupedCurves(Curve.Unwrap(curves), 
                    joinTolerance,
                    trimCurves,
                    trimLength));
        }

        /// <summary>
        ///     Create a PolyCurve from a series of Points. If connectLastToFirst is true and
        ///     the first and last points are applicable, a PolyCurve is created conneting 
        ///     the first and last Points.
        ///     
        /// </summary>
        /// <param name="points">Input Points from which line segments are created.</param>
        /// <param name="connectLastToFirst">If true, a line segment is created from the last Point to the first.</param>
        /// <returns>A PolyCurve created from the line segments connecting the Points.</returns>
        public static PolyCurve ByPoints(
                IEnumerable<Point> points,
                bool connectLastToFirst = false
                                        )
        {
            LogWarningMessageEvents.OnLogInfoMessage(String.Format(CultureInfo.InvariantCulture, Resources.PolyCurveDirectionalityInfoMessage));

            return Wrap(
                HostFactory.Factory.PolyCurveByPoints(Point.Unwrap(points), connectLastToFirst));
        }


        /// <summary>
        /// Thicken PolyCurve
        /// </summary>
        /// <param name="curve"> Curve to thicken.</param>
        /// <param name="thickness">Thickness.</param>
        /// <param name="nor"> Optional normal to direct the thickening, positive thickness
        /// will wind up in the direction of the normal and negative thicknesses will wind
        /// in the reverse.</param>
        /// <returns>Planar surface with thickened or offset Curve.</returns>
        [IsVisibleInDynamoLibrary(false)]
        [IsObsolete("polycurve_bythickeningcurve_depreacted", typeof(Autodesk.DesignScript.Geometry.Properties.Resources))]
        [System.Obsolete("This method is deprecated and will be removed in a future version of Dynamo. Use PolyCurve.ByThickeningCurveNormal(Curve curve, double thickness, Vector normal) instead")]
        public static PolyCurve ByThickeningCurve(Curve curve, [Scaling(Scaling.ScalingDimensionEnum.Length)] double thickness, Vector nor)
        {
            DesignScriptEntity.CheckArgsForAsmExtents(new List<double> { thickness });
            LogWarningMessageEvents.OnLogInfoMessage(String.Format(CultureInfo.InvariantCulture, Resources.PolyCurveDirectionalityInfoMessage));

            // scale inputs
            thickness = thickness / DesignScriptEntity.scaleFactor;

            return Wrap(HostFactory.Factory.PolyCurveByThickeningCurve(Curve.Unwrap(curve), thickness, Vector.Unwrap(nor)));
        }

        /// <summary>
        /// Thicken PolyCurve
        /// </summary>
        /// <param name="curve"> Curve to thicken.</param>
        /// <param name="thickness">Thickness.</param>
        /// <param name="normal"> Optional normal to direct the thickening, positive thickness
        /// will wind up in the direction of the normal and negative thicknesses will wind
        /// in the reverse.</param>
        /// <returns>Planar surface with thickened Curve.</returns>
        public static PolyCurve ByThickeningCurveNormal(
            Curve curve,
            [Scaling(Scaling.ScalingDimensionEnum.Length)] double thickness,
            [DefaultArgument("null")] Vector normal)
        {
            DesignScriptEntity.CheckArgsForAsmExtents(new List<double> { thickness });
            LogWarningMessageEvents.OnLogInfoMessage(String.Format(CultureInfo.InvariantCulture, Resources.PolyCurveDirectionalityInfoMessage));

            // scale inputs
            thickness = thickness / DesignScriptEntity.scaleFactor;

            return Wrap(HostFactory.Factory.PolyCurveByThickeningCurveNormal(Curve.Unwrap(curve), thickness, Vector.Unwrap(normal)));
        }

		internal IPolyCurveEntity PolyCurveEntity
		{
			get { return HostImpl as IPolyCurveEntity; }
		}

        /// <summary>
        /// A collection of Points from which the elements of the PolyCurve are calculated.
        /// </summary>
        public virtual Point[] Points
		{
			get { return Point.Wrap(this.PolyCurveEntity.Points); }
		}

        /// <summary>
        /// The number of curves composing the PolyCurve.
        /// </summary>
        public virtual Int32 NumberOfCurves
		{
			get { return this.PolyCurveEntity.NumberOfCurves; }
		}

        /// <summary>
        /// The collection of curve elements composing the PolyCurve.
        /// </summary>
        public virtual Curve[] Curves()
		{
			return Curve.Wrap(this.PolyCurveEntity.Curves());
		}


        /// <summary>
        /// Extract a curve at a specific index.
        /// </summary>
        /// <param name="index"> Index of Curve to be extracted.</param>
        /// <param name="endOrStart">true ==> last, false ==> start.</param>
        /// <returns>The Curve at the specified index.</returns>
        public virtual Curve CurveAtIndex(Int32 index = 0, bool endOrStart = false)
		{
			return Curve.Wrap(this.PolyCurveEntity.CurveAtIndex(index, endOrStart));
		}

        /// <summary>
        /// Return the base plane.
        /// If the curve is bounded, it locates the plane which best satisfies
        /// the control points in the least square sense. If corners are provided,
        /// allows for computation of the curve's base plane. If they are not,
        /// may return the untransformed, default XY base plane.
        /// </summary>
        public virtual Plane BasePlane()
		{
			return Plane.Wrap(this.PolyCurveEntity.BasePlane());
		}

		/// <summary>
        /// Extend polycurve containing an ellipse entity
        /// with a mathematically corresponding elliptical arc of specified length.
        /// </summary>
        /// <param name="length">Length of the arc.</param>
        /// <param name="radius1">Primary radius.</param>
        /// <param name="radius2">Secondary radius.</param>
        /// <param name="endEllipseParameter">Ellipse parameter corresponding to PolyCurve's connecting location in UV space.</param>
        /// <param name="endOrStart">true ==> end, false ==> start.</param>
        /// <returns>A PolyCurve with an Ellipse entity</returns>
        public PolyCurve ExtendWithEllipse([Scaling(Scaling.ScalingDimensionEnum.Length)] double length, [Scaling(Scaling.ScalingDimensionEnum.Length)] double radius1, [Scaling(Scaling.ScalingDimensionEnum.Length)] double radius2, double endEllipseParameter, bool endOrStart)
		{
            DesignScriptEntity.CheckArgsForAsmExtents(new List<double> { length, radius1, radius2 });

            // Scale the inputs
            length = length / DesignScriptEntity.scaleFactor;
            radius1 = radius1 / DesignScriptEntity.scaleFactor;
            radius2 = radius2 / DesignScriptEntity.scaleFactor;

            return Wrap(this.PolyCurveEntity.ExtendWithEllipse(length, radius1, radius2, endEllipseParameter, endOrStart));
		}

		/// <summary>
        /// Extend polycurve by adding an arc segment of a specified length and radius.
        /// </summary>
        /// <param name="length">Length of added arc segment.</param>
        /// <param name="radius">Radius of added arc segment.</param>
        /// <param name="endOrStart">true ==> start, false ==> end.</param>
        /// <returns>A new PolyCurve comprising an arc extension of the original.</returns>
        public PolyCurve ExtendWithArc([Scaling(Scaling.ScalingDimensionEnum.Length)] double length, [Scaling(Scaling.ScalingDimensionEnum.Length)] double radius, bool endOrStart)
		{
            DesignScriptEntity.CheckArgsForAsmExtents(new List<double> { length, radius });

            // Scale the inputs
            length = length / DesignScriptEntity.scaleFactor;
            radius = radius / DesignScriptEntity.scaleFactor;

            return Wrap(this.PolyCurveEntity.ExtendWithArc(length, radius, endOrStart));
		}

		/// <summary>
        /// Close a PolyCurve with a connecting Line if it is open.
        /// If the PolyCurve is closed, a duplicate PolyCurve is returned.
        /// </summary>
        /// <returns> A closed PolyCurve.</returns>
		public virtual PolyCurve CloseWithLine()
		{
			return Wrap(this.PolyCurveEntity.CloseWithLine());
		}

		/// <summary>
        /// Close a PolyCurve with a connecting Line and the specified Tangent Arcs if the Curve is open, if closed return a copy of the PolyCurve.
        /// The PolyCurve returned may contain new segments. They are added at the start/end if an
        /// arc radius >0 at the start/end is specified.
        /// </summary>
        /// <param name="radiusAtStart">Radius of arc to attach at start of PolyCurve.</param>
        /// <param name="radiusAtEnd">Radius of arc to attach at end of the PolyCurve.</param>
        /// <returns>The resulting PolyCurve.</returns>
		public PolyCurve CloseWithLineAndTangentArcs([Scaling(Scaling.ScalingDimensionEnum.Length)] double radiusAtStart = 1.0, [Scaling(Scaling.ScalingDimensionEnum.Length)] double radiusAtEnd = 1.0)
		{
            DesignScriptEntity.CheckArgsForAsmExtents(new List<double> { radiusAtStart, radiusAtEnd });

            // Scale the inputs
            radiusAtStart = radiusAtStart / DesignScriptEntity.scaleFactor;
            radiusAtEnd = radiusAtEnd / DesignScriptEntity.scaleFactor;

            return Wrap(this.PolyCurveEntity.CloseWithLineAndTangentArcs(radiusAtStart, radiusAtEnd));
		}

        /// <summary>
        /// Offset PolyCurve inward or outward on the plane defined by area normal. 
        /// WARNING: Arcs can only be offset if 
        /// startoffsetdistance = endoffsetdistance 
        /// which means that inward and outward offsets are different. 
        /// You cannot have an offset profile that starts and ends with the same arc radius 
        /// This creates some strange relationship between OFFSET values of opposite sign 
        /// If -R is an invalid offset for arc then innerR has to be larger than R. 
        /// regardless of whether it's inner or outer offset.
        /// </summary>
        /// <param name="signedDistance">Signed distance for the offset: positive for outset, negative for inset.</param>
        /// <param name="extendCircular">By default this is set as False, but if True then circular geometry can be extended. Circular geometry is geometry such as ellipse that 
        /// is represented by an Ellipse entity, or an arc entity have sclosed circular geometry, such as semi-circle.</param>
        /// <returns>Offset Curve</returns>
        [IsVisibleInDynamoLibrary(false)]
        [IsObsolete("polycurve_offset_deprecated", typeof(Autodesk.DesignScript.Geometry.Properties.Resources))]
        [System.Obsolete("This method is deprecated and will be removed in a future version of Dynamo. Use PolyCurve.OffsetMany instead.")]
        public Curve Offset([Scaling(Scaling.ScalingDimensionEnum.Length)] double signedDistance, bool extendCircular)
		{
			DesignScriptEntity.CheckArgsForAsmExtents(new List<double> { signedDistance });

            // Scale the inputs
			signedDistance = signedDistance / DesignScriptEntity.scaleFactor;

			return Curve.Wrap(this.PolyCurveEntity.Offset(signedDistance, extendCircular));
		}

        /// <summary>
        /// Offset PolyCurve inward or outward on the plane defined by area normal. 
        /// WARNING: Arcs can only be offset if 
        /// startoffsetdistance = endoffsetdistance 
        /// which means that inward and outward offsets are different. 
        /// You cannot have an offset profile that starts and ends with the same arc radius 
        /// This creates some strange relationship between OFFSET values of opposite sign 
        /// If -R is an invalid offset for arc then innerR has to be larger than R. 
        /// regardless of whether it's inner or outer offset.
        /// </summary>
        /// <param name="signedDistance">Signed distance for the offset: positive for outset, negative for inset.</param>
        /// <param name="extendCircular">By default this is set as False, but if True then circular geometry can be extended. Circular geometry is geometry such as ellipse that 
        /// is represented by an Ellipse entity, or an arc entity have sclosed circular geometry, such as semi-circle.</param>
        /// <param name="planeNormal">Direction normal of plane in which the offset curve is located.</param>
        /// <returns>Offset Curve</returns>
        [AllowRankReduction]
        public Curve[] OffsetMany([Scaling(Scaling.ScalingDimensionEnum.Length)] double signedDistance, 
            bool extendCircular,
            [DefaultArgument("null")] Vector planeNormal)
        {
            DesignScriptEntity.CheckArgsForAsmExtents(new List<double> { signedDistance });

            // Scale the inputs
            signedDistance = signedDistance / DesignScriptEntity.scaleFactor;

            return Curve.Wrap(this.PolyCurveEntity.OffsetMany(signedDistance, extendCircular, Vector.Unwrap(planeNormal)));
        }

		/// <summary>
        /// Fillet the corners where curves meet at G1 continuity.
        /// </summary>
        /// <param name="radius">Radius of the fillet arcs.</param>
        /// <param name="clockwise_corners">Orientation of arcs in relation to connected edges.
        /// By default, this is true, meaning that the resulting arcs are clockwise with
        /// respect to the connected edges.</param>
        /// <returns>Filleted Curve.</returns>
        public virtual PolyCurve Fillet([Scaling(Scaling.ScalingDimensionEnum.Length)] double radius = 1.0, bool clockwise_corners = true) {
            DesignScriptEntity.CheckArgsForAsmExtents(new List<double> { radius });

            // Scale the inputs
            radius = radius / DesignScriptEntity.scaleFactor;

            return Wrap(this.PolyCurveEntity.Fillet(radius, clockwise_corners));
        }

        /// <summary>
        /// Heal gaps by trimming and extending.
        /// </summary>
        /// <param name="trimLength">Length to be trimmed off of the end of each Curve
        /// at the joints. This is to help eliminate angular joints and ensure a connected
        /// but disjoint group of Curves is properly joined together. By default this value is 0,
        /// which is a special case.
        /// When it comes to ByJoinedCurves if trimLength is 0 then the curves will be trimmed so that
        /// all curves are touching (closed) or extended (open) and angular, implying that every Curve
        /// will join at an angle, as if this made an T shape when the value was zero.
        /// When it comes to healing if trimLength is 0 then the Curves will be 
        /// extended and trimmed such that they are smoothly joined with arcs, to help create
        /// blended joints. These both matter since they give assist the user in knowing how the
        /// Curves will join or be healed.
        /// PolyCurves ByJoinedCurves automatically has to heal the curves as it joins, thus
        /// every ByJoinedCurves creation will always be a PolyCurve that is an extension of the
        /// input curves and angular in nature. Meaning every joint made in a PolyCurve
        /// created this way will always be angular.
        /// </param>
        /// <returns>The healed PolyCurve.</returns>
        public PolyCurve Heal([Scaling(Scaling.ScalingDimensionEnum.Length)] double trimLength = 0.0)
        {
            DesignScriptEntity.CheckArgsForAsmExtents(new List<double> { trimLength });

            trimLength = trimLength / DesignScriptEntity.scaleFactor;

            return Wrap(this.PolyCurveEntity.Heal(trimLength));
        }
	}
}
