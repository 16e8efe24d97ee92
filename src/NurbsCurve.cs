/*
 * Wraps a kernel spline curve entity and offers script-facing constructors that pass points,
 * weights, knots, degrees and tangents to the geometry factory, then wrap the entity it returns.
 * Inputs are converted with Point.Unwrap and Vector.Unwrap, and no value is checked here, so every
 * rule on counts, degrees and knot order is left to the factory. The readers fetch from
 * NurbsCurveEntity on each call, and the Wrap and Unwrap overloads move between kernel entities
 * and wrappers at one or two levels of nesting.
 */
using Autodesk.DesignScript.Interfaces;
using Autodesk.DesignScript.Runtime;
using System.Linq;
using Autodesk.DesignScript.Geometry;

namespace Autodesk.DesignScript.Geometry
{
    public partial class NurbsCurve : global::Autodesk.DesignScript.Geometry.Curve
    {
        // NOTE: This constructor does not validate the parameter host for null initialization.
        // This is generally fine because the constructor is also used in accessor functions
        // for this class hierarchy to produce instances of these objects from the
        // underlying host object. A null host would produce an instance is IsEqualTo(null)
        // which is in fact what we'd expect.
        //
        // It is up to the author of subclasses to validate the parameter to the constructor.
        internal NurbsCurve(INurbsCurveEntity host) : base(host) {}
        
        internal static NurbsCurve Wrap(INurbsCurveEntity host)
        {
            // Null in, null out: a constructor whose factory call yields no entity returns null to
            // the script instead of a wrapper around nothing.
            if (host == null) return null;
            return new NurbsCurve(host);
        }

        internal static NurbsCurve[] Wrap(INurbsCurveEntity[] hosts)
        {
            // Keeps order and length and wraps null entries as null; a null array throws from
            // Select.
            return hosts.Select(x => Wrap(x)).ToArray();
        }

        internal static NurbsCurve[][] Wrap(INurbsCurveEntity[][] hosts)
        {
            // Wraps a jagged array row by row through the overload above, so each row keeps its
            // own length.
            return hosts.Select(x => Wrap(x)).ToArray();
        }
        
        internal static INurbsCurveEntity[][] Unwrap(NurbsCurve[][] o)
        {
            return o.Select(x => Unwrap(x)).ToArray();
        }

        internal static INurbsCurveEntity[] Unwrap(NurbsCurve[] o)
        {
            return o.Select(x => Unwrap(x)).ToArray();
        }

        internal static INurbsCurveEntity[] Unwrap(System.Collections.Generic.IEnumerable<NurbsCurve> o)
        {
            return o.Select(x => Unwrap(x)).ToArray();
        }

        internal static INurbsCurveEntity Unwrap(NurbsCurve o)
        {
            // The argument must be non-null, as its entity is read directly; the collection
            // overloads above apply this per element, and the IEnumerable overload walks the
            // sequence once into a new array.
            return o.NurbsCurveEntity;
        }
        
        /// <summary>
        /// Construct a new curve by specifying the control points of the
        /// curve.
        /// </summary>
        /// <param name="points">The control points of this curve.</param>
        /// <returns name="NurbsCurve">NurbsCurve.</returns>
        public static Autodesk.DesignScript.Geometry.NurbsCurve ByControlPoints(System.Collections.Generic.IEnumerable<Autodesk.DesignScript.Geometry.Point> points)
        {
            // Called with just a list of points, C# picks this overload over the ones with
            // optional parameters, because it needs no defaults filled in; the factory call takes
            // no degree, so the resulting degree is the factory's choice.
            return Autodesk.DesignScript.Geometry.NurbsCurve.Wrap(HostFactory.Factory.NurbsCurveByControlPoints(Autodesk.DesignScript.Geometry.Point.Unwrap(points)));
        }

        /// <summary>
        /// Constructs a new curve by specifying the list of points the curve is required
        /// to interpolate as well as the default degree of the curve.
        /// </summary>
        /// <param name="points">Points lies on the curve to be created.</param>
        /// <param name="degree">Degree of the default degree for the NurbsCurve</param>
        /// <returns name="NurbsCurve">NurbsCurve.</returns>
        public static Autodesk.DesignScript.Geometry.NurbsCurve ByControlPoints(System.Collections.Generic.IEnumerable<Autodesk.DesignScript.Geometry.Point> points, int degree = 3)
        {
            // A call with points and an int, such as ByControlPoints(pts, 2), binds here rather
            // than to the three-parameter overload, since this one fills no default.
            return Autodesk.DesignScript.Geometry.NurbsCurve.Wrap(HostFactory.Factory.NurbsCurveByControlPoints(Autodesk.DesignScript.Geometry.Point.Unwrap(points), degree));
        }

        /// <summary>
        /// Constructs a new curve by specifying the list of points the curve is required
        /// to interpolate as well as the default degree of the curve.
        /// </summary>
        /// <param name="points">Points lies on the curve to be created.</param>
        /// <param name="degree">Degree of the default degree for the NurbsCurve</param>
        /// <param name="closeCurve">If true, the first and the last control points will be merged.</param>
        /// <returns name="NurbsCurve">NurbsCurve.</returns>
        public static Autodesk.DesignScript.Geometry.NurbsCurve ByControlPoints(System.Collections.Generic.IEnumerable<Autodesk.DesignScript.Geometry.Point> points, int degree = 3, bool closeCurve = false)
        {
            // Reached only when closeCurve is passed, for example ByControlPoints(pts, 3, true);
            // the flag goes to the factory's three-argument form alongside the degree.
            return Autodesk.DesignScript.Geometry.NurbsCurve.Wrap(HostFactory.Factory.NurbsCurveByControlPoints(Autodesk.DesignScript.Geometry.Point.Unwrap(points), degree, closeCurve));
        }

        /// <summary>
        /// Construct an NURBS curve using control points, weights on control points, a knots vector, and default degree
        /// </summary>
        /// <param name="points">Control points of NurbsCurve.</param>
        /// <param name="weights">A list of weights correspoinding to each of control point.</param>
        /// <param name="knots">Knots vector of the NurbsCurve. Knots value shall always be in ascending order and it will be made sure during construction of NurbsCurve.</param>
        /// <param name="degree">Degree of NurbsCurve.</param>
        /// <returns name="NurbsCurve">NurbsCurve.</returns>
        public static Autodesk.DesignScript.Geometry.NurbsCurve ByControlPointsWeightsKnots(System.Collections.Generic.IEnumerable<Autodesk.DesignScript.Geometry.Point> points, double[] weights, double[] knots, int degree = 3)
        {
            // Points are unwrapped, while the weight and knot arrays go to the factory as the same
            // array objects, neither copied nor checked for length or order here, so those rules
            // are whatever the factory enforces.
            return Autodesk.DesignScript.Geometry.NurbsCurve.Wrap(HostFactory.Factory.NurbsCurveByControlPointsWeightsKnots(Autodesk.DesignScript.Geometry.Point.Unwrap(points), weights, knots, degree));
        }

        /// <summary>
        /// Constructs a new curve by specifying the list of points the curve is required
        /// to interpolate as well as the default degree of the curve.
        /// </summary>
        /// <param name="points">Points lies on the curve to be created.</param>
        /// <returns name="NurbsCurve">NurbsCurve.</returns>
        public static Autodesk.DesignScript.Geometry.NurbsCurve ByPoints(System.Collections.Generic.IEnumerable<Autodesk.DesignScript.Geometry.Point> points)
        {
            // With only points, this one-parameter form wins over the two optional-parameter
            // overloads below, and the factory is given neither a degree nor a closure flag.
            return Autodesk.DesignScript.Geometry.NurbsCurve.Wrap(HostFactory.Factory.NurbsCurveByPoints(Autodesk.DesignScript.Geometry.Point.Unwrap(points)));
        }

        /// <summary>
        /// Constructs a new curve by specifying the list of points the curve is required
        /// to interpolate as well as the default degree of the curve.
        /// </summary>
        /// <param name="points">Points lies on the curve to be created.</param>
        /// <param name="closeCurve">If true, the first and the last control points will be merged.</param>
        /// <returns name="NurbsCurve">NurbsCurve.</returns>
        public static Autodesk.DesignScript.Geometry.NurbsCurve ByPoints(System.Collections.Generic.IEnumerable<Autodesk.DesignScript.Geometry.Point> points, bool closeCurve = false)
        {
            // ByPoints(pts, true) lands here because a bool argument matches no int overload,
            // while ByPoints(pts, 3) lands on the int overload below, so degree and closure can
            // never be set in the same call.
            return Autodesk.DesignScript.Geometry.NurbsCurve.Wrap(HostFactory.Factory.NurbsCurveByPoints(Autodesk.DesignScript.Geometry.Point.Unwrap(points), closeCurve));
        }

        /// <summary>
        /// Constructs a new curve by specifying the list of points the curve is required
        /// to interpolate as well as the default degree of the curve.
        /// </summary>
        /// <param name="points">Points lies on the curve to be created.</param>
        /// <param name="degree">Degree of the default degree for the NurbsCurve</param>
        /// <returns name="NurbsCurve">NurbsCurve.</returns>
        public static Autodesk.DesignScript.Geometry.NurbsCurve ByPoints(System.Collections.Generic.IEnumerable<Autodesk.DesignScript.Geometry.Point> points, int degree = 3)
        {
            // Degree goes to the factory as given; no closure flag is passed, so open or closed is
            // left to the factory.
            return Autodesk.DesignScript.Geometry.NurbsCurve.Wrap(HostFactory.Factory.NurbsCurveByPoints(Autodesk.DesignScript.Geometry.Point.Unwrap(points), degree));
        }

        /// <summary>
        /// Approximate a NurbsCurve using a list of points and control the start and end directions
        /// </summary>
        /// <param name="points">The points that the curve will approximate.</param>
        /// <param name="startTangent">The start tangent at the first point.</param>
        /// <param name="endTangent">The end tangent at the last point.</param>
        /// <returns name="NurbsCurve">NurbsCurve</returns>
        public static Autodesk.DesignScript.Geometry.NurbsCurve ByPointsTangents(System.Collections.Generic.IEnumerable<Autodesk.DesignScript.Geometry.Point> points, Autodesk.DesignScript.Geometry.Vector startTangent, Autodesk.DesignScript.Geometry.Vector endTangent)
        {
            // Both tangents are unwrapped to kernel vectors before the call; only the point list
            // and the two end directions are passed, as there is no degree parameter.
            return Autodesk.DesignScript.Geometry.NurbsCurve.Wrap(HostFactory.Factory.NurbsCurveByPointsTangents(Autodesk.DesignScript.Geometry.Point.Unwrap(points), Autodesk.DesignScript.Geometry.Vector.Unwrap(startTangent), Autodesk.DesignScript.Geometry.Vector.Unwrap(endTangent)));
        }

        /// <summary>
        /// Get the internal object
        /// </summary>
        /// <returns>NurbsCurveEntity</returns>
        internal INurbsCurveEntity NurbsCurveEntity => HostImpl as INurbsCurveEntity;

        /// <summary>
        /// Returns a value indicating the maximum number of degrees of freedom
        /// of the result of evaluating the curve at any point.
        /// </summary>
        /// <returns name="Degree">int</returns>
        public int Degree
        {
            get
            {
                // Read from the entity each time, not cached, so it reflects the held host; every
                // reader below works the same way.
                return NurbsCurveEntity.Degree;
            }
        }

        /// <summary>
        /// Returns true if this curve is a periodic curve
        /// </summary>
        /// <returns name="IsPeriodic">bool</returns>
        public bool IsPeriodic
        {
            get
            {
                return NurbsCurveEntity.IsPeriodic;
            }
        }

        /// <summary>
        /// Returns true if this curve is a rational curve
        /// </summary>
        /// <returns name="IsRational">bool</returns>
        public bool IsRational
        {
            get
            {
                return NurbsCurveEntity.IsRational;
            }
        }

        /// <summary>
        /// Returns the control points of this NurbsCurve object.
        /// The number of control points list depends on the degree as well as
        /// the number of Bezier segments.
        /// </summary>
        /// <returns name="Point[]">Point[]</returns>
        public Autodesk.DesignScript.Geometry.Point[] ControlPoints()
        {
            // Control points are asked of the entity on each call and converted with Point.Wrap,
            // unlike Knots and Weights, which return the entity's arrays unconverted.
            return Autodesk.DesignScript.Geometry.Point.Wrap(NurbsCurveEntity.ControlPoints());
        }

        /// <summary>
        /// Returns the knots of this NurbsCurve object.
        /// It correspond one to one to the ControlPoints sequence.
        /// The number of knots depends on the degree as well as the number of
        /// Control Points.
        /// </summary>
        /// <returns name="double[]">double[]</returns>
        public double[] Knots()
        {
            // The entity's array is returned as is, with no copy or conversion here, and
            // ByControlPointsWeightsKnots takes a knots array of this same double[] shape.
            return NurbsCurveEntity.Knots();
        }

        /// <summary>
        /// Returns the weights of this NurbsCurve object.
        /// It corresponds one to one to the ControlPoints sequence.
        /// The number of weights depends on the degree as well as the number of
        /// Control Points.
        /// </summary>
        /// <returns name="double[]">double[]</returns>
        public double[] Weights()
        {
            // Returned as the entity gives it; pairing these with ControlPoints is by index, just
            // as ByControlPointsWeightsKnots takes points and weights as parallel inputs.
            return NurbsCurveEntity.Weights();
        }
    }
}
