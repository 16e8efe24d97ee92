/*
 * Tests for the geometry library's start-up, its info-message event and its basic value types:
 * points, vectors, UVs, coordinate systems, planes, and unit scaling with range checks. Each class
 * derives from KernelTest and uses its AssertPoint, AssertVector and Tol helpers. The expected
 * numbers check each constructor's argument order and each transform's arithmetic. The unit-scale
 * test and the event test change static state, and each undoes its change in a finally block.
 */
using Autodesk.DesignScript.Geometry;
using DynamoServices;

namespace Geometry.Tests
{
    public class StartTests : KernelTest
    {
        [Fact]
        public void ConfiguredLibraryLoadsTheKernelAndWrapsItsEntities()
        {
            // Assert.IsType passes only for exactly Point, not for a subclass, so it also checks
            // which wrapper type the factory call returns.
            var p = Point.ByCoordinates(1, 2, 3);
            Assert.IsType<Point>(p);
            AssertPoint(1, 2, 3, p);
        }

        [Fact]
        public void InfoMessagesReachTheHostsHandler()
        {
            var heard = new List<string>();
            Action<string> handler = heard.Add;
            // The event is static, so the finally block must unsubscribe the handler even if
            // raising throws; otherwise later tests would keep adding to this list.
            LogWarningMessageEvents.LogInfoMessage += handler;
            try { LogWarningMessageEvents.OnLogInfoMessage("hello"); }
            finally { LogWarningMessageEvents.LogInfoMessage -= handler; }
            Assert.Equal(new[] { "hello" }, heard);
        }

        [Fact]
        public void WithoutConfigurationOrKernelFileTheStartSaysWhy()
        {
            // Initialize is called outside Assert.Throws, so a bad setup is only reported at the
            // first geometry call, not at start-up.
            HostFactory.Initialize(null);
            var e = Assert.Throws<InvalidOperationException>(() => Point.Origin());
            Assert.Contains("configuration", e.Message);

            // A configuration whose kernel file does not exist fails as FileNotFoundException, and
            // the message carries the path so the user can see which file was looked for.
            HostFactory.Initialize(new Configuration { GeometryFactoryFileName = "missing/kernel.dll" });
            var f = Assert.Throws<FileNotFoundException>(() => Point.Origin());
            Assert.Contains("missing/kernel.dll", f.Message);
        }
    }

    public class PointTests : KernelTest
    {
        [Fact]
        public void PointsAreMadeFromCoordinatesAndMoved()
        {
            // With only two coordinates given, z comes out as 0.
            AssertPoint(1, 2, 0, Point.ByCoordinates(1, 2));
            AssertPoint(0, 0, 0, Point.Origin());
            var cs = CoordinateSystem.ByOrigin(1, 1, 1);
            // The coordinates are offsets from the system's origin (1,1,1): (1+1, 1+2, 1+3) =
            // (2,3,4).
            AssertPoint(2, 3, 4, Point.ByCartesianCoordinates(cs, 1, 2, 3));
            // The expected point fits an angle of 90 degrees, an elevation of 1 and a radius of 2
            // about (1,1,1): x = 1 + 2·cos 90 = 1, y = 1 + 2·sin 90 = 3, z = 1 + 1 = 2.
            AssertPoint(1, 3, 2, Point.ByCylindricalCoordinates(cs, 90, 1, 2));
            // The expected points fit radius 2 and a first angle measured from the z-axis: 0
            // degrees gives (1,1,1+2), and 90 degrees tips the point onto x, giving (1+2,1,1) on
            // the next line.
            AssertPoint(1, 1, 3, Point.BySphericalCoordinates(cs, 0, 0, 2));
            AssertPoint(3, 1, 1, Point.BySphericalCoordinates(cs, 90, 0, 2));

            // The first two points are 0.0001 apart, under the 0.001 tolerance, so they merge; the
            // point at x = 1 stays, leaving 2.
            var pruned = Point.PruneDuplicates(new[] { Point.ByCoordinates(0, 0, 0), Point.ByCoordinates(0.0001, 0, 0), Point.ByCoordinates(1, 0, 0) }, 0.001);
            Assert.Equal(2, pruned.Length);

            var p = Point.ByCoordinates(1, 2, 3);
            AssertVector(1, 2, 3, p.AsVector());
            AssertPoint(2, 2, 3, p.Add(Vector.XAxis()));
            AssertPoint(1, 2, 2, p.Subtract(Vector.ZAxis()));
            // The text form prints six decimals, and the next lines check that equality and hash
            // codes go by coordinates, not by reference.
            Assert.Equal("Point(X = 1.000000, Y = 2.000000, Z = 3.000000)", p.ToString());
            Assert.Equal(Point.ByCoordinates(1, 2, 3), p);
            Assert.Equal(Point.ByCoordinates(1, 2, 3).GetHashCode(), p.GetHashCode());
            Assert.NotEqual(Point.ByCoordinates(1, 2, 3.5), p);
        }
    }

    public class VectorTests : KernelTest
    {
        [Fact]
        public void VectorArithmeticAndAngles()
        {
            var v = Vector.ByCoordinates(3, 4, 0);
            Assert.Equal(5, v.Length, Tol);
            // The trailing true asks for a normalized result: (3,4,0) / 5 = (0.6,0.8,0).
            AssertVector(0.6, 0.8, 0, Vector.ByCoordinates(3, 4, 0, true));
            AssertVector(1, 1, 1, Vector.ByTwoPoints(Point.ByCoordinates(1, 1, 1), Point.ByCoordinates(2, 2, 2)));
            AssertPoint(3, 4, 0, v.AsPoint());
            AssertVector(-3, -4, 0, v.Reverse());
            AssertVector(4, 4, 0, v.Add(Vector.XAxis()));
            AssertVector(3, 3, 0, v.Subtract(Vector.YAxis()));
            AssertVector(0, 0, 1, Vector.XAxis().Cross(Vector.YAxis()));
            Assert.Equal(3, v.Dot(Vector.XAxis()), Tol);
            AssertVector(0.6, 0.8, 0, v.Normalized());
            Assert.True(v.IsParallel(Vector.ByCoordinates(-6, -8, 0)));
            Assert.False(v.IsParallel(Vector.ZAxis()));
            Assert.True(v.IsAlmostEqualTo(Vector.ByCoordinates(3, 4, 0)));
            // A 90-degree turn about +z maps (x,y) to (−y,x), so (3,4) becomes (−4,3).
            AssertVector(-4, 3, 0, v.Rotate(Vector.ZAxis(), 90));
            AssertVector(-4, 3, 0, v.Rotate(Plane.XY(), 90));
            AssertVector(6, 8, 0, v.Scale(2));
            // Each component is scaled by its own factor: (3·1, 4·2, 0·3).
            AssertVector(3, 8, 0, v.Scale(1, 2, 3));
            // The target system's x-axis is (0,−1,0) and its y-axis is (1,0,0), so 3·(0,−1,0) +
            // 4·(1,0,0) = (4,−3,0).
            AssertVector(4, -3, 0, v.Transform(CoordinateSystem.ByOriginVectors(Point.Origin(), Vector.ByCoordinates(0, -1, 0), Vector.XAxis())));
            Assert.Equal(90, Vector.XAxis().AngleWithVector(Vector.YAxis()), Tol);
            // Turning counter-clockwise about +z from +x to −y takes 270 degrees, not 90.
            Assert.Equal(270, Vector.XAxis().AngleAboutAxis(Vector.ByCoordinates(0, -1, 0), Vector.ZAxis()), Tol);
            Assert.Equal(3, v.X, Tol);
            Assert.Equal(4, v.Y, Tol);
            Assert.Equal(0, v.Z, Tol);
        }

        [Fact]
        public void JsonRoundTripGivesTheSameVector()
        {
            var v = Vector.ByCoordinates(1.5, -2, 7);
            Assert.True(Vector.FromJson(v.ToJson()).IsAlmostEqualTo(v));
            // Text that is not JSON is refused with ArgumentException.
            Assert.Throws<ArgumentException>(() => Vector.FromJson("not json"));
        }

        [Fact]
        public void ZeroVectorHasNoDirection()
        {
            // A zero vector has no direction to scale to unit length, so Normalized throws instead
            // of returning NaNs.
            Assert.Throws<ArgumentException>(() => Vector.ByCoordinates(0, 0, 0).Normalized());
        }
    }

    public class UVTests : KernelTest
    {
        [Fact]
        public void UVsHoldTheirCoordinates()
        {
            var uv = UV.ByCoordinates(0.25, 0.5);
            Assert.Equal(0.25, uv.U);
            Assert.Equal(0.5, uv.V);
            Assert.Equal(UV.ByCoordinates(0.25, 0.5), uv);
            Assert.NotEqual(UV.ByCoordinates(0.25, 0.6), uv);
            // Like Point, UV prints six decimals.
            Assert.Equal("UV(U = 0.250000, V = 0.500000)", uv.ToString());
        }
    }

    public class CoordinateSystemTests : KernelTest
    {
        [Fact]
        public void CoordinateSystemsAreMadeAndQueried()
        {
            AssertPoint(0, 0, 0, CoordinateSystem.Identity().Origin);
            // The twelve values are read as three axis vectors and then the origin: axes scaled by
            // 2, 3 and 4, origin (1,2,3), so the determinant is 2·3·4 = 24. The scales differ, so
            // the system is scaled-ortho but not uniscaled.
            var m = CoordinateSystem.ByMatrix(new double[] { 2, 0, 0, 0, 3, 0, 0, 0, 4, 1, 2, 3 });
            AssertPoint(1, 2, 3, m.Origin);
            Assert.Equal(24, m.Determinant, Tol);
            Assert.True(m.IsScaledOrtho);
            Assert.False(m.IsUniscaledOrtho);
            Assert.Equal(new[] { 2.0, 3, 4 }, new[] { m.XScaleFactor, m.YScaleFactor, m.ZScaleFactor });
            AssertVector(2, 3, 4, m.ScaleFactor());
            AssertPoint(1, 2, 0, CoordinateSystem.ByOrigin(1, 2).Origin);
            AssertPoint(1, 2, 3, CoordinateSystem.ByOrigin(Point.ByCoordinates(1, 2, 3)).Origin);
            var byPlane = CoordinateSystem.ByPlane(Plane.XZ());
            // The z-axis follows the plane's normal, which for XZ is (0,−1,0), as PlaneTests also
            // checks.
            AssertVector(0, -1, 0, byPlane.ZAxis);
            // The x-axis (1,0,0) and the y-axis (1,1,0) are not perpendicular, yet their cross
            // product still gives z = (0,0,1).
            var skew = CoordinateSystem.ByOriginVectors(Point.Origin(), Vector.XAxis(), Vector.ByCoordinates(1, 1, 0));
            AssertVector(0, 0, 1, skew.ZAxis);
            Assert.False(skew.IsScaledOrtho);
            // A z-axis equal to the x-axis makes the axes linearly dependent, so the system is
            // singular.
            var flat = CoordinateSystem.ByOriginVectors(Point.Origin(), Vector.XAxis(), Vector.YAxis(), Vector.XAxis());
            Assert.True(flat.IsSingular);
            // The expected origin fits radius 2 first, then 90 degrees, then height 1: (2·cos 90,
            // 2·sin 90, 1) = (0,2,1). This order differs from Point.ByCylindricalCoordinates, and
            // the x-axis points radially outward.
            var cyl = CoordinateSystem.ByCylindricalCoordinates(CoordinateSystem.Identity(), 2, 90, 1);
            AssertPoint(0, 2, 1, cyl.Origin);
            AssertVector(0, 1, 0, cyl.XAxis);
            // Radius 2 comes first here as well; with both angles at 0 the origin lies on +z.
            AssertPoint(0, 0, 2, CoordinateSystem.BySphericalCoordinates(CoordinateSystem.Identity(), 2, 0, 0).Origin);
            var cs = CoordinateSystem.ByOrigin(1, 2, 3);
            AssertPoint(1, 2, 3, cs.XYPlane.Origin);
            AssertVector(1, 0, 0, cs.YZPlane.Normal);
            AssertVector(0, 1, 0, cs.ZXPlane.Normal);
        }

        [Fact]
        public void CoordinateSystemsAreTransformed()
        {
            var cs = CoordinateSystem.ByOrigin(1, 2, 3);
            // The inverse of a pure translation by (1,2,3) is a translation by (−1,−2,−3).
            AssertPoint(-1, -2, -3, cs.Inverse().Origin);
            Assert.True(cs.PostMultiplyBy(cs.Inverse()).IsEqualTo(CoordinateSystem.Identity()));
            // Applying the same translation twice doubles the origin.
            AssertPoint(2, 4, 6, cs.PreMultiplyBy(cs).Origin);
            AssertPoint(1, 2, -3, cs.Mirror(Plane.XY()).Origin);
            AssertVector(0, 0, -1, cs.Mirror(Plane.XY()).ZAxis);
            AssertPoint(2, 4, 6, cs.Translate(1, 2, 3).Origin);
            AssertPoint(2, 2, 3, cs.Translate(Vector.XAxis()).Origin);
            // The vector only gives the direction; the distance is 2, so z goes from 3 to 5, not
            // to 10.
            AssertPoint(1, 2, 5, cs.Translate(Vector.ByCoordinates(0, 0, 7), 2).Origin);
            AssertPoint(2, 2, 3, cs.Transform(CoordinateSystem.ByOrigin(1, 0, 0)).Origin);
            AssertPoint(1, 2, 3, cs.Transform(CoordinateSystem.ByOrigin(5, 5, 5), CoordinateSystem.ByOrigin(5, 5, 5)).Origin);
            var turned = cs.Rotate(Point.Origin(), Vector.ZAxis(), 90);
            // A 90-degree turn about the world z-axis maps the origin (1,2) to (−2,1) and turns
            // the x-axis onto +y.
            AssertPoint(-2, 1, 3, turned.Origin);
            AssertVector(0, 1, 0, turned.XAxis);
            AssertPoint(-2, 1, 3, cs.Rotate(Plane.XY(), 90).Origin);
            // A uniform scale of 2 multiplies the determinant by 2³ = 8.
            Assert.Equal(8, cs.Scale(2).Determinant, Tol);
            AssertPoint(2, 6, 12, cs.Scale(2, 3, 4).Origin);
            AssertPoint(1, 2, 6, cs.Scale(Plane.XY(), 1, 1, 2).Origin);
            // The factor is the ratio of the two points' distances from the base point, 3 / 1,
            // applied on every axis: (3,6,9).
            AssertPoint(3, 6, 9, cs.Scale(Point.Origin(), Point.ByCoordinates(1, 0, 0), Point.ByCoordinates(3, 0, 0)).Origin);
            // Only the direction from the base point to the first point (x) is scaled, by 2 / 1 =
            // 2, taken from the second point's x; y stays at 2.
            AssertPoint(2, 2, 3, cs.Scale1D(Point.Origin(), Point.ByCoordinates(1, 0, 0), Point.ByCoordinates(2, 5, 0)).Origin);
            // Within the XY plane, x is scaled by 2/1 and y by 3/1, giving (2,6,3); z is
            // untouched.
            AssertPoint(2, 6, 3, cs.Scale2D(Plane.XY(), Point.ByCoordinates(1, 1, 0), Point.ByCoordinates(2, 3, 0)).Origin);
        }

        [Fact]
        public void JsonRoundTripGivesTheSameCoordinateSystem()
        {
            // The 30-degree turn tilts the axes so the round trip must preserve more than an
            // axis-aligned frame; IsEqualTo compares within tolerance.
            var cs = CoordinateSystem.ByOrigin(1, 2, 3).Rotate(Point.Origin(), Vector.XAxis(), 30);
            Assert.True(CoordinateSystem.FromJson(cs.ToJson()).IsEqualTo(cs));
        }
    }

    public class PlaneTests : KernelTest
    {
        [Fact]
        public void PlanesAreMadeAndQueried()
        {
            var p = Plane.ByOriginNormal(Point.ByCoordinates(1, 1, 1), Vector.ByCoordinates(0, 0, 5));
            AssertPoint(1, 1, 1, p.Origin);
            // The normal (0,0,5) comes back with unit length.
            AssertVector(0, 0, 1, p.Normal);
            Assert.Equal(0, p.XAxis.Dot(p.Normal), Tol);
            // The part of (1,0,1) along the normal is removed, leaving x = (1,0,0); then y =
            // normal × x = (0,1,0).
            var withX = Plane.ByOriginNormalXAxis(Point.Origin(), Vector.ZAxis(), Vector.ByCoordinates(1, 0, 1));
            AssertVector(1, 0, 0, withX.XAxis);
            AssertVector(0, 1, 0, withX.YAxis);
            AssertVector(0, 0, 1, Plane.ByOriginXAxisYAxis(Point.Origin(), Vector.XAxis(), Vector.YAxis()).Normal);
            var fit = Plane.ByBestFitThroughPoints(new[] { Point.ByCoordinates(0, 0, 2), Point.ByCoordinates(1, 0, 2), Point.ByCoordinates(0, 1, 2), Point.ByCoordinates(1, 1, 2) });
            AssertPoint(0.5, 0.5, 2, fit.Origin);
            // The sign of a best-fit normal is not fixed, so only its size along z is checked.
            Assert.Equal(1, Math.Abs(fit.Normal.Z), Tol);
            var three = Plane.ByThreePoints(Point.Origin(), Point.ByCoordinates(0, 1, 0), Point.ByCoordinates(2, 0, 0));
            // The expected axes put x toward the third point, (2,0,0)/2, and the normal along
            // (third − first) × (second − first) = (2,0,0) × (0,1,0) = (0,0,2), normalized.
            AssertVector(0, 0, 1, three.Normal);
            AssertVector(1, 0, 0, three.XAxis);
            AssertVector(0, 0, 1, Plane.XY().Normal);
            AssertVector(0, -1, 0, Plane.XZ().Normal);
            AssertVector(1, 0, 0, Plane.YZ().Normal);
            AssertPoint(0, 0, 3, Plane.XY().Offset(3).Origin);
            AssertVector(0, 1, 0, Plane.YZ().ToCoordinateSystem().XAxis);
        }

        [Fact]
        public void ColinearPointsSpanNoPlane()
        {
            var pts = new[] { Point.Origin(), Point.ByCoordinates(1, 1, 1), Point.ByCoordinates(2, 2, 2) };
            // Collinear points leave the normal undefined, so both constructors refuse them with
            // ArgumentException.
            Assert.Throws<ArgumentException>(() => Plane.ByThreePoints(pts[0], pts[1], pts[2]));
            Assert.Throws<ArgumentException>(() => Plane.ByBestFitThroughPoints(pts));
        }
    }

    public class UnitScaleTests : KernelTest
    {
        [Fact]
        public void UserUnitsAreScaledOnTheWayToTheKernelAndBack()
        {
            // UnitScale is static, so it is set back to 1 in finally, or every later test would
            // run at scale 10.
            GeometrySettings.UnitScale = 10;
            try
            {
                var p = Point.ByCoordinates(5, 0, 0);
                // The kernel holds user values divided by the scale, 5 / 10 = 0.5, and X
                // multiplies back to 5.
                Assert.Equal(0.5, p.PointEntity.X, Tol);
                Assert.Equal(5, p.X, Tol);
            }
            finally { GeometrySettings.UnitScale = 1; }
        }

        [Fact]
        public void ValuesOutsideTheModelingRangeAreRefused()
        {
            // An out-of-range value is checked by the start of its message, while NaN gets its own
            // exact message.
            var e = Assert.Throws<ArgumentException>(() => Point.ByCoordinates(2e6, 0, 0));
            Assert.StartsWith("Modeler Extents Exceeded.", e.Message);
            var f = Assert.Throws<ArgumentException>(() => Point.ByCoordinates(double.NaN, 0, 0));
            Assert.Equal("Object exists outside allowable modeling range.", f.Message);
        }
    }
}
