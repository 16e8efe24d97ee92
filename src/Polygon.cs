using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.DesignScript.Interfaces;
using Autodesk.DesignScript.Runtime;
using Autodesk.DesignScript.Geometry.Properties;

namespace Autodesk.DesignScript.Geometry
{
    /// <summary>
    /// A simple polygon bounded by PolyCurves.
    /// </summary>
    /// <seealso cref="Autodesk.DesignScript.Geometry.PolyCurve" />
    public class Polygon : PolyCurve
    {
        internal Polygon(IPolygonEntity host)
            : base(host)
        {
        }

        public override string ToString()
        {
            return "Polygon";
        }

        internal static void InitType()
        {
            RegisterHostType(typeof(IPolygonEntity), delegate(IGeometryEntity host) { return new Polygon(host as IPolygonEntity); });
        }

        internal static Polygon Wrap(IPolygonEntity host) => Geometry.Wrap(host) as Polygon;

        internal static Polygon[] Wrap(IPolygonEntity[] hosts)
        {
            return hosts.Select(x => Wrap(x)).ToArray();
        }

        internal static Polygon[][] Wrap(IPolygonEntity[][] hosts)
        {
            return hosts.Select(x => Wrap(x)).ToArray();
        }

        internal static IPolygonEntity[][] Unwrap(Polygon[][] o)
        { 
            return o.Select(x => Unwrap(x)).ToArray();
        }

        internal static IPolygonEntity[] Unwrap(Polygon[] o)
        { 
            return o.Select(x => Unwrap(x)).ToArray();
        }
        internal static IPolygonEntity[] Unwrap(IEnumerable<Polygon> o)
        {
            return o.Select(x => Unwrap(x)).ToArray();
        }

        internal static IPolygonEntity Unwrap(Polygon o) => o.PolygonEntity;

        /// <summary>
        /// Constructs a polygon with the collection of points as a method.
        /// </summary>
        /// <param name="points">Points from which to construct the polygon, these form its corners.</param>
        /// <returns>A Polygon constructed from points.</returns>
		public static Polygon ByPoints(IEnumerable<Point> points)
		{
            return Wrap(
                HostFactory.Factory.PolygonByPoints(Point.Unwrap(points)));
		}

        /// <summary>
        /// Constructs a Polygon inscribed in a circle.
        /// </summary>
        /// <param name="circle">Circle of which to inscribe the polygon.</param>
        /// <param name="numberSides">Number of sides in the polygon.</param>
        /// <returns>A Polygon inscribed in a circle.</returns>
		public static Polygon RegularPolygon(Circle circle, Int32 numberSides = 5)
		{
            return Wrap(
            HostFactory.Factory.PolygonRegularPolygon(Circle.Unwrap(circle), numberSides));
		}

		internal IPolygonEntity PolygonEntity
		{
			get { return HostImpl as IPolygonEntity; }
		}

		/// <summary>
        /// List of points from which to construct the polygon, these form its corners.
        /// </summary>
        [IsObsolete("polygon_points_deprecated", typeof(Autodesk.DesignScript.Geometry.Properties.Resources))]
        [System.Obsolete("This property is deprecated and will be removed in Dynamo 5.0. Use PolyCurve.Points instead.")]
        [IsVisibleInDynamoLibrary(false)]
		public Point[] Points
		{
			get { return Point.Wrap(this.PolygonEntity.Points); }
		}

        /// <summary>
        /// Plane deviation.
        /// </summary>
        [Scaling(Scaling.ScalingDimensionEnum.Length)]
        public double PlaneDeviation
		{
            get { return this.PolygonEntity.PlaneDeviation * DesignScriptEntity.scaleFactor; }
		}

		/// <summary>
        /// Get the corners of the polygon
        /// </summary>
        /// <returns>The list of the corners of the polygon.</returns>
		public virtual Point[] Corners()
		{
			return Point.Wrap(this.PolygonEntity.Corners());
		}

		/// <summary>
        /// Gets the center of the bounding box that contains the polygon.
        /// This is not the Centroid.
        /// </summary>
        /// <returns>Center of the bounding box containing the polygon.</returns>
		public virtual Point Center()
		{
			return Point.Wrap(this.PolygonEntity.Center());
		}

		/// <summary>
        /// Finds the points of intersection of the boundary.
        /// </summary>
        /// <returns>Boundary self intersection points.</returns>
		public Point[] SelfIntersections()
		{
			return Point.Wrap(this.PolygonEntity.SelfIntersections());
		}

		/// <summary>
        /// Is the point inside this polygon?
        /// </summary>
        /// <param name="point">Point to test for containment in the polygon.</param>
        /// <returns>Returns true if the point lies inside or on the boundary of this polygon,
        /// otherwise it returns false.</returns>
		public bool ContainmentTest(Point point)
		{
			return this.PolygonEntity.ContainmentTest(Point.Unwrap(point));
		}
	}
}
