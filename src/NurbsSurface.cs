/*
 * Wraps a kernel spline surface entity and offers script-facing constructors that send a grid of
 * points, optional tangents, knots, weights and degrees to the geometry factory and wrap the
 * entity it returns. Point grids are jagged arrays converted with Point.Unwrap, and tangent lists
 * are converted with Vector.Unwrap; nothing is checked here, so grid shape and count rules belong
 * to the factory. Readers fetch degrees, counts, periodicity, control points, weights and knots
 * from NurbsSurfaceEntity on each call. The Wrap and Unwrap overloads convert between entities and
 * wrappers at one or two levels of nesting.
 */
using Autodesk.DesignScript.Interfaces;
using Autodesk.DesignScript.Runtime;
using System.Linq;
using Autodesk.DesignScript.Geometry;

namespace Autodesk.DesignScript.Geometry
{
    public partial class NurbsSurface : global::Autodesk.DesignScript.Geometry.Surface
    {
        // NOTE: This constructor does not validate the parameter host for null initialization.
        // This is generally fine because the constructor is also used in accessor functions
        // for this class hierarchy to produce instances of these objects from the
        // underlying host object. A null host would produce an instance is IsEqualTo(null)
        // which is in fact what we'd expect.
        //
        // It is up to the author of subclasses to validate the parameter to the constructor.
        internal NurbsSurface(INurbsSurfaceEntity host) : base(host) {}
        
        internal static NurbsSurface Wrap(INurbsSurfaceEntity host)
        {
            // A factory call that yields no entity surfaces as a null NurbsSurface, not as a
            // wrapper holding nothing.
            if (host == null) return null;
            return new NurbsSurface(host);
        }

        internal static NurbsSurface[] Wrap(INurbsSurfaceEntity[] hosts)
        {
            // Converts element by element, keeping order and length; null entries stay null, while
            // a null array throws from Select.
            return hosts.Select(x => Wrap(x)).ToArray();
        }

        internal static NurbsSurface[][] Wrap(INurbsSurfaceEntity[][] hosts)
        {
            // Each row goes through the single-level overload, so a 2-row input with 4 and 0
            // entries returns 2 rows of 4 and 0 wrappers.
            return hosts.Select(x => Wrap(x)).ToArray();
        }
        
        internal static INurbsSurfaceEntity[][] Unwrap(NurbsSurface[][] o)
        {
            // Converts row by row through the array overload, keeping the jagged shape; neither
            // the outer array nor any row may be null.
            return o.Select(x => Unwrap(x)).ToArray();
        }

        internal static INurbsSurfaceEntity[] Unwrap(NurbsSurface[] o)
        {
            return o.Select(x => Unwrap(x)).ToArray();
        }

        internal static INurbsSurfaceEntity[] Unwrap(System.Collections.Generic.IEnumerable<NurbsSurface> o)
        {
            // Walks the sequence once into a new array; a NurbsSurface[] argument binds to the
            // array overload instead, because it matches that one more closely.
            return o.Select(x => Unwrap(x)).ToArray();
        }

        internal static INurbsSurfaceEntity Unwrap(NurbsSurface o)
        {
            // The argument must not be null, as its entity is read directly; every collection
            // overload applies this to each element.
            return o.NurbsSurfaceEntity;
        }
        
        /// <summary>
        /// Create a NURBS surface by interpolating points.
        /// </summary>
        /// <param name="points">Points used to interpolate the surface.</param>
        /// <param name="uDegree">Desired degree in the u direction.</param>
        /// <param name="vDegree">Desired degree in the v direction.</param>
        /// <returns name="NurbsSurface">NurbsSurface</returns>
        public static Autodesk.DesignScript.Geometry.NurbsSurface ByPoints(Autodesk.DesignScript.Geometry.Point[][] points, int uDegree = 3, int vDegree = 3)
        {
            // Both degrees default to 3 and are passed in u, v order, so ByPoints(grid, 2) gives
            // degree 2 in u and 3 in v; the grid goes to the factory as one jagged array, and the
            // factory reads its row layout.
            return Autodesk.DesignScript.Geometry.NurbsSurface.Wrap(HostFactory.Factory.NurbsSurfaceByPoints(Autodesk.DesignScript.Geometry.Point.Unwrap(points), uDegree, vDegree));
        }

        /// <summary>
        /// Create a NURBS surface by interpolating points.  Tangents are provided at 
        /// the start and end in both directions.
        /// </summary>
        /// <param name="points">Points used to interpolate the surface.</param>
        /// <param name="startUTangents">Vectors representing the start tangents in the u direction.</param>
        /// <param name="endUTangents">Vectors representing the end tangents in the u direction.</param>
        /// <param name="startVTangents">Vectors representing the start tangents in the v direction.</param>
        /// <param name="endVTangents">Vectors representing the end tangents in the v direction.</param>
        /// <returns name="NurbsSurface">NurbsSurface</returns>
        public static Autodesk.DesignScript.Geometry.NurbsSurface ByPointsTangents(Autodesk.DesignScript.Geometry.Point[][] points, System.Collections.Generic.IEnumerable<Autodesk.DesignScript.Geometry.Vector> startUTangents, System.Collections.Generic.IEnumerable<Autodesk.DesignScript.Geometry.Vector> endUTangents, System.Collections.Generic.IEnumerable<Autodesk.DesignScript.Geometry.Vector> startVTangents, System.Collections.Generic.IEnumerable<Autodesk.DesignScript.Geometry.Vector> endVTangents)
        {
            // The four tangent lists are each unwrapped separately and passed in start u, end u,
            // start v, end v order; swapping two of them still compiles, since they share a type,
            // but sends the vectors to a different edge.
            return Autodesk.DesignScript.Geometry.NurbsSurface.Wrap(HostFactory.Factory.NurbsSurfaceByPointsTangents(Autodesk.DesignScript.Geometry.Point.Unwrap(points), Autodesk.DesignScript.Geometry.Vector.Unwrap(startUTangents), Autodesk.DesignScript.Geometry.Vector.Unwrap(endUTangents), Autodesk.DesignScript.Geometry.Vector.Unwrap(startVTangents), Autodesk.DesignScript.Geometry.Vector.Unwrap(endVTangents)));
        }

        /// <summary>
        /// Create a NURBS surface by interpolating points and with additional
        /// control of knot vectors and corner twist derivatives.  Tangents are provided at 
        /// the start and end in both directions.
        /// </summary>
        /// <param name="points">Points used to interpolate the surface.</param>
        /// <param name="startUTangents">Vectors representing the start tangents in the u direction.</param>
        /// <param name="endUTangents">Vectors representing the end tangents in the u direction.</param>
        /// <param name="startVTangents">Vectors representing the start tangents in the v direction.</param>
        /// <param name="endVTangents">Vectors representing the end tangents in the v direction.</param>
        /// <param name="uKnots">Knot vector in the u direction</param>
        /// <param name="vKnots">Knot vector in the v direction.</param>
        /// <param name="cornerTwistDerivatives">Vectors representing the corner twist derivatives.</param>
        /// <returns name="NurbsSurface">NurbsSurface</returns>
        public static Autodesk.DesignScript.Geometry.NurbsSurface ByPointsTangentsKnotsDerivatives(Autodesk.DesignScript.Geometry.Point[][] points, System.Collections.Generic.IEnumerable<Autodesk.DesignScript.Geometry.Vector> startUTangents, System.Collections.Generic.IEnumerable<Autodesk.DesignScript.Geometry.Vector> endUTangents, System.Collections.Generic.IEnumerable<Autodesk.DesignScript.Geometry.Vector> startVTangents, System.Collections.Generic.IEnumerable<Autodesk.DesignScript.Geometry.Vector> endVTangents, double[] uKnots, double[] vKnots, System.Collections.Generic.IEnumerable<Autodesk.DesignScript.Geometry.Vector> cornerTwistDerivatives)
        {
            // Adds u and v knot arrays, passed as the same array objects, and corner twist
            // vectors, unwrapped last; there is no degree parameter, and knot lengths are not
            // compared with the grid here.
            return Autodesk.DesignScript.Geometry.NurbsSurface.Wrap(HostFactory.Factory.NurbsSurfaceByPointsTangentsKnotsDerivatives(Autodesk.DesignScript.Geometry.Point.Unwrap(points), Autodesk.DesignScript.Geometry.Vector.Unwrap(startUTangents), Autodesk.DesignScript.Geometry.Vector.Unwrap(endUTangents), Autodesk.DesignScript.Geometry.Vector.Unwrap(startVTangents), Autodesk.DesignScript.Geometry.Vector.Unwrap(endVTangents), uKnots, vKnots, Autodesk.DesignScript.Geometry.Vector.Unwrap(cornerTwistDerivatives)));
        }

        /// <summary>
        /// Constructs a clamped, uniform knot NURBS surface to create a smooth surface through
        /// the given control points.
        /// </summary>
        /// <param name="controlVertices">The 2d grid of control points to form the surface.</param>
        /// <param name="uDegree">Desired degree in the u direction.</param>
        /// <param name="vDegree">Desired degree in the v direction.</param>
        /// <returns name="NurbsSurface">NurbsSurface</returns>
        public static Autodesk.DesignScript.Geometry.NurbsSurface ByControlPoints(Autodesk.DesignScript.Geometry.Point[][] controlVertices, int uDegree = 3, int vDegree = 3)
        {
            // Unlike ByControlPointsWeightsKnots, no weights or knots are passed, so the factory
            // supplies them; both degrees default to 3 and go in u, v order.
            return Autodesk.DesignScript.Geometry.NurbsSurface.Wrap(HostFactory.Factory.NurbsSurfaceByControlPoints(Autodesk.DesignScript.Geometry.Point.Unwrap(controlVertices), uDegree, vDegree));
        }

        /// <summary>
        /// Constructs a NURBS surface to create a smooth surface through
        /// the given control points with the given weights, knots and bounded by the supplied
        /// degrees.
        /// </summary>
        /// <param name="controlVertices">The 2d grid of control points to form the surface.</param>
        /// <param name="weights">A 2d grid of weights that values for each control point.</param>
        /// <param name="knotsU">Knot vector in the U direction.</param>
        /// <param name="knotsV">Knot vector in the V direction.</param>
        /// <param name="uDegree">Desired degree in the u direction.</param>
        /// <param name="vDegree">Desired degree in the v direction.</param>
        /// <returns name="NurbsSurface">NurbsSurface</returns>
        public static Autodesk.DesignScript.Geometry.NurbsSurface ByControlPointsWeightsKnots(Autodesk.DesignScript.Geometry.Point[][] controlVertices, double[][] weights, double[] knotsU, double[] knotsV, int uDegree = 3, int vDegree = 3)
        {
            // Weights is a jagged grid like controlVertices, while each knot vector is flat; all
            // arrays pass through uncopied and unchecked here, so matching the weight grid to the
            // vertex grid is up to the caller.
            return Autodesk.DesignScript.Geometry.NurbsSurface.Wrap(HostFactory.Factory.NurbsSurfaceByControlPointsWeightsKnots(Autodesk.DesignScript.Geometry.Point.Unwrap(controlVertices), weights, knotsU, knotsV, uDegree, vDegree));
        }

        /// <summary>
        /// Get the internal object
        /// </summary>
        /// <returns>NurbsSurfaceEntity</returns>
        internal INurbsSurfaceEntity NurbsSurfaceEntity => HostImpl as INurbsSurfaceEntity;

        /// <summary>
        /// Return the degree of the surface in the U direction
        /// </summary>
        /// <returns name="DegreeU">int</returns>
        public int DegreeU
        {
            get
            {
                // Read from the entity on each access with no caching, like every reader in this
                // class.
                return NurbsSurfaceEntity.DegreeU;
            }
        }

        /// <summary>
        /// Return the degree of the surface in the V direction.
        /// </summary>
        /// <returns name="DegreeV">int</returns>
        public int DegreeV
        {
            get
            {
                // Pairs with DegreeU; ToString prints both.
                return NurbsSurfaceEntity.DegreeV;
            }
        }

        /// <summary>
        /// Return the number of the control points in the U direction.
        /// </summary>
        /// <returns name="NumControlPointsU">int</returns>
        public int NumControlPointsU
        {
            get
            {
                // Describes one side of the control grid; its product with NumControlPointsV, for
                // example 4 × 5 = 20, is the total number of control points.
                return NurbsSurfaceEntity.NumControlPointsU;
            }
        }

        /// <summary>
        /// Return the number of the control points in the V direction.
        /// </summary>
        /// <returns name="NumControlPointsV">int</returns>
        public int NumControlPointsV
        {
            get
            {
                // Read independently of NumControlPointsU, so each call queries the entity again.
                return NurbsSurfaceEntity.NumControlPointsV;
            }
        }

        /// <summary>
        /// Return whether the surface is periodic in the U direction
        /// </summary>
        /// <returns name="IsPeriodicInU">bool</returns>
        public bool IsPeriodicInU
        {
            get
            {
                // Periodicity is reported per direction, so a surface can be periodic in u and not
                // in v.
                return NurbsSurfaceEntity.IsPeriodicInU;
            }
        }

        /// <summary>
        /// Return whether the surface is periodic in the V direction.
        /// </summary>
        /// <returns name="IsPeriodicInV">bool</returns>
        public bool IsPeriodicInV
        {
            get
            {
                // The v counterpart of IsPeriodicInU, also fetched fresh from the entity.
                return NurbsSurfaceEntity.IsPeriodicInV;
            }
        }

        /// <summary>
        /// Returns true if this surface is a rational surface
        /// </summary>
        /// <returns name="IsRational">bool</returns>
        public bool IsRational
        {
            get
            {
                // One flag for the whole surface, unlike the per-direction periodicity readers.
                return NurbsSurfaceEntity.IsRational;
            }
        }

        /// <summary>
        /// Get a two-way array of control points for this surface.
        /// </summary>
        /// <returns>Point[][]</returns>
        public Autodesk.DesignScript.Geometry.Point[][] ControlPoints()
        {
            // The entity's jagged point array is converted with Point.Wrap into a Point[][], so
            // the result stays a grid of rows rather than one flat list.
            return Autodesk.DesignScript.Geometry.Point.Wrap(NurbsSurfaceEntity.ControlPoints());
        }

        /// <summary>
        /// Returns the weights on the control points
        /// </summary>
        /// <returns name="double[][]">double[][]</returns>
        public double[][] Weights()
        {
            // Returned as the entity gives it, with no copy here; it has the same double[][] shape
            // that ByControlPointsWeightsKnots takes for weights.
            return NurbsSurfaceEntity.Weights();
        }

        /// <summary>
        /// Returns the knots in the U direction
        /// </summary>
        /// <returns name="double[]">double[]</returns>
        public double[] UKnots()
        {
            // Returned uncopied from the entity; it has the same flat double[] shape that
            // ByControlPointsWeightsKnots takes as knotsU.
            return NurbsSurfaceEntity.UKnots();
        }

        /// <summary>
        /// Returns the knots in the V direction.
        /// </summary>
        /// <returns name="double[]">double[]</returns>
        public double[] VKnots()
        {
            // The v counterpart of UKnots, also returned as the entity gives it.
            return NurbsSurfaceEntity.VKnots();
        }
    }
}
