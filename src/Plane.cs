using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Autodesk.DesignScript.Runtime;
using Autodesk.DesignScript.Geometry;
using Autodesk.DesignScript.Interfaces;
using static Autodesk.DesignScript.Runtime.Scaling;

namespace Autodesk.DesignScript.Geometry
{
    public class Plane : Geometry
    {
        /// <summary>
        ///     Private constructor used for wrapping the Element returned from
        ///     underlying Geometry calls within the class's methods.
        /// </summary>
        internal Plane(IPlaneEntity host) : base(host)
        {
        }

        /// <summary>
        /// Override to customize presentation of the Plane to users in interactive environments.
        /// </summary>
        /// <returns>Formatted string of the Plane.</returns>
        public override string ToString()
        {
            return "Plane(Origin = " + (Origin?.ToString()) + 
                ", Normal = " + (Normal?.ToString()) + 
                ", XAxis = " + (XAxis?.ToString()) + 
                ", YAxis = " + (YAxis?.ToString()) + ")";
        }

        internal static void InitType()
        {
            Geometry.RegisterHostType(typeof(IPlaneEntity), (host) => new Plane(host as IPlaneEntity));
        }

        internal static Plane Wrap(IPlaneEntity host)
        {
            return (host == null) ? null : (new Plane(host));
        }

        internal static Plane[] Wrap(IPlaneEntity[] hosts)
        {
            return hosts.Select((x) => Wrap(x)).ToArray();
        }

        internal static Plane[][] Wrap(IPlaneEntity[][] hosts)
        {
            return hosts.Select((x) => Wrap(x)).ToArray();
        }

        internal static IPlaneEntity[][] Unwrap(Plane[][] o)
        {
            return o.Select((x) => Unwrap(x)).ToArray();
        }

        internal static IPlaneEntity[] Unwrap(Plane[] o)
        {
            return o.Select((x) => Unwrap(x)).ToArray();
        }

        internal static IPlaneEntity[] Unwrap(IEnumerable<Plane> o)
        {
            return o.Select((x) => Unwrap(x)).ToArray();
        }

        internal static IPlaneEntity Unwrap(Plane o)
        {
            return o.PlaneEntity;
        }

        /// <summary>
        /// Creates a Plane give an origin and a normal.
        /// </summary>
        /// <param name="origin">Origin of the Plane.</param>
        /// <param name="normal">Normal direction to the Plane.</param>
        /// <returns>Plane</returns>
        public static Plane ByOriginNormal([DefaultArgument("Autodesk.DesignScript.Geometry.Point.ByCoordinates(0, 0, 0)")] Point origin, [DefaultArgument("Autodesk.DesignScript.Geometry.Vector.ByCoordinates(0, 0, 1)")] Vector normal)
        {
            return Wrap(HostFactory.Factory.PlaneByOriginNormal(Point.Unwrap(origin), Vector.Unwrap(normal)));
        }

        /// <summary>
        /// Creates a Plane by passing through an origin and with normal and X Axis descriptions.
        /// </summary>
        /// <param name="origin">Origin of the Plane.</param>
        /// <param name="normal">Normal of the Plane.</param>
        /// <param name="xAxis">X Axis direction of the Plane.</param>
        /// <returns>Plane</returns>
        public static Plane ByOriginNormalXAxis([DefaultArgument("Autodesk.DesignScript.Geometry.Point.ByCoordinates(0, 0, 0)")] Point origin, [DefaultArgument("Autodesk.DesignScript.Geometry.Vector.ByCoordinates(0, 0, 1)")] Vector normal, [DefaultArgument("Autodesk.DesignScript.Geometry.Vector.ByCoordinates(1, 0, 0)")] Vector xAxis)
        {
            return Wrap(HostFactory.Factory.PlaneByOriginNormalXAxis(Point.Unwrap(origin), Vector.Unwrap(normal), Vector.Unwrap(xAxis)));
        }

        /// <summary>
        /// Creates a Plane with normal corresponding to the cross product of the x and y axis.
        /// </summary>
        /// <param name="origin">Origin of the Plane.</param>
        /// <param name="xAxis">Direction of the X Axis.</param>
        /// <param name="yAxis">Direction of the Y Axis.</param>
        /// <returns>Plane</returns>
        public static Plane ByOriginXAxisYAxis([DefaultArgument("Autodesk.DesignScript.Geometry.Point.ByCoordinates(0, 0, 0)")] Point origin, [DefaultArgument("Autodesk.DesignScript.Geometry.Vector.ByCoordinates(1, 0, 0)")] Vector xAxis, [DefaultArgument("Autodesk.DesignScript.Geometry.Vector.ByCoordinates(0, 1, 0)")] Vector yAxis)
        {
            return Wrap(HostFactory.Factory.PlaneByOriginXAxisYAxis(Point.Unwrap(origin), Vector.Unwrap(xAxis), Vector.Unwrap(yAxis)));
        }

        /// <summary>
        /// Creates a Plane by fitting through a collection of points.
        /// </summary>
        /// <param name="points">Nodes to be used for calculating the best fit plane.</param>
        /// <returns>Plane.</returns>
        public static Plane ByBestFitThroughPoints(IEnumerable<Point> points)
        {
            return Wrap(HostFactory.Factory.PlaneByBestFitThroughPoints(Autodesk.DesignScript.Geometry.Point.Unwrap(points)));
        }

        /// <summary>
        /// Creates a Plane containing a Line and an additional Point.
        /// </summary>
        /// <param name="line">Line through which the Plane passes.</param>
        /// <param name="point">Node that defines the position of a Plane.</param>
        /// <returns>Plane.</returns>
        public static Plane ByLineAndPoint(Line line, Point point)
        {
            return Wrap(HostFactory.Factory.PlaneByLineAndPoint(Line.Unwrap(line), Point.Unwrap(point)));
        }

        /// <summary>
        /// Creates a Plane defined by three points, using a local coordinate system with origin.
        /// </summary>
        /// <param name="origin">Starting point for the plane.</param>
        /// <param name="planePoint">Second point determining a direction for the new plane.</param>
        /// <param name="xAxisPoint">Third point determining a direction for the new plane.</param>
        /// <returns>Plane</returns>
        public static Plane ByThreePoints(Point origin, Point planePoint, Point xAxisPoint)
        {
            return Wrap(HostFactory.Factory.PlaneByThreePoints(Autodesk.DesignScript.Geometry.Point.Unwrap(origin), Autodesk.DesignScript.Geometry.Point.Unwrap(planePoint), Autodesk.DesignScript.Geometry.Point.Unwrap(xAxisPoint)));
        }

        /// <summary>
        /// Creates a Plane whose normal points in the local Z direction and whose principle directions are in the local X and Y directions.
        /// </summary>
        /// <returns>Plane</returns>
        public static Plane XY()
        {
            return Wrap(HostFactory.Factory.PlaneXY());
        }

        /// <summary>
        /// Creates a Plane whose normal points in the negative local Y direction and whose principle directions are in the local X and Z directions.
        /// </summary>
        /// <returns>Plane</returns>
        public static Plane XZ()
        {
            return Wrap(HostFactory.Factory.PlaneXZ());
        }

        /// <summary>
        /// Creates a Plane whose normal points in the local X direction and whose principle directions are in the local Y and Z directions.
        /// </summary>
        /// <returns>Plane</returns>
        public static Plane YZ()
        {
            return Wrap(HostFactory.Factory.PlaneYZ());
        }


        internal IPlaneEntity PlaneEntity
        {
            get
            {
                return HostImpl as IPlaneEntity;
            }
        }

        /// <summary>
        /// An origin.
        /// </summary>
        public Point Origin
        {
            get
            {
                return Point.Wrap(PlaneEntity.Origin);
            }
        }

        /// <summary>
        ///  The Plane's normal vector.
        /// </summary>
        [Scaling(ScalingDimensionEnum.Unitless)]
        public Vector Normal
        {
            get
            {
                return Vector.Wrap(PlaneEntity.Normal.Scale(1 / scaleFactor));
            }
        }

        /// <summary>
        /// The Plane's X axis vector.
        /// </summary>
        [Scaling(ScalingDimensionEnum.Unitless)]
        public Vector XAxis
        {
            get
            {
                return Vector.Wrap(PlaneEntity.XAxis.Scale(1 / scaleFactor));
            }
        }

        /// <summary>
        /// The Plane's Y axis vector.
        /// </summary>
        [Scaling(ScalingDimensionEnum.Unitless)]
        public Vector YAxis
        {
            get
            {
                return Vector.Wrap(PlaneEntity.YAxis.Scale(1 / scaleFactor));
            }
        }

        /// <summary>
        /// Converts a plane to a coordinate system.
        /// </summary>
        /// <returns>CoordinateSystem.</returns>
        public CoordinateSystem ToCoordinateSystem()
        {
            return CoordinateSystem.Wrap(PlaneEntity.ToCoordinateSystem());
        }

        /// <summary>
        /// Creates a new plane offset from the current plane.
        /// </summary>
        /// <param name="dist">Offset distance.</param>
        public Plane Offset([Scaling(ScalingDimensionEnum.Length)] double dist = 1.0)
        {
            DesignScriptEntity.CheckArgsForAsmExtents(new List<double> { dist });
            dist /= scaleFactor;
            return Wrap(PlaneEntity.Offset(dist));
        }
    }
}
