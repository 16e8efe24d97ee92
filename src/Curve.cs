using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.DesignScript.Interfaces;
using Autodesk.DesignScript.Runtime;
using Autodesk.DesignScript.Geometry.Properties;
using static Autodesk.DesignScript.Runtime.Scaling;

namespace Autodesk.DesignScript.Geometry
{
    public class Curve : Geometry
    {
        internal Curve(ICurveEntity host) : base(host) { }

        /// <summary>
        /// A string detailing the properties of a curve
        /// </summary>
        public override string ToString()
        {
            return "Curve(StartPoint = " + StartPoint + ", EndPoint = " + EndPoint + ")";
        }

        internal static void InitType()
        {
            Geometry.RegisterHostType(typeof(ICurveEntity),
                host => { return new Curve(host as ICurveEntity); });
        }

        #region Host Conversion

        internal static Curve Wrap(ICurveEntity host)
        {
            return Geometry.Wrap(host, null) as Curve;
        }

        internal static Curve[] Wrap(ICurveEntity[] hosts)
        {
            return hosts.Select(x => Wrap(x)).ToArray();
        }

        internal static Curve[][] Wrap(ICurveEntity[][] hosts)
        {
            return hosts.Select(x => Wrap(x)).ToArray();
        }

        internal static ICurveEntity[][] Unwrap(Curve[][] o)
        {
            return o.Select(x => Unwrap(x)).ToArray();
        }

        internal static ICurveEntity[] Unwrap(Curve[] o)
        {
            return o.Select(x => Unwrap(x)).ToArray();
        }

        internal static ICurveEntity[] Unwrap(IEnumerable<Curve> o)
        {
            return o.Select(x => Unwrap(x)).ToArray();
        }

        internal static ICurveEntity Unwrap(Curve o)
        {
            return o.CurveEntity;
        }

        #endregion

        public static Curve ByParameterLineOnSurface(Surface baseSurface, UV startParams, UV endParams)
        {
            return Wrap(HostFactory.Factory.CurveByParameterLineOnSurface(Surface.Unwrap(baseSurface), UV.Unwrap(startParams), UV.Unwrap(endParams)));
        }

        public static Curve ByBlendBetweenCurves(Curve curve1, Curve curve2, bool endOrStart1 = true, bool endOrStart2 = false, bool isG2Continuous = false)
        {
            return Wrap(HostFactory.Factory.CurveByBlendBetweenCurves(Curve.Unwrap(curve1), Curve.Unwrap(curve2), endOrStart1, endOrStart2, isG2Continuous));
        }

        public static Curve ByIsoCurveOnSurface(Surface baseSurface, int direction = 0, double parameter = 0.0)
        {
            return Wrap(HostFactory.Factory.CurveByIsoCurveOnSurface(Surface.Unwrap(baseSurface), direction, parameter));
        }

        internal ICurveEntity CurveEntity { get { return HostImpl as ICurveEntity; } }

        #region properties

        /// <summary>
        /// Length
        /// </summary>
        [Scaling(ScalingDimensionEnum.Linear)]
        public virtual double Length
        {
            get { return (CurveEntity.Length * scaleFactor); }
        }

        /// <summary>
        /// IsPlanar
        /// </summary>
        public virtual bool IsPlanar
        {
            get { return CurveEntity.IsPlanar; }
        }

        /// <summary>
        /// IsClosed determines if the first and last points are the same point
        /// </summary>
        /// <returns>bool</returns>
        public virtual bool IsClosed
        {
            get { return CurveEntity.IsClosed; }
        }

        /// <summary>
        /// StartPoint
        /// </summary>
        public virtual Point StartPoint
        {
            get { return Point.Wrap(CurveEntity.StartPoint); }
        }

        /// <summary>
        /// EndPoint
        /// </summary>
        public virtual Point EndPoint
        {
            get { return Point.Wrap(CurveEntity.EndPoint); }
        }

        /// <summary>
        /// Normal
        /// </summary>
        [Scaling(ScalingDimensionEnum.InverseLinear)]
        public virtual Vector Normal
        {
            get { return Vector.Wrap(CurveEntity.Normal.Scale(1 / scaleFactor)); }
        }
        
        #endregion

        #region instance methods


        /// <summary>
        /// Get a point on this curve a the given parameter.  Parameters are normalized from 0.0 to 1.0
        /// </summary>
        public virtual Point PointAtParameter(double param = 0.0)
        {
            return Point.Wrap(CurveEntity.PointAtParameter(param));
        }

        /// <summary>
        /// Get a vector tangent to this curve a the given parameter.  Parameters are normalized from 0.0 to 1.0
        /// </summary>
        [Scaling(ScalingDimensionEnum.InverseLinear)]
        public virtual Vector TangentAtParameter(double param = 0.0)
        {
            return Vector.Wrap(CurveEntity.TangentAtParameter(param).Scale(1 / scaleFactor));
        }

        /// <summary>
        /// Get the normal vector at this curve and the given parameter.  Parameters are normalized from 0.0 to 1.0
        /// </summary>
        [Scaling(ScalingDimensionEnum.InverseLinear)]
        public virtual Vector NormalAtParameter(double param = 0.0)
        {
            return Vector.Wrap(CurveEntity.NormalAtParameter(param).Scale(1 / scaleFactor));
        }

        /// <summary>
        /// Get the normal vector at this curve and the given parameter.  Parameters are normalized from 0.0 to 1.0
        /// </summary>
        [Scaling(ScalingDimensionEnum.InverseLinear)]
        public virtual Vector NormalAtParameter(double param = 0.0, System.Boolean side = false)
        {
            return Vector.Wrap(CurveEntity.NormalAtParameter(param, side).Scale(1 / scaleFactor));
        }

        /// <summary>
        /// Returns a CoordinateSystem% oriented in the curve's local space at the specified parameter.
        /// </summary>
        /// <param name="param">Normalized parameter.  Parameters are normalized from 0.0 to 1.0</param>
        /// <returns name="CoordinateSystem">CoordinateSystem most closely aligned with the geometry at the provided parameter.  x and y axes are not necessarily 'horizontal' or 'vertical'.</returns>
        public virtual CoordinateSystem CoordinateSystemAtParameter(double param = 0.0)
        {
            return CoordinateSystem.Wrap(CurveEntity.CoordinateSystemAtParameter(param));
        }

        /// <summary>
        /// Returns a CoordinateSystem% oriented in the curve's local space at the specified parameter.
        /// This CoordinateSystem% attempts to capture the 'traditional' 3 dimensional orientation of a coordinate system.
        /// z axis norm runs parallel with global z axis. 
        /// 
        /// The x and y axes are projections onto a plane constructed from the global z axis 
        /// and the derivative of the provided curve at the specified parameter. 
        /// 
        /// Provided curves that are parallel to the global z axis 
        /// will have x and y axes assigned to be parallel to the global x and y axes.
        /// </summary>
        /// <param name="param">Normalized parameter.  Parameters are normalized from 0.0 to 1.0</param>
        public virtual CoordinateSystem HorizontalFrameAtParameter(double param = 0.0)
        {
            return CoordinateSystem.Wrap(CurveEntity.HorizontalFrameAtParameter(param));
        }

        /// <summary>
        /// Returns a plane oriented in the curve's local space at the specified parameter.
        /// The z axis is orientated to be normal with the curve at the specified parameter. 
        /// The x axis is perpendicular to the z axis and the global z axis
        /// and the y axis perpendicular to them.
        /// </summary>
        /// <param name="param">Normalized parameter.  Parameters are normalized from 0.0 to 1.0</param>
        public virtual Plane PlaneAtParameter(double param = 0.0)
        {
            return Plane.Wrap(CurveEntity.PlaneAtParameter(param));
        }

        /// <summary>
        /// Get a point on this curve at the given segment length from the start
        /// </summary>
        public virtual Point PointAtSegmentLength([Scaling(ScalingDimensionEnum.Linear)]double segmentLength = 0.0)
        {
            CheckArgsForAsmExtents(new List<double>(){ segmentLength });
            segmentLength = segmentLength / scaleFactor;
            return Point.Wrap(CurveEntity.PointAtSegmentLength(segmentLength));
        }

        /// <summary>
        /// Returns a list of points at equal segment length divisions along this curve.
        /// </summary>
        public virtual Point[] PointsAtEqualSegmentLength(int divisions = 10)
        {
            return Point.Wrap(CurveEntity.PointsAtEqualSegmentLength(divisions));
        }

        /// <summary>
        /// Returns a list of points at equal chord length divisions along this curve.
        /// </summary>
        public virtual Point[] PointsAtEqualChordLength(int divisions = 10)
        {
            return Point.Wrap(CurveEntity.PointsAtEqualChordLength(divisions));
        }

        /// <summary>
        /// Get a point on this curve at the given chord length from the start
        /// </summary>
        public virtual Point PointAtChordLength([Scaling(ScalingDimensionEnum.Linear)]double chordLength = 1.0, double parameterLocation = 0.0, bool forward = true)
        {
            CheckArgsForAsmExtents(new List<double>(){ chordLength });
            chordLength = chordLength / scaleFactor;
            return Point.Wrap(CurveEntity.PointAtChordLength(chordLength, parameterLocation, forward));
        }

        /// <summary>
        /// Get a series of points on a curve from a starting point by segment length.
        /// </summary>
        /// <param name="point">The starting point.  The point is projected onto the curve.  If the provided point is not on the curve it is projected onto the curve.</param>
        /// <param name="segmentLength">The distance between the points returned on the curve.</param>
        /// <returns name="points">An array of points separated by the provided distance along the curve.</returns>
        public virtual Point[] PointsAtSegmentLengthFromPoint(
            [DefaultArgument("Autodesk.DesignScript.Geometry.Point.ByCoordinates(0, 0, 0)")] Point point,
            [Scaling(ScalingDimensionEnum.Linear)]double segmentLength = 1.0)
        {
            CheckArgsForAsmExtents(new List<double>(){ segmentLength });
            segmentLength = segmentLength / scaleFactor;
            return Point.Wrap(CurveEntity.PointsAtSegmentLengthFromPoint(Point.Unwrap(point), segmentLength));
        }

        /// <summary>
        /// Get a series of points on a curve from a starting point by cord length.
        /// </summary>
        /// <param name="point">The starting point.   The point is projected onto the curve.  If the provided point is not on the curve it is projected onto the curve.</param>
        /// <param name="chordLength">The distance between the points returned on the curve.</param>
        /// <returns name="points">An array of points separated by the provided distance along the curve.</returns>
        public virtual Point[] PointsAtChordLengthFromPoint(
            [DefaultArgument("Autodesk.DesignScript.Geometry.Point.ByCoordinates(0, 0, 0)")] Point point,
            [Scaling(ScalingDimensionEnum.Linear)]double chordLength = 1.0)
        {
            CheckArgsForAsmExtents(new List<double>(){ chordLength });
            chordLength = chordLength / scaleFactor;
            return Point.Wrap(CurveEntity.PointsAtChordLengthFromPoint(Point.Unwrap(point), chordLength));
        }
        
        /// <summary>
        /// Get the reference coordinate system at a point along the curve at the given segment length from the start.        
        /// Where Z axis is curve tangent, X axis is curve normal, and Y is binormal.
        /// This method may result in orthogonal panes as a result of some high degree curves.
        /// </summary>
        public virtual CoordinateSystem CoordinateSystemAtSegmentLength([Scaling(ScalingDimensionEnum.Linear)]double segmentLength = 0.0)
        {
            CheckArgsForAsmExtents(new List<double>(){ segmentLength });
            segmentLength = segmentLength / scaleFactor;
            return CoordinateSystem.Wrap(CurveEntity.CoordinateSystemAtSegmentLength(segmentLength));
        }

        /// <summary>
        /// Get the reference plane at a point along the curve at the given segment length from the start
        /// </summary>
        public virtual Plane PlaneAtSegmentLength([Scaling(ScalingDimensionEnum.Linear)]double segmentLength = 0.0)
        {
            CheckArgsForAsmExtents(new List<double>(){ segmentLength });
            segmentLength = segmentLength / scaleFactor;
            return Plane.Wrap(CurveEntity.PlaneAtSegmentLength(segmentLength));
        }

        /// <summary>
        /// Get the segment length at a certain parameter from the start
        /// </summary>
        [Scaling(ScalingDimensionEnum.Linear)]
        public virtual double SegmentLengthAtParameter(double parameter = 0.0)
        {
            return CurveEntity.SegmentLengthAtParameter(parameter) * scaleFactor;
        }

        /// <summary>
        /// Get the parameter at a certain segment length from the start
        /// </summary>
        public virtual double ParameterAtSegmentLength([Scaling(ScalingDimensionEnum.Linear)]double segmentLength = 0.0)
        {
            CheckArgsForAsmExtents(new List<double>(){ segmentLength });
            segmentLength = segmentLength / scaleFactor;
            return CurveEntity.ParameterAtSegmentLength(segmentLength);
        }

        /// <summary>
        /// Get the parameter at a certain chord length from the start
        /// </summary>
        public virtual double ParameterAtChordLength([Scaling(ScalingDimensionEnum.Linear)]double chordLength = 0.5, double parameter = 0.0, bool forward = true)
        {
            CheckArgsForAsmExtents(new List<double>(){ chordLength });
            chordLength = chordLength / scaleFactor;
            return CurveEntity.ParameterAtChordLength(chordLength, parameter, forward);
        }

        /// <summary>
        /// Get the parameter at the start of the curve
        /// </summary>
        public virtual double StartParameter()
        {
            return CurveEntity.StartParameter();
        }

        /// <summary>
        /// Get the parameter at the end (i.e. max) of the curve
        /// </summary>
        public virtual double EndParameter()
        {
            return CurveEntity.EndParameter();
        }

        /// <summary>
        /// Get the segment length between two parameters
        /// </summary>
        [Scaling(ScalingDimensionEnum.Linear)]
        public virtual double SegmentLengthBetweenParameters(double startParam = 0.0, double endParam = 1.0)
        {
            return CurveEntity.SegmentLengthBetweenParameters(startParam, endParam) * scaleFactor;
        }

        /// <summary>
        /// Get the parameter value at the point that lies on or is closest to this curve.
        /// </summary>
        public virtual double ParameterAtPoint(Point point)
        {
            return CurveEntity.ParameterAtPoint(Point.Unwrap(point));
        }

        /// <summary>
        /// Create a new curve from this curve with the direction reversed
        /// </summary>
        public virtual Curve Reverse()
        {
            return Wrap(CurveEntity.Reverse());
        }

        /// <summary>
        /// Create a new curve from this curve offset by the given amount
        /// </summary>
        [Obsolete("This method is deprecated and will be removed in a future version of Dynamo. Use 'OffsetMany' instead.", false)]
        [IsVisibleInDynamoLibrary(false)]
        [IsObsolete("curve_offset_deprecated", typeof(Resources))]
        public Curve Offset([Scaling(ScalingDimensionEnum.Linear)]double distance = 1.0)
        {
            CheckArgsForAsmExtents(new List<double>(){ distance });
            distance = distance / scaleFactor;
            return Wrap(CurveEntity.Offset(distance));
        }

        /// <summary>
        /// Create a new curve from this curve offset by the given amount.
        /// </summary>
        /// <param name="signedDistance">Offset amount.</param>
        /// <param name="planeNormal">Normal of a reference plane that defines what side of the curve the new curve should be drawn.   X axis of any added curves is computed from the cross product of the tangent to the curve and this vector.</param>
        /// <returns name="Curve">Offset results.</returns>
        [AllowRankReduction]
        public Curve[] OffsetMany(
            [DefaultArgument("1")][Scaling(ScalingDimensionEnum.Linear)]double signedDistance,
            [DefaultArgument("null")]Vector planeNormal)
        {
            CheckArgsForAsmExtents(new List<double>(){ signedDistance });
            signedDistance = signedDistance / scaleFactor;
            return Wrap(CurveEntity.OffsetMany(signedDistance, Vector.Unwrap(planeNormal)));
        }

        /// <summary>
        /// Projects the curve to the specified plane.  
        /// </summary>
        /// <param name="plane">Target plane.</param>
        /// <returns name="Curve">Pull results</returns>
        public Curve PullOntoPlane(Plane plane)
        {
            return Wrap(CurveEntity.PullOntoPlane(Plane.Unwrap(plane)));
        }

        /// <summary>
        /// Projects the curve to the given surface.
        /// </summary>
        /// <param name="surface">Target surface.</param>
        /// <returns name="Curve">Pull results</returns>
        public Curve PullOntoSurface(Autodesk.DesignScript.Geometry.Surface surface)
        {
            return Wrap(CurveEntity.PullOntoSurface(Surface.Unwrap(surface)));
        }

        /// <summary>
        /// Create a new curve built from the portion of this curve that exists between the start and provided parameter
        /// </summary>
        public Curve TrimByStartParameter(double startParameter = 0)
        {
            return Wrap(CurveEntity.TrimByStartParameter(startParameter));
        }

        /// <summary>
        /// Create a new curve built from the portion of this curve that exists between the provided parameter and the end of the curve
        /// </summary>
        public virtual Curve TrimByEndParameter(double endParameter = 1)
        {
            return Wrap(CurveEntity.TrimByEndParameter(endParameter));
        }

        /// <summary>
        /// Create a new curve built from the portion of this curve that exists between the provided parameters
        /// </summary>
        public virtual Curve TrimByParameter(double startParameter = 0, double endParameter = 1)
        {
            return Wrap(CurveEntity.TrimByParameter(startParameter, endParameter));
        }

        /// <summary>
        /// Create an array of curves built from the portions of this curve that do not exist between the provided parameters
        /// </summary>
        public virtual Curve[] TrimInteriorByParameter(double startParameter = 0, double endParameter = 1)
        {
            return Wrap(CurveEntity.TrimInteriorByParameter(startParameter, endParameter));
        }

        /// <summary>
        /// NB: This method is deprecated and will be removed for a future version of Dynamo.
        /// Trim this curve to the extent of selected segments based on a list of
        /// parameters.  For example choosing odd or even segments.
        /// </summary>
        /// <param name="parameters">List of parameters for segmentation.</param>
        [Obsolete("This method is deprecated and will be removed in a future version of Dynamo. Use Curve.TrimSegmentsByParameter(double[] parameters, bool discardEvenSegments) instead.", false)]
        [IsVisibleInDynamoLibrary(false)]
        [IsObsolete("curve_trimsegmentsbyparam_deprecated", typeof(Resources))]
        public Curve[] TrimSegmentsByParameter(double[] parameters)
        {
            return Wrap(CurveEntity.TrimSegmentsByParameter(parameters));
        }

        /// <summary>
        /// Trim this curve to the extent of selected segments based on a list of 
        /// parameters. This class of trimming allows for discarding either 
        /// even or odd segments of a curve in the case that there are more than two 
        /// segment nodes in the parameter list
        /// </summary>
        /// <param name="parameters">List of parameters for segmentation.</param>
        /// <param name="discardEvenSegments">Discard even segments. In the case that there is no even segments (ie only two nodes are given), 
        /// then, the development preview is different based on the value of this parameter. If true, then, development preview is an empty
        /// list. If false, then, a devel of the input curve is given.</param>
        public virtual Curve[] TrimSegmentsByParameter(double[] parameters, bool discardEvenSegments = true)
        {
            return Wrap(CurveEntity.TrimSegmentsByParameter(parameters, discardEvenSegments));
        }

        /// <summary>
        /// Split this curve at each of the provided parameters and return all pieces
        /// </summary>
        public virtual Curve[] SplitByParameter(double[] parameters)
        {
            return Wrap(CurveEntity.SplitByParameter(parameters));
        }

        /// <summary>
        /// Split this curve at each of the provided points and return all pieces
        /// </summary>
        public virtual Curve[] SplitByPoints(IEnumerable<Point> points)
        {
            return Wrap(CurveEntity.SplitByPoints(Point.Unwrap(points)));
        }

        /// <summary>
        /// Create a polycurve by appending other curves beginning at the end of this curve.
        /// </summary>
        public virtual PolyCurve Join(IEnumerable<Curve> curves)
        {
            return PolyCurve.Wrap(CurveEntity.Join(Unwrap(curves)));
        }

        /// <summary>
        /// Creates a surface from this curve extruded along the Z axis by the given distance
        /// </summary>
        public Surface Extrude([Scaling(ScalingDimensionEnum.Linear)]double distance = 1.0)
        {
            CheckArgsForAsmExtents(new List<double>(){ distance });
            distance = distance / scaleFactor;
            return Surface.Wrap(CurveEntity.Extrude(distance));
        }

        /// <summary>
        /// Creates a surface from this curve extruded along given direction by the length of that vector
        /// </summary>
        public Surface Extrude(
            [DefaultArgument("Autodesk.DesignScript.Geometry.Vector.ByCoordinates(0, 0, 1)")]
            Vector direction)
        {
            return Surface.Wrap(CurveEntity.Extrude(Vector.Unwrap(direction)));
        }

        /// <summary>
        /// Creates a surface from sweeping this curve along given direction by the given distance
        /// </summary>
        public Surface Extrude(
            [DefaultArgument("Autodesk.DesignScript.Geometry.Vector.ByCoordinates(0, 0, 1)")]
            Vector direction, 
            [Scaling(ScalingDimensionEnum.Linear)]double distance = 1.0)
        {
            CheckArgsForAsmExtents(new List<double>(){ distance });
            distance = distance / scaleFactor;
            return Surface.Wrap(CurveEntity.Extrude(Vector.Unwrap(direction), distance));
        }

        /// <summary>
        /// Extrude this curve to create a solid.
        /// </summary>
        /// <param name="distance">Extrude distance defaults to 1.
        /// If this distance is negative, extrusion will occur along normal aligned with vector (0, 0, -1)</param>
        public Solid ExtrudeAsSolid([Scaling(ScalingDimensionEnum.Linear)]double distance = 1.0)
        {
            CheckArgsForAsmExtents(new List<double>(){ distance });
            distance = distance / scaleFactor;
            return Solid.Wrap(CurveEntity.ExtrudeAsSolid(distance));
        }

        /// <summary>
        /// Extrude this a solid along the provided direction where the magnitude of the direction vector
        /// determines the amount of extrusion.
        /// </summary>
        public Solid ExtrudeAsSolid(
            [DefaultArgument("Autodesk.DesignScript.Geometry.Vector.ByCoordinates(0, 0, 1)")]
            Vector direction)
        {
            return Solid.Wrap(CurveEntity.ExtrudeAsSolid(Vector.Unwrap(direction)));
        }

        /// <summary>
        /// Sweep this curve to create a solid.
        /// </summary>
        /// <param name="direction">Direction vector.</param>
        /// <param name="distance">Extrude distance defaults to 1
        /// If this distance is negative, extrusion will occur along normal to vector
        /// and in the opposite direction defined by vector</param>
        public Solid ExtrudeAsSolid(
            [DefaultArgument("Autodesk.DesignScript.Geometry.Vector.ByCoordinates(0, 0, 1)")]
            Vector direction,
            [Scaling(ScalingDimensionEnum.Linear)]double distance = 1.0)
        {
            CheckArgsForAsmExtents(new List<double>(){ distance });
            distance = distance / scaleFactor;
            return Solid.Wrap(CurveEntity.ExtrudeAsSolid(Vector.Unwrap(direction), distance));
        }

        /// <summary>
        /// Extend this curve at its start and end by the provided distance
        /// </summary>
        public virtual Curve Extend([Scaling(ScalingDimensionEnum.Linear)]double distance, Point pickSide)
        {
            CheckArgsForAsmExtents(new List<double>(){ distance });
            distance = distance / scaleFactor;
            return Wrap(CurveEntity.Extend(distance, Point.Unwrap(pickSide)));
        }

        /// <summary>
        /// Extend this curve at its start by the provided distance
        /// </summary>
        public virtual Curve ExtendStart([Scaling(ScalingDimensionEnum.Linear)]double distance = 1.0)
        {
            CheckArgsForAsmExtents(new List<double>(){ distance });
            distance = distance / scaleFactor;
            return Wrap(CurveEntity.ExtendStart(distance));
        }

        /// <summary>
        /// Extend this curve at its end by the provided distance
        /// </summary>
        public virtual Curve ExtendEnd([Scaling(ScalingDimensionEnum.Linear)]double distance = 1.0)
        {
            CheckArgsForAsmExtents(new List<double>(){ distance });
            distance = distance / scaleFactor;
            return Wrap(CurveEntity.ExtendEnd(distance));
        }

        /// <summary>
        /// Creates a polycurve consisting of arcs and lines that approximates this curve.
        /// </summary>
        public virtual Curve[] ApproximateWithArcAndLineSegments()
        {
            return Wrap(CurveEntity.ApproximateWithArcAndLineSegments());
        }

        /// <summary>
        /// Convert the curve to a NurbsCurve.
        /// </summary>
        public NurbsCurve ToNurbsCurve()
        {
            return NurbsCurve.Wrap(CurveEntity.ToNurbsCurve());
        }

        /// <summary>
        /// Patches the closed area defined by this curve.
        /// </summary>
        public Surface Patch()
        {
            return Surface.Wrap(CurveEntity.Patch());
        }

        /// <summary>
        /// Project curve on a geometry (for a vertical projection specify the direction as Vector(0,0,1).
        /// </summary>
        public Geometry[] Project(Geometry baseGeometry, Vector projectionDirection)
        {
            return Geometry.Wrap(CurveEntity.Project(Geometry.Unwrap(baseGeometry), Vector.Unwrap(projectionDirection)));
        }

        /// <summary>
        /// Sweep this curve along path to create a surface.
        /// </summary>
        public Surface SweepAsSurface(Curve path)
        {
            return Surface.Wrap(CurveEntity.SweepAsSurface(Unwrap(path)));
        }

        /// <summary>
        ///  Sweep this curve along path to create a solid.
        /// </summary>
        [IsVisibleInDynamoLibrary(false)][Obsolete("This method is deprecated and will be removed in a future version of Dynamo. Use SweepAsSolid(ICurveEntity path, bool cutEndOff) instead")]
        [IsObsolete("curve_sweepassolidsingle_deprecated", typeof(Resources))]
        public Solid SweepAsSolid(Curve path)
        {
            return Solid.Wrap(CurveEntity.SweepAsSolid(Unwrap(path)));
        }

        /// <summary>
        /// Sweep this curve along path to create a solid.
        /// </summary>
        public Solid SweepAsSolid(Curve path, bool cutEndOff = false)
        {
            return Solid.Wrap(CurveEntity.SweepAsSolid(Unwrap(path), cutEndOff));
        }

       /// <summary>
       /// Simplifies this curve using a toleranceThreshold.
       /// If the threshold is too low, simplification may fail, 
       /// and the original curve is returned.
       /// </summary>
       /// <param name="tolerance">Tolerance threshold model unit; default value is 1/1000</param>
        public virtual Curve Simplify([Scaling(ScalingDimensionEnum.Linear)]double tolerance)
        {
            CheckArgsForAsmExtents(new List<double>(){ tolerance });
            tolerance = tolerance / scaleFactor;
            return Wrap(CurveEntity.Simplify(tolerance));
        }
        #endregion
    }
}
