/*
 * Tests for NURBS and general surfaces and for polysurfaces, covering construction, evaluation,
 * curvature, trimming and joining. Each result is compared with values worked out from simple
 * shapes such as cylinders, squares and tori. The abstract base supplies builders: a point
 * shortcut, the exact rational quarter cylinder, two-point lines, circles on the Z axis, flat
 * squares and a 4 × 4 control grid with one raised point. Each fact builds its own geometry, and
 * no state is shared between tests.
 */
using Autodesk.DesignScript.Geometry;

namespace Geometry.Tests
{
    public abstract class SurfaceTest : KernelTest
    {
        /// <summary>
        /// z defaults to 0, so two arguments give a point in the XY plane.
        /// </summary>
        protected static Point P(double x, double y, double z = 0) => Point.ByCoordinates(x, y, z);

        /// <summary>
        /// A quarter of a cylinder of radius 2 about Z, 3 high, as an exact rational surface;
        /// u runs round from +X to +Y, v down from z = 3, so the normal points at the axis.
        /// </summary>
        protected static NurbsSurface QuarterCylinder()
        {
            // √0.5 = cos 45° is the middle weight that makes a rational quadratic trace an exact
            // 90° arc. There are 3 points in u with degree 2 and 6 knots, and 2 points in v with
            // degree 1 and 4 knots.
            var w = Math.Sqrt(0.5);
            return NurbsSurface.ByControlPointsWeightsKnots(
                new[] { new[] { P(2, 0, 3), P(2, 0, 0) }, new[] { P(2, 2, 3), P(2, 2, 0) }, new[] { P(0, 2, 3), P(0, 2, 0) } },
                new[] { new[] { 1.0, 1 }, new[] { w, w }, new[] { 1.0, 1 } },
                new double[] { 0, 0, 0, 1, 1, 1 }, new double[] { 0, 0, 1, 1 }, 2, 1);
        }

        /// <summary>
        /// Takes the first curve of a two-point polycurve and casts it to `Line`.
        /// </summary>
        protected static Line L(Point a, Point b) => (Line)PolyCurve.ByPoints(new[] { a, b }).Curves()[0];
        /// <summary>
        /// Circle of radius r centred on the Z axis at height z.
        /// </summary>
        protected static Circle C(double z, double r) => Circle.ByCenterPointRadius(P(0, 0, z), r);
        /// <summary>
        /// Flat square whose perimeter runs counter-clockwise seen from +Z.
        /// </summary>
        protected static Surface Square(double x0, double y0, double side, double z = 0) =>
            Surface.ByPerimeterPoints(new[] { P(x0, y0, z), P(x0 + side, y0, z), P(x0 + side, y0 + side, z), P(x0, y0 + side, z) });

        /// <summary>
        /// 4 × 4 grid on integer coordinates 0..3, all at z = 0 except index [1][2], which is
        /// raised to z = 1.
        /// </summary>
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
            // Degree 3 with 4 points needs 4 + 3 + 1 = 8 knots, all clamped. Degree 2 with 4
            // points needs 7, leaving one interior knot at 0.5.
            Assert.Equal(new double[] { 0, 0, 0, 0, 1, 1, 1, 1 }, s.UKnots());
            Assert.Equal(new double[] { 0, 0, 0, 0.5, 1, 1, 1 }, s.VKnots());
            AssertPoint(1, 2, 1, s.ControlPoints()[1][2]);
            // The surface is non-rational, so all 16 weights are 1. By clamping, the (1, 1) corner
            // is the last control point, (3, 3, 0).
            Assert.Equal(16, s.Weights().Sum(r => r.Sum()), Tol);
            AssertPoint(3, 3, 0, s.PointAtParameter(1, 1));
            Assert.Equal("NurbsSurface(DegreeU = 3, DegreeV = 2)", s.ToString());

            var fit = NurbsSurface.ByPoints(Bump(), 2, 3);
            Assert.Equal((2, 3), (fit.DegreeU, fit.DegreeV));
            // `ByPoints` interpolates, so the raised grid point maps to some uv and back onto
            // itself.
            var uv = fit.UVParameterAtPoint(P(1, 2, 1));
            AssertPoint(1, 2, 1, fit.PointAtParameter(uv.U, uv.V));

            var x = Enumerable.Repeat(Vector.ByCoordinates(3, 0, 0), 4).ToArray();
            var y = Enumerable.Repeat(Vector.ByCoordinates(0, 3, 0), 4).ToArray();
            var t = NurbsSurface.ByPointsTangents(Bump(), x, x, y, y);
            AssertVector(3, 0, 0, t.TangentAtUParameter(0, 1), 1e-4);
            AssertVector(0, 3, 0, t.TangentAtVParameter(1, 0), 1e-4);
            // Adding end tangents gives 6 control points per direction, so degree 3 needs 10
            // knots. The interior knots 1/3 and 2/3 are the data parameters, which puts the raised
            // point [1][2] at (1/3, 2/3).
            var knots = new double[] { 0, 0, 0, 0, 1.0 / 3, 2.0 / 3, 1, 1, 1, 1 };
            var twists = Enumerable.Repeat(Vector.ByCoordinates(0, 0, 0), 4);
            var k = NurbsSurface.ByPointsTangentsKnotsDerivatives(Bump(), x, x, y, y, knots, knots, twists);
            AssertPoint(1, 2, 1, k.PointAtParameter(1.0 / 3, 2.0 / 3));
            Assert.Equal(knots, k.UKnots());

            // Degree 4 needs more than 4 control points in u. Three tangents for four rows of
            // points is refused too.
            Assert.Throws<ArgumentException>(() => NurbsSurface.ByControlPoints(Bump(), 4, 3));
            Assert.Throws<ArgumentException>(() => NurbsSurface.ByPointsTangents(Bump(), x.Take(3), x, y, y));
        }

        [Fact]
        public void RationalSurfacesAreExactAndClosedOnesConvertToPeriodic()
        {
            var s = QuarterCylinder();
            Assert.True(s.IsRational);
            // At u = 0.5 the weighted arc reaches 45°, which on radius 2 is (√2, √2). v = 0.5 is
            // mid-height, 1.5. The area is a quarter of 2π·2·3.
            AssertPoint(Math.Sqrt(2), Math.Sqrt(2), 1.5, s.PointAtParameter(0.5, 0.5));
            Assert.Equal(3 * Math.PI, s.Area, Tol);

            var line = s.GetIsoline(1, 0);
            // Half a turn leaves the revolution open. The full turn closes in V, so its conversion
            // is periodic there, with v = 0.5 at (−2, 0) and v = 0.75 at (0, −2).
            Assert.False(Surface.ByRevolve(line, Point.Origin(), Vector.ZAxis(), 0, 180).ToNurbsSurface(false).IsPeriodicInV);
            var whole = Surface.ByRevolve(line, Point.Origin(), Vector.ZAxis(), 0, 360).ToNurbsSurface(false);
            Assert.True(whole.IsPeriodicInV && !whole.IsPeriodicInU);
            AssertPoint(-2, 0, 1.5, whole.PointAtParameter(0.5, 0.5), Tol);
            AssertPoint(0, -2, 1.5, whole.PointAtParameter(0.5, 0.75), Tol);
        }
    }

    public class SurfaceQueryTests : SurfaceTest
    {
        [Fact]
        public void ACylinderHasNoGaussianCurvatureAndOnePrincipalCurvatureOfOneOverItsRadius()
        {
            var s = QuarterCylinder();
            // On a cylinder of radius 2 the principal curvatures are 1/2 round the axis and 0
            // along it, so their product, the Gaussian curvature, is 0.
            Assert.Equal(0, s.GaussianCurvatureAtParameter(0.3, 0.6), 1e-5);
            var k = s.PrincipalCurvaturesAtParameter(0.3, 0.6);
            Assert.Equal(0.5, k[0], 1e-5);
            Assert.Equal(0, k[1], 1e-5);
            var d = s.PrincipalDirectionsAtParameter(0.5, 0.5);
            // At 45° the first direction is the circumferential tangent and the second runs down
            // the axis. The curvature frame's Z points inward, toward the axis.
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
            AssertVector(-1, 0, 0, s.NormalAtParameter(0, 0.5), Tol);
            // At a rational start the derivative is degree · w1/w0 · (P1 − P0) = 2·√0.5·(0, 2, 0).
            // The v tangent is the full height 3 traversed downward.
            AssertVector(0, 2 * Math.Sqrt(2), 0, s.TangentAtUParameter(0, 0.5), 1e-5);
            AssertVector(0, 0, -3, s.TangentAtVParameter(0.5, 0.5), 1e-5);
            var dv = s.DerivativesAtParameter(0, 0.5);
            // The first entry matches the v tangent and the second the u tangent.
            AssertVector(0, 0, -3, dv[0], 1e-5);
            AssertVector(0, 2 * Math.Sqrt(2), 0, dv[1], 1e-5);
            var cs = s.CoordinateSystemAtParameter(0, 0.5);
            AssertPoint(2, 0, 1.5, cs.Origin, 1e-9);
            // The frame takes X from the u direction and Z from the inward normal.
            AssertVector(0, 1, 0, cs.XAxis, Tol);
            AssertVector(-1, 0, 0, cs.ZAxis, Tol);

            var uv = s.UVParameterAtPoint(P(Math.Sqrt(2), Math.Sqrt(2), 1.5));
            Assert.Equal(0.5, uv.U, Tol);
            Assert.Equal(0.5, uv.V, Tol);
            AssertVector(-Math.Sqrt(0.5), -Math.Sqrt(0.5), 0, s.NormalAtPoint(P(Math.Sqrt(2), Math.Sqrt(2), 1.5)), Tol);
            // A point far from the surface has no uv and throws.
            Assert.Throws<ArgumentException>(() => s.UVParameterAtPoint(P(5, 5, 5)));
            Assert.False(s.Closed || s.ClosedInU || s.ClosedInV);
        }

        [Fact]
        public void PerimetersAndIsolinesFollowTheBoundaryAndTheParameterLines()
        {
            // The two quarter arcs of radius 2 are π each, and the two vertical sides add 3 each.
            Assert.Equal(2 * Math.PI + 6, QuarterCylinder().Perimeter, 1e-5);
            var drum = Surface.ByRevolve(L(P(1, 0), P(1, 0, 2)), Point.Origin(), Vector.ZAxis(), 0, 360);
            // The full revolution of a vertical unit-radius line closes in V only. Its boundary is
            // two circles, 2 · 2π.
            Assert.True(drum.Closed && drum.ClosedInV && !drum.ClosedInU);
            Assert.Equal(2, drum.PerimeterCurves().Length);
            Assert.Equal(4 * Math.PI, drum.Perimeter, 1e-5);
            var ring = drum.GetIsoline(1, 0.5);
            Assert.True(ring.IsClosed);
            Assert.Equal(2 * Math.PI, ring.Length, 1e-5);
            AssertPoint(1, 0, 1, ring.StartPoint, 1e-9);
            // The other isoline direction gives the 2-long generating line.
            Assert.Equal(2, drum.GetIsoline(0, 0.25).Length, 1e-9);
        }
    }

    public class SurfaceConstructorTests : SurfaceTest
    {
        [Fact]
        public void LoftsSweepsRevolvesAndPatchesCoverTheirShapes()
        {
            // Lofting circles of radius 1 that are 2 apart gives a cylinder side of 2π·1·2. A
            // middle circle of the same size does not change it.
            Assert.Equal(4 * Math.PI, Surface.ByLoft(new[] { C(0, 1), C(2, 1) }).Area, 1e-5);
            Assert.Equal(4 * Math.PI, Surface.ByLoft(new[] { C(0, 1), C(1, 1), C(2, 1) }).Area, 1e-5);
            var guide = NurbsCurve.ByPoints(new[] { P(1, 0, 0), P(1.5, 0, 1), P(1, 0, 2) });
            // At v = 0.5 the lofted surface passes through the guide's bulge at (1.5, 0, 1).
            AssertPoint(1.5, 0, 1, Surface.ByLoft(new Curve[] { C(0, 1), C(2, 1) }, new Curve[] { guide }).PointAtParameter(0, 0.5), Tol);
            var ruled = Surface.ByRuledLoft(new[] { L(P(0, 0), P(1, 0)), L(P(0, 1), P(1, 1)), L(P(0, 2, 1), P(1, 2, 1)) });
            // The first strip is flat, 1 × 1. The second rises 1 over 1 in y, making it 1 × √2.
            Assert.Equal(1 + Math.Sqrt(2), ruled.Area, Tol);

            var path = Arc.ByCenterPointRadiusAngle(Point.Origin(), 3, 0, 90, Vector.ZAxis());
            var ring = Circle.ByCenterPointRadiusNormal(P(3, 0), 0.5, Vector.YAxis());
            // A quarter torus with tube radius 0.5 and path radius 3 has area (2π·0.5)·(2π·3)/4 =
            // 1.5π².
            Assert.Equal(1.5 * Math.PI * Math.PI, Surface.BySweep(ring, path).Area, 1e-5);
            var tilted = Circle.ByCenterPointRadiusNormal(Point.Origin(), 1, Vector.ByCoordinates(0, 1, 1));
            var up = L(Point.Origin(), P(0, 0, 2));
            // The last argument is decimal places: the point must differ from z = 0 at 3 places
            // without the flag and match at 9 places with it.
            Assert.NotEqual(0, Surface.BySweep(tilted, up, false).PointAtParameter(0.25, 0).Z, 3);
            Assert.Equal(0, Surface.BySweep(tilted, up, true).PointAtParameter(0.25, 0).Z, 9);
            // The rails run from width 1 at z = 0 to width 2 at z = 2, forming a trapezoid of area
            // (1 + 2)/2 · 2 = 3.
            var rails = Surface.BySweep2Rails(up, L(P(1, 0), P(2, 0, 2)), L(Point.Origin(), P(1, 0)));
            Assert.Equal(3, rails.Area, Tol);
            AssertPoint(2, 0, 2, rails.PointAtParameter(1, 1), Tol);

            var quarter = Surface.ByRevolve(L(P(1, 0), P(1, 0, 2)), Point.Origin(), Vector.ZAxis(), 0, 90);
            // A quarter turn of a radius-1, height-2 line gives 2π·1·2/4 = π, and its (1, 1)
            // corner lands at (0, 1, 2).
            Assert.Equal(Math.PI, quarter.Area, Tol);
            AssertPoint(0, 1, 2, quarter.PointAtParameter(1, 1), 1e-9);
            var disc = Surface.ByPatch(C(1, 2));
            Assert.Equal(4 * Math.PI, disc.Area, 1e-3);
            AssertVector(0, 0, 1, disc.NormalAtParameter(0.5, 0.5));
            Assert.Equal(4, Surface.ByPatch(Rectangle.ByWidthLength(2, 3)).PerimeterCurves().Length);
            var union = Surface.ByUnion(new[] { Square(0, 0, 1), Square(1, 0, 1) });
            Assert.IsType<PolySurface>(union);
            // Squares that only touch stay as two faces of total area 2. When they overlap by a 1
            // × 2 strip, the union is 4 + 4 − 2 = 6.
            Assert.Equal(2, union.Area, 1e-9);
            Assert.Equal(6, Surface.ByUnion(new[] { Square(0, 0, 2), Square(1, 0, 2) }).Area, Tol);
            // A 4e4 square, area 1.6e9, checks accuracy at large coordinates.
            Assert.Equal(1.6e9, Square(0, 0, 4e4).Area, 1e-3);
        }

        [Fact]
        public void CurvesMakeSurfacesAndLieOnThem()
        {
            var circle = C(0, 1);
            Assert.Equal(4 * Math.PI, circle.Extrude(2).Area, 1e-5);
            Assert.Equal(6 * Math.PI, circle.Extrude(Vector.ByCoordinates(0, 0, 3)).Area, 1e-5);
            // The vector's length 5 is overridden by the distance 1, giving 2π·1·1.
            Assert.Equal(2 * Math.PI, circle.Extrude(Vector.ByCoordinates(0, 0, 5), 1).Area, 1e-5);
            Assert.Equal(Math.PI, circle.Patch().Area, 1e-3);
            var ring = Circle.ByCenterPointRadiusNormal(P(3, 0), 0.5, Vector.YAxis());
            Assert.Equal(2, ring.Extrude(1).Area, 1e-5);
            Assert.Equal(1.5 * Math.PI * Math.PI, ring.SweepAsSurface(Arc.ByCenterPointRadiusAngle(Point.Origin(), 3, 0, 90, Vector.ZAxis())).Area, 1e-5);

            var floor = Square(0, 0, 4);
            var arc = Arc.ByCenterPointRadiusAngle(P(2, 2, 3), 1, 0, 180, Vector.ZAxis());
            // The semicircle above the floor pulls straight down. Its midpoint at 90° lands at (2,
            // 3, 0), and its length stays π.
            var pulled = arc.PullOntoSurface(floor);
            AssertPoint(2, 3, 0, pulled.PointAtParameter(0.5), Tol);
            Assert.Equal(Math.PI, pulled.Length, 1e-4);
            // The line spans x = −2..5, but only the floor's 0..4 receives it.
            Assert.Equal(4, ((Curve)L(P(-2, 1, 5), P(5, 1, 5)).Project(floor, Vector.ByCoordinates(0, 0, -1))[0]).Length, 1e-3);
            var drum = Surface.ByRevolve(L(P(1, 0, -1), P(1, 0, 1)), Point.Origin(), Vector.ZAxis(), 0, 360);
            var dropped = L(P(-2, 0.5, 0), P(2, 0.5, 0)).Project(drum, Vector.YAxis());
            Assert.Single(dropped);
            // The chord at y = 0.5 wraps onto the drum as a single curve. A quarter turn, π/2
            // along it, reaches (0, 1, 0).
            AssertPoint(0, 1, 0, ((Curve)dropped[0]).PointAtSegmentLength(Math.PI / 2), 1e-4);
            var hits = P(0, 0, 0).Project(drum, Vector.XAxis());
            // Projecting along X from the axis hits both sides, with +X first.
            Assert.Equal(2, hits.Length);
            AssertPoint(1, 0, 0, (Point)hits[0], 1e-9);
            AssertPoint(-1, 0, 0, (Point)hits[1], 1e-9);

            var cyl = QuarterCylinder();
            // Ends at u = 0.5, v = 1, which is 45° at the bottom: (√2, √2, 0).
            AssertPoint(Math.Sqrt(2), Math.Sqrt(2), 0, Curve.ByParameterLineOnSurface(cyl, UV.ByCoordinates(0, 0), UV.ByCoordinates(0.5, 1)).EndPoint, 1e-9);
            var iso = Curve.ByIsoCurveOnSurface(cyl, 0, 1);
            // The curve runs round the bottom quarter arc of radius 2, of length π, ending at (0,
            // 2, 0).
            Assert.Equal(Math.PI, iso.Length, 1e-5);
            AssertPoint(0, 2, 0, iso.EndPoint, 1e-9);
        }

        [Fact]
        public void RefusedInputSaysWhy()
        {
            Assert.Throws<ArgumentException>(() => Surface.ByLoft(new[] { C(0, 1) }));
            var across = L(P(-1, 0, 1), P(1, 0, 1));
            // The line crosses the axis of revolution. The next line's zero sweep angle is refused
            // as well.
            Assert.Throws<ArgumentException>(() => Surface.ByRevolve(across, Point.Origin(), Vector.ZAxis(), 0, 90));
            Assert.Throws<ArgumentException>(() => Surface.ByRevolve(L(P(1, 0), P(1, 0, 1)), Point.Origin(), Vector.ZAxis(), 0, 0));
            var open = PolyCurve.ByPoints(new[] { P(1, 1), P(2, 1), P(2, 2) });
            Assert.Throws<ArgumentException>(() => Square(0, 0, 4).TrimWithEdgeLoops(new[] { open }, 0));
            // The last point's z = 1 makes the four perimeter points non-planar.
            Assert.Throws<ArgumentException>(() => Surface.ByPerimeterPoints(new[] { P(0, 0), P(2, 0), P(2, 1), P(0, 1, 1) }));
        }
    }

    public class SurfaceEditTests : SurfaceTest
    {
        [Fact]
        public void TrimmingKeepsTheLoopsAndTheRegionInsideThem()
        {
            var plate = Square(0, 0, 4);
            var outer = Rectangle.ByCornerPoints(P(0, 0), P(4, 0), P(4, 4), P(0, 4));
            var hole = PolyCurve.ByJoinedCurves(new Curve[] { Circle.ByCenterPointRadius(P(2, 2), 1) }, 0.001);
            var holed = plate.TrimWithEdgeLoops(new PolyCurve[] { outer, hole }, 0);
            // The circular hole of radius 1 removes π. The perimeter is 4 sides plus the circle,
            // 16 + 2π.
            Assert.Equal(16 - Math.PI, holed.Area, 1e-3);
            Assert.Equal(5, holed.PerimeterCurves().Length);
            Assert.Equal(16 + 2 * Math.PI, holed.Perimeter, 1e-4);
            // A point over the hole projects onto nothing, while a point over the remaining plate
            // hits once.
            Assert.Empty(P(2, 2, 1).Project(holed, Vector.ZAxis()));
            Assert.Single(P(0.5, 0.5, 1).Project(holed, Vector.ZAxis()));
            // Trimming with one 2 × 1 rectangle keeps only the area inside it, 2.
            var small = plate.TrimWithEdgeLoops(new PolyCurve[] { Rectangle.ByCornerPoints(P(1, 1), P(3, 1), P(3, 2), P(1, 2)) });
            Assert.Equal(2, small.Area, 1e-9);
            Assert.Throws<ArgumentException>(() => plate.UVParameterAtPoint(P(5, 5)));
        }

        [Fact]
        public void SurfacesAreConvertedOffsetFlippedJoinedAndProjectedOnto()
        {
            var quarter = Surface.ByRevolve(L(P(2, 0, 3), P(2, 0)), Point.Origin(), Vector.ZAxis(), 0, 90);
            var nurbs = quarter.ToNurbsSurface(true);
            // u runs down the generating line, so u = 0.7 gives z = 3·(1 − 0.7) = 0.9. v = 0.3
            // gives an angle of 0.3 · 90°.
            AssertPoint(2 * Math.Cos(0.3 * Math.PI / 2), 2 * Math.Sin(0.3 * Math.PI / 2), 0.9, nurbs.PointAtParameter(0.7, 0.3), 1e-4);
            AssertPoint(2, 0, 3, quarter.ToNurbsSurface().PointAtParameter(0, 0), 1e-9);
            var fit = quarter.ApproximateWithTolerance(1e-6);
            // A tolerance of 1e-6 needs more than 7 control points in V to follow the arc. The
            // point check uses the same u and v mapping as above.
            Assert.True(fit.NumControlPointsV > 7);
            AssertPoint(2 * Math.Cos(0.35 * Math.PI / 2), 2 * Math.Sin(0.35 * Math.PI / 2), 1.65, fit.PointAtParameter(0.45, 0.35), Tol);

            var cyl = QuarterCylinder();
            // The normal points at the axis, so offsetting by 1 shrinks the radius to 1, giving
            // 2π·1·3/4 = 1.5π.
            Assert.Equal(1.5 * Math.PI, cyl.Offset(1).Area, 1e-5);
            AssertPoint(1, 0, 3, cyl.Offset(1).PointAtParameter(0, 0), Tol);
            AssertVector(1, 0, 0, cyl.FlipNormalDirection().NormalAtPoint(P(2, 0, 1)), Tol);
            var joined = Square(0, 0, 1).Join(new[] { Square(1, 0, 1) });
            Assert.Equal(2, joined.SurfaceCount());

            var plate = Square(0, 0, 4);
            AssertPoint(1, 1, 0, (Point)plate.ProjectInputOnto(P(1, 1, 5), Vector.ZAxis())[0], 1e-9);
            var shadow = (Curve)plate.ProjectInputOnto(L(P(1, 1, 5), P(3, 2, 7)), Vector.ZAxis())[0];
            // The shadow runs from (1, 1) to (3, 2), so its length is √(4 + 1).
            Assert.Equal(Math.Sqrt(5), shadow.Length, Tol);
            Assert.Equal(16, ((Surface)plate.Repair()).Area, 1e-9);
        }
    }

    public class PolySurfaceTests : SurfaceTest
    {
        /// <summary>
        /// 2 × 2 square centred on the Z axis at height z.
        /// </summary>
        private static Rectangle Frame(double z) => Rectangle.ByWidthLength(Plane.ByOriginNormal(P(0, 0, z), Vector.ZAxis()), 2, 2);

        [Fact]
        public void LoftedTubesHaveAFaceForEachSideAndTwoOpenBoundaries()
        {
            var tube = PolySurface.ByLoft(new[] { Frame(0), Frame(1) });
            Assert.Equal(4, tube.SurfaceCount());
            Assert.Equal(4, tube.Surfaces().Length);
            // Each of the 4 sides is 2 × 1. The two open rims are squares of perimeter 8.
            Assert.Equal(8, tube.Area, Tol);
            Assert.Equal(12, tube.EdgeCount());
            Assert.Equal(8, tube.VertexCount());
            var open = tube.UnconnectedBoundaries();
            Assert.Equal(2, open.Length);
            Assert.All(open, b => Assert.Equal(8, b.Length, Tol));
            Assert.Single(tube.LocateSurfacesByPoint(P(0, 0, 0.5), Vector.XAxis()));
            // A line through the tube's middle crosses two opposite sides.
            Assert.Equal(2, tube.LocateSurfacesByLine(L(P(-2, 0, 0.5), P(2, 0, 0.5))).Length);

            var guide = NurbsCurve.ByPoints(new[] { P(1, 0, 0), P(1.5, 0, 1), P(1, 0, 2) });
            AssertPoint(1.5, 0, 1, PolySurface.ByLoft(new Curve[] { C(0, 1), C(2, 1) }, guide).PointAtParameter(0, 0.5), Tol);
            Assert.Equal(1, PolySurface.ByLoftGuides(new Curve[] { C(0, 1), C(2, 1) }, new Curve[] { guide }).SurfaceCount());
            var swept = PolySurface.BySweep(L(Point.Origin(), P(0, 0, 2)), new[] { L(P(1, 0), P(2, 0)), L(P(0, 1), P(0, 3)) });
            // The path is 2 high, and the profiles are 1 and 2 long, giving 2·1 + 2·2 = 6.
            Assert.Equal(6, swept.Area, Tol);
        }

        [Fact]
        public void JoinedFacesAreFilletedAndChamferedAlongTheirCommonEdge()
        {
            var wall = Surface.ByPerimeterPoints(new[] { P(0, 0), P(0, 0, 1), P(1, 0, 1), P(1, 0) });
            var corner = PolySurface.ByJoinedSurfaces(new[] { Square(0, 0, 1), wall });
            // The floor and the wall share one edge, so 4 + 4 − 1 = 7 edges and 4 + 4 − 2 = 6
            // vertices.
            Assert.Equal(7, corner.EdgeCount());
            Assert.Equal(6, corner.VertexCount());
            // The fold is the only edge whose midpoint is (0.5, 0, 0).
            var fold = corner.Edges.Where(e => e.CurveGeometry.PointAtParameter(0.5) is var m && Math.Abs(m.X - 0.5) + Math.Abs(m.Y) + Math.Abs(m.Z) < 1e-9).ToArray();
            Assert.Single(fold);
            var round = corner.Fillet(fold, 0.2);
            Assert.Equal(3, round.SurfaceCount());
            // Each face gives up a 0.2 strip, leaving 0.8 + 0.8. The quarter-round added across
            // the 1-long fold has area (π/2 · 0.2) · 1.
            Assert.Equal(1.6 + 0.1 * Math.PI, round.Area, 1e-5);
            Assert.Equal(1.6 + 0.2 * Math.Sqrt(2), corner.Chamfer(fold, 0.2).Area, 1e-9);
            // A chamfer of 2 is wider than either unit face.
            Assert.Throws<ArgumentException>(() => corner.Chamfer(fold, 2));
            var box = PolySurface.BySolid(Rectangle.ByWidthLength(2, 3).ExtrudeAsSolid(4));
            var post = box.Edges.Where(e => Math.Abs(e.CurveGeometry.Length - 4) < 1e-9).Take(1).ToArray();
            // Same fillet loss as on the solid box, r²(1 − π/4) per unit of the 4-long edge,
            // checked through the extracted solid.
            Assert.Equal(24 - (1 - Math.PI / 4) * 0.25 * 4, Assert.Single(box.Fillet(post, 0.5).ExtractSolids()).Volume, 1e-3);
        }
    }
}
