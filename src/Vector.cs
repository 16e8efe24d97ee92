using Autodesk.DesignScript.Interfaces;
using Autodesk.DesignScript.Runtime;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

namespace Autodesk.DesignScript.Geometry
{
    /// <summary>
    /// A vector is a directional measurement usually for performing calculations.  A typical use of a vector is to describe 
    /// direction of a movement or force.  Vectors are not necessarily defined with an origin and they are generally abstract purely mathematical concept.
    /// </summary>
    public class Vector : DesignScriptEntity
    {

        internal Vector(IVectorEntity host) : base(host)
        {
        }
		
        public override string ToString()
        {
            return "Vector(X = " + X.ToString(GeometryExtension.DoublePrintFormat, CultureInfo.InvariantCulture) +
                ", Y = " + Y.ToString(GeometryExtension.DoublePrintFormat, CultureInfo.InvariantCulture) +
                ", Z = " + Z.ToString(GeometryExtension.DoublePrintFormat, CultureInfo.InvariantCulture) +
                ", Length = " + Length.ToString(GeometryExtension.DoublePrintFormat, CultureInfo.InvariantCulture) + ")";
        }

        protected override bool Equals(DesignScriptEntity other)
        {
            if (base.Equals(other))
            {
                return true;
            }

            var otherVector = other as Vector;
            if (otherVector == null)
            {
                return false;
            }

            if (!otherVector.X.Equals(this.X))
            {
                return false;
            }

            if (!otherVector.Y.Equals(this.Y))
            {
                return false;
            }

            if (!otherVector.Z.Equals(this.Z))
            {
                return false;
            }
            return true;
        }

        protected override int ComputeHashCode()
        {
            unchecked
            {
                int result = 17;
                result = result * 23 + this.X.GetHashCode();
                result = result * 23 + this.Y.GetHashCode();
                result = result * 23 + this.Z.GetHashCode();
                return result;
            }
        }

        internal static Vector Wrap(IVectorEntity host)
        {
            return (host == null ? null : new Vector(host));
        }

        internal static Vector[] Wrap(IVectorEntity[] hosts)
        {
            return hosts.Select(x => Wrap(x)).ToArray();
        }
        internal static Vector[][] Wrap(IVectorEntity[][] hosts)
        {
            return hosts.Select(x => Wrap(x)).ToArray();
        }

        internal static IVectorEntity[][] Unwrap(Vector[][] o)
        {
            return o.Select(x => Unwrap(x)).ToArray();
        }

        internal static IVectorEntity[] Unwrap(Vector[] o)
        {
            return o.Select(x => Unwrap(x)).ToArray();
        }

        internal static IVectorEntity[] Unwrap(IEnumerable<Vector> o)
        {
            return o.Select(x => Unwrap(x)).ToArray();
        }

        internal static IVectorEntity Unwrap(Vector o)
        {
            return o?.VectorEntity;
        }

        /// <summary>
        /// Create a vector in the active coordinate global coordinate system.
        /// </summary>
        /// <param name="x">The x component.</param>
        /// <param name="y">The y component.</param>
        /// <param name="z">The z component.</param>
        /// <returns name="vector">Resulting vector</returns>
        public static Vector ByCoordinates([Scaling(Scaling.ScalingDimensionEnum.Length)] double x = 0.0, [Scaling(Scaling.ScalingDimensionEnum.Length)] double y = 0.0, [Scaling(Scaling.ScalingDimensionEnum.Length)] double z = 0.0)
        {
            DesignScriptEntity.CheckArgsForAsmExtents(new List<double>() { x, y, z });
            x = x / scaleFactor;
            y = y / scaleFactor;
            z = z / scaleFactor;
            return Wrap(HostFactory.Factory.VectorByCoordinates(x, y, z));
        }

        /// <summary>
        /// Create a vector in the active coordinate global coordinate system.
        /// </summary>
        /// <param name="x">The x component.</param>
        /// <param name="y">The y component.</param>
        /// <param name="z">The z component.</param>
        /// <param name="normalized">Setting whether or not this vector should be normalized. If set to false, or x,y and z are all zero, then the resulting vector cannot be normalized</param>
        /// <returns name="vector">Resulting vector</returns>
        public static Vector ByCoordinates([Scaling(Scaling.ScalingDimensionEnum.Length)] double x = 0.0, [Scaling(Scaling.ScalingDimensionEnum.Length)] double y = 0.0, [Scaling(Scaling.ScalingDimensionEnum.Length)] double z = 0.0, bool normalized = false)
        {
            DesignScriptEntity.CheckArgsForAsmExtents(new List<double>() { x, y, z });
            if (normalized)
            {
                var length = System.Math.Sqrt(x * x + y * y + z * z);
                if (length > 1e-5)
                {
                    x /= length;
                    y /= length;
                    z /= length;
                }
            }
            x = x / scaleFactor;
            y = y / scaleFactor;
            z = z / scaleFactor;
            return Wrap(HostFactory.Factory.VectorByCoordinates(x, y, z));
        }

        /// <summary>
        /// Create a vector from two points.  This is equivalent to subtracting the two points, where the first point provides the origin.
        /// </summary>
        /// <param name="start">The starting point of the vector.</param>
        /// <param name="end">The ending point of the Vector.</param>
        /// <returns name="vector">Resulting vector</returns>
        public static Vector ByTwoPoints(Point start, Point end)
        {
            return Wrap(HostFactory.Factory.VectorByTwoPoints(Point.Unwrap(start), Point.Unwrap(end)));
        }

        /// <summary>
        /// Create a vector along the active coordinate global coordinate system's X axis.
        /// </summary>
        /// <returns name="vector">Unit vector that defines the X axis</returns>
        [Scaling(Scaling.ScalingDimensionEnum.Vector)]
        public static Vector XAxis()
        {
            return Wrap(HostFactory.Factory.VectorXAxis()).Scale(1.0 / scaleFactor);
        }

        /// <summary>
        /// Create a vector along the active coordinate global coordinate system's Y axis.
        /// </summary>
        /// <returns name="vector">Unit vector that defines the Y axis</returns>
        [Scaling(Scaling.ScalingDimensionEnum.Vector)]
        public static Vector YAxis()
        {
            return Wrap(HostFactory.Factory.VectorYAxis()).Scale(1.0 / scaleFactor);
        }

        /// <summary>
        /// Create a vector along the active coordinate global coordinate system's Z axis.
        /// </summary>
        /// <returns name="vector">Unit vector that defines the Z axis</returns>
        [Scaling(Scaling.ScalingDimensionEnum.Vector)]
        public static Vector ZAxis()
        {
            return Wrap(HostFactory.Factory.VectorZAxis()).Scale(1.0 / scaleFactor);
        }

        internal IVectorEntity VectorEntity
        {
            get { return this.HostImpl as IVectorEntity; }
        }

        /// <summary>
        /// The x component of this vector (relative).
        /// </summary>
        [Scaling(Scaling.ScalingDimensionEnum.Length)]
        public double X
        {
            get { return VectorEntity.X * scaleFactor; }
        }

        /// <summary>
        /// The y component of this vector (relative).
        /// </summary>
        [Scaling(Scaling.ScalingDimensionEnum.Length)]
        public double Y
        {
            get { return VectorEntity.Y * scaleFactor; }
        }

        /// <summary>
        /// The z component of this vector (relative).
        /// </summary>
        [Scaling(Scaling.ScalingDimensionEnum.Length)]
        public double Z
        {
            get { return VectorEntity.Z * scaleFactor; }
        }

        /// <summary>
        /// The length of this vector (relative).
        /// </summary>
        [Scaling(Scaling.ScalingDimensionEnum.Length)]
        public double Length
        {
            get { return VectorEntity.Length * scaleFactor; }
        }

        /// <summary>
        /// Converts the vector to a point, where the vector's x y and z become the point's.
        /// </summary>
        /// <returns name="point">x, y, z point of vector</returns>
        public Point AsPoint()
        {
            return Point.Wrap(VectorEntity.AsPoint());
        }

        /// <summary>
        /// Reverses the direction of this vector.
        /// </summary>
        /// <returns name="vector">vector with its direction reversed</returns>
        public Vector Reverse()
        {
            return Wrap(VectorEntity.Reverse());
        }

        /// <summary>
        /// Performs an addition operation of this vector by another.
        /// </summary>
        /// <param name="vectorToAdd">vector to add with this vector</param>
        /// <returns name="vector">result vector of adding two vectors</returns>
        public Vector Add(Vector vectorToAdd)
        {
            return Wrap(VectorEntity.Add(Unwrap(vectorToAdd)));
        }

        /// <summary>
        /// Performs a subtraction operation of this vector from another.
        /// </summary>
        /// <param name="vectorToSubtract">vector to subtract from this vector</param>
        /// <returns name="vector">result vector of subtracting the input vector from this vector</returns>
        public Vector Subtract(Vector vectorToSubtract)
        {
            return Wrap(VectorEntity.Subtract(Unwrap(vectorToSubtract)));
        }

        /// <summary>
        /// Performs a cross product operation of this vector and another.
        /// </summary>
        /// <param name="cross">The other vector.</param>
        /// <returns name="vector">result vector of cross producting two vectors</returns>
        [Scaling(Scaling.ScalingDimensionEnum.AreaVector)]
        public Vector Cross(Vector cross)
        {
            return Wrap(VectorEntity.Cross(Unwrap(cross)).Scale(scaleFactor));
        }

        /// <summary>
        /// Performs a dot product operation of this vector and another. The "cosine part"
        /// </summary>
        /// <param name="vec">The other vector.</param>
        /// <returns name="dotProduct">Dot product</returns>
        [Scaling(Scaling.ScalingDimensionEnum.Area)]
        public double Dot(Vector vec)
        {
            return VectorEntity.Dot(Unwrap(vec)) * scaleFactor * scaleFactor;
        }

        /// <summary>
        /// Gets the normalized version of this vector.
        /// </summary>
        /// <returns name="vector">Normalized vector</returns>
        [Scaling(Scaling.ScalingDimensionEnum.Vector)]
        public Vector Normalized()
        {
            return Wrap(VectorEntity.Normalized()).Scale(1.0 / scaleFactor);
        }

        /// <summary>
        /// Determines if this vector is parallel to another.
        /// </summary>
        /// <param name="otherVector">Vector to compare with this vector for parallelism.</param>
        /// <returns name="bool">Is parallel</returns>
        public bool IsParallel(Vector otherVector)
        {
            return VectorEntity.IsParallel(Unwrap(otherVector));
        }

        /// <summary>
        /// Determines if this vector is nearly equal to another one up to a small tolerance.
        /// </summary>
        /// <param name="otherVector">The other vector for comparison.</param>
        /// <returns name="bool">True if nearly equal; false otherwise.</returns>
        public bool IsAlmostEqualTo(Vector otherVector)
        {
            return VectorEntity.IsAlmostEqualTo(Unwrap(otherVector));
        }

        /// <summary>
        /// Determines the vector resulting from this vector when it is transformed by a cartesian coordinate system.
        /// </summary>
        /// <param name="coordinateSystem">The coordinate system.</param>
        /// <returns name="vector">Transformed vector.</returns>
        public Vector Transform(CoordinateSystem coordinateSystem)
        {
            return Wrap(VectorEntity.Transform(CoordinateSystem.Unwrap(coordinateSystem)));
        }

        /// <summary>
        /// Determines the vector resulting from rotating this vector about an axis through space.
        /// </summary>
        /// <param name="axis">Vector representing the axis of rotation</param>
        /// <param name="degrees">Angle in degrees to rotate the vector.  Positive value results in a Counterclockwise rotation.  Negative value results inClockwise rotation.</param>
        /// <returns name="vector">vector rotated around an axis specified in degrees</returns>
        public Vector Rotate(Vector axis, double degrees = 0.0)
        {
            return Wrap(VectorEntity.Rotate(Unwrap(axis), degrees));
        }

        /// <summary>
        /// Rotates vector by Z axis of the plane.
        /// </summary>
        /// <param name="plane">The plane.</param>
        /// <param name="degrees">Angle to rotate.</param>
        /// <returns name="vector">vector rotated about the plane</returns>
        public Vector Rotate(Plane plane, double degrees = 0.0)
        {
            return Wrap(VectorEntity.Rotate(Plane.Unwrap(plane), degrees));
        }

        /// <summary>
        /// Determines the vector resulting from scaling this vector by a value.
        /// </summary>
        /// <param name="scale_factor">scale factor</param>
        /// <returns name="vector">scaled vector</returns>
        public Vector Scale(double scale_factor = 1.0)
        {
            return Wrap(VectorEntity.Scale(scale_factor));
        }

        /// <summary>
        /// Determines the vector resulting from scaling this vector by a factor along each of the 3 principal vectors
        /// </summary>
        /// <param name="xScaleFactor">x scale factor</param>
        /// <param name="yScaleFactor">y scale factor</param>
        /// <param name="zScaleFactor">z scale factor</param>
        /// <returns name="vector">scaled vector</returns>
        public Vector Scale(double xScaleFactor = 1.0, double yScaleFactor = 1.0, double zScaleFactor = 1.0)
        {
            return Wrap(VectorEntity.Scale(xScaleFactor, yScaleFactor, zScaleFactor));
        }

        /// <summary>
        /// Computes the angle between this vector and another
        /// </summary>
        /// <param name="otherVector">The vector to find the angle between.</param>
        /// <returns name="degrees"> The angle in degrees </returns>
        public double AngleWithVector(Vector otherVector)
        {
            return VectorEntity.AngleWithVector(Unwrap(otherVector));
        }

        /// <summary>
        /// Computes the angle between this vector and another rotated by an axis
        /// Returns a value between 0 and 360 degrees.
        /// </summary>
        /// <param name="otherVector">The vector to find the angle between.</param>
        /// <param name="rotationAxis">The axis to rotate about.</param>
        /// <returns name="degrees">The angle in degrees.</returns>
        public double AngleAboutAxis(Vector otherVector, Vector rotationAxis)
        {
            return VectorEntity.AngleAboutAxis(Unwrap(otherVector), Unwrap(rotationAxis));
        }

        /// <summary>
        /// Construct a vector from JSON.
        /// </summary>
        /// <param name="json">A string that represents JSON data</param>
        /// <returns name="Vector">Vector from JSON</returns>
        [SupressImportIntoVM]
        public static Vector FromJson(string json)
        {
            return Wrap(HostFactory.Factory.VectorFromJson(json, scaleFactor));
        }

        /// <summary>
        /// Serializes the current Vector to a JSON.
        /// </summary>
        /// <returns name="string">A string with the JSON representation of the current Vector</returns>
        [SupressImportIntoVM]
        public string ToJson()
        {
            return this.HostImpl.ToJson(scaleFactor);
        }
    }
}
