using Autodesk.DesignScript.Geometry;

namespace Geometry.Tests
{
    public abstract class SurfaceTest : KernelTest
    {
        protected static Point P(double x, double y, double z = 0) => Point.ByCoordinates(x, y, z);

        /// <summary>
        /// A quarter of a cylinder of radius 2 about Z, 3 high, as an exact rational surface;
        /// u runs round from +X to +Y, v down from z = 3, so the normal points at the axis.
        /// </summary>
        protected static NurbsSurface QuarterCylinder()
        {
            var w = Math.Sqrt(0.5);
            return NurbsSurface.ByControlPointsWeightsKnots(
                new[] { new[] { P(2, 0, 3), P(2, 0, 0) }, new[] { P(2, 2, 3), P(2, 2, 0) }, new[] { P(0, 2, 3), P(0, 2, 0) } },
                new[] { new[] { 1.0, 1 }, new[] { w, w }, new[] { 1.0, 1 } },
                new double[] { 0, 0, 0, 1, 1, 1 }, new double[] { 0, 0, 1, 1 }, 2, 1);
        }

        protected static Point[][] Bump() => Enumerable.Range(0, 4).Select(i => Enumerable.Range(0, 4)
            .Select(j => P(i, j, i == 1 && j == 2 ? 1 : 0)).ToArray()).ToArray();
    }

    public class NurbsSurfaceTests : SurfaceTest
    {
        [Fact]
        public void ControlPointSurfacesKeepTheirDataAndInterpolantsPassThroughTheirPoints()
        {
            var s = NurbsSurface.ByControlPoints(Bump(), 3, 2);
            Assert.Equal((3, 2, 4, 4), (s.DegreeU, s.DegreeV, s.NumControlPointsU, s.NumControlPointsV));
            Assert.False(s.IsRational || s.IsPeriodicInU || s.IsPeriodicInV);
            Assert.Equal(new double[] { 0, 0, 0, 0, 1, 1, 1, 1 }, s.UKnots());
            Assert.Equal(new double[] { 0, 0, 0, 0.5, 1, 1, 1 }, s.VKnots());
            AssertPoint(1, 2, 1, s.ControlPoints()[1][2]);
            Assert.Equal(16, s.Weights().Sum(r => r.Sum()), Tol);
            AssertPoint(3, 3, 0, s.PointAtParameter(1, 1));
            Assert.Equal("NurbsSurface(DegreeU = 3, DegreeV = 2)", s.ToString());

            var fit = NurbsSurface.ByPoints(Bump(), 2, 3);
            Assert.Equal((2, 3), (fit.DegreeU, fit.DegreeV));
            var uv = fit.UVParameterAtPoint(P(1, 2, 1));
            AssertPoint(1, 2, 1, fit.PointAtParameter(uv.U, uv.V));

            var x = Enumerable.Repeat(Vector.ByCoordinates(3, 0, 0), 4).ToArray();
            var y = Enumerable.Repeat(Vector.ByCoordinates(0, 3, 0), 4).ToArray();
            var t = NurbsSurface.ByPointsTangents(Bump(), x, x, y, y);
            AssertVector(3, 0, 0, t.TangentAtUParameter(0, 1), 1e-4);
            AssertVector(0, 3, 0, t.TangentAtVParameter(1, 0), 1e-4);
            var knots = new double[] { 0, 0, 0, 0, 1.0 / 3, 2.0 / 3, 1, 1, 1, 1 };
            var twists = Enumerable.Repeat(Vector.ByCoordinates(0, 0, 0), 4);
            var k = NurbsSurface.ByPointsTangentsKnotsDerivatives(Bump(), x, x, y, y, knots, knots, twists);
            AssertPoint(1, 2, 1, k.PointAtParameter(1.0 / 3, 2.0 / 3));
            Assert.Equal(knots, k.UKnots());

            Assert.Throws<ArgumentException>(() => NurbsSurface.ByControlPoints(Bump(), 4, 3));
            Assert.Throws<ArgumentException>(() => NurbsSurface.ByPointsTangents(Bump(), x.Take(3), x, y, y));
        }

        [Fact]
        public void RationalSurfacesAreExactAndClosedOnesConvertToPeriodic()
        {
            var s = QuarterCylinder();
            Assert.True(s.IsRational);
            AssertPoint(Math.Sqrt(2), Math.Sqrt(2), 1.5, s.PointAtParameter(0.5, 0.5));
            Assert.Equal(3 * Math.PI, s.Area, 1e-6);

            var line = s.GetIsoline(1, 0);
            Assert.False(Surface.ByRevolve(line, Point.Origin(), Vector.ZAxis(), 0, 180).ToNurbsSurface(false).IsPeriodicInV);
            var whole = Surface.ByRevolve(line, Point.Origin(), Vector.ZAxis(), 0, 360).ToNurbsSurface(false);
            Assert.True(whole.IsPeriodicInV && !whole.IsPeriodicInU);
            AssertPoint(-2, 0, 1.5, whole.PointAtParameter(0.5, 0.5), 1e-6);
            AssertPoint(0, -2, 1.5, whole.PointAtParameter(0.5, 0.75), 1e-6);
        }
    }

    public class SurfaceQueryTests : SurfaceTest
    {
        [Fact]
        public void ACylinderHasNoGaussianCurvatureAndOnePrincipalCurvatureOfOneOverItsRadius()
        {
            var s = QuarterCylinder();
            Assert.Equal(0, s.GaussianCurvatureAtParameter(0.3, 0.6), 1e-5);
            var k = s.PrincipalCurvaturesAtParameter(0.3, 0.6);
            Assert.Equal(0.5, k[0], 1e-5);
            Assert.Equal(0, k[1], 1e-5);
            var d = s.PrincipalDirectionsAtParameter(0.5, 0.5);
            AssertVector(-Math.Sqrt(0.5), Math.Sqrt(0.5), 0, d[0], 1e-5);
            AssertVector(0, 0, -1, d[1], 1e-5);
            var c = s.CurvatureAtParameter(0.5, 0.5);
            AssertVector(-Math.Sqrt(0.5), -Math.Sqrt(0.5), 0, c.ZAxis, 1e-5);
        }

        [Fact]
        public void PointsNormalsTangentsAndFramesComeFromTheParameters()
        {
            var s = QuarterCylinder();
            AssertPoint(2, 0, 3, s.PointAtParameter(0, 0));
            AssertVector(-1, 0, 0, s.NormalAtParameter(0, 0.5), 1e-6);
            AssertVector(0, 2 * Math.Sqrt(2), 0, s.TangentAtUParameter(0, 0.5), 1e-5);
            AssertVector(0, 0, -3, s.TangentAtVParameter(0.5, 0.5), 1e-5);
            var dv = s.DerivativesAtParameter(0, 0.5);
            AssertVector(0, 0, -3, dv[0], 1e-5);
            AssertVector(0, 2 * Math.Sqrt(2), 0, dv[1], 1e-5);
            var cs = s.CoordinateSystemAtParameter(0, 0.5);
            AssertPoint(2, 0, 1.5, cs.Origin, 1e-9);
            AssertVector(0, 1, 0, cs.XAxis, 1e-6);
            AssertVector(-1, 0, 0, cs.ZAxis, 1e-6);

            var uv = s.UVParameterAtPoint(P(Math.Sqrt(2), Math.Sqrt(2), 1.5));
            Assert.Equal(0.5, uv.U, 1e-6);
            Assert.Equal(0.5, uv.V, 1e-6);
            AssertVector(-Math.Sqrt(0.5), -Math.Sqrt(0.5), 0, s.NormalAtPoint(P(Math.Sqrt(2), Math.Sqrt(2), 1.5)), 1e-6);
            Assert.Throws<ArgumentException>(() => s.UVParameterAtPoint(P(5, 5, 5)));
            Assert.False(s.Closed || s.ClosedInU || s.ClosedInV);
        }

        [Fact]
        public void APlaneFromPerimeterPointsHasItsPolygonsAreaAndNormal()
        {
            var s = Surface.ByPerimeterPoints(new[] { P(0, 0), P(2, 0), P(2, 1), P(0, 1) });
            Assert.Equal(2, s.Area, 1e-9);
            AssertVector(0, 0, 1, s.NormalAtParameter(0.3, 0.3));
            Assert.Equal(4, s.PerimeterCurves().Length);
            Assert.Throws<ArgumentException>(() => Surface.ByPerimeterPoints(new[] { P(0, 0), P(2, 0), P(2, 1), P(0, 1, 1) }));
        }
    }
}
