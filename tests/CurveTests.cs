/*
 * Exercises the geometry library's curve types (lines, arcs, circles, ellipses, helices, NURBS
 * curves, polycurves, polygons and rectangles) by building small shapes with known measurements
 * and checking queries, edits, conversions and refusals against hand-computed values. An abstract
 * base supplies point, distance and line helpers plus two reference curves, a quarter arc and a
 * parabola; every test class derives from it. Each test builds its own geometry, so tests share no
 * curve state. Two tests touch process-wide state, an info-message event and a unit-scale setting,
 * and restore it in a finally block.
 */
using Autodesk.DesignScript.Geometry;
using DynamoServices;

namespace Geometry.Tests
{
    /// <summary>
    /// Base for every curve test class, adding shorthand builders on top of the kernel test base so
    /// expected values can be written as plain coordinates.
    /// </summary>
    public abstract class CurveTest : KernelTest
    {
        /// <summary>
        /// z defaults to 0, so two-argument calls give points in the XY plane.
        /// </summary>
        protected static Point P(double x, double y, double z = 0) => Point.ByCoordinates(x, y, z);

        /// <summary>
        /// Distance as the length of the vector from a to b; tests use it to check a point against
        /// a radius or a target.
        /// </summary>
        protected static double Dist(Point a, Point b) => Vector.ByTwoPoints(a, b).Length;

        /// <summary>
        /// Builds a line as the single piece of a two-point PolyCurve and casts it; this relies on
        /// straight pieces coming back as Line, which LineTests checks.
        /// </summary>
        protected static Line LineOf(Point a, Point b) => (Line)PolyCurve.ByPoints(new[] { a, b }).Curves()[0];

        /// <summary>
        /// A quarter arc of radius 2 about the origin in XY, from (2, 0, 0) to (0, 2, 0).
        /// </summary>
        protected static Arc QuarterArc() => Arc.ByCenterPointRadiusAngle(Point.Origin(), 2, 0, 90, Vector.ZAxis());

        /// <summary>
        /// The quadratic Bezier (2t, 4t(1 - t), 0), turning clockwise; its length is sqrt(5) + asinh(2) / 2.
        /// </summary>
        protected static NurbsCurve Parabola() => NurbsCurve.ByControlPoints(new[] { P(0, 0), P(1, 2), P(2, 0) }, 2);
    }

    public class CurveQueryTests : CurveTest
    {
        [Fact]
        public void LineQueries()
        {
            // A 3-4-5 line, so length is 5, the unit tangent is (0.6, 0.8) and each 1 of length is
            // 0.2 of parameter.
            var line = LineOf(P(0, 0), P(3, 4));
            Assert.Equal(5, line.Length, Tol);
            Assert.False(line.IsClosed);
            Assert.True(line.IsPlanar);
            AssertPoint(0, 0, 0, line.StartPoint);
            AssertPoint(3, 4, 0, line.EndPoint);
            Assert.Equal(0, line.StartParameter());
            Assert.Equal(1, line.EndParameter());
            AssertPoint(1.5, 2, 0, line.PointAtParameter(0.5));
            AssertVector(0.6, 0.8, 0, line.TangentAtParameter(0.3));
            AssertPoint(1.5, 2, 0, line.PointAtSegmentLength(2.5));
            Assert.Equal(0.5, line.ParameterAtSegmentLength(2.5), Tol);
            Assert.Equal(1, line.SegmentLengthAtParameter(0.2), Tol);
            // The parameters are given high then low, and the expected 3 (0.6 of 5) shows the
            // length is taken regardless of order.
            Assert.Equal(3, line.SegmentLengthBetweenParameters(0.8, 0.2), Tol);
            // (6, 8, 1) lies past the end of the line, and the expected parameter is 1, the end,
            // not the projected 2.
            Assert.Equal(1, line.ParameterAtPoint(P(6, 8, 1)), Tol);
            // A chord of 1 forward from parameter 0 is one fifth of the 5-long line, so parameter
            // 0.2.
            Assert.Equal(0.2, line.ParameterAtChordLength(1, 0, true), 1e-9);
            // Starting at parameter 0.4, point (1.2, 1.6), and going back a chord of 1 reaches
            // parameter 0.2, point (0.6, 0.8).
            AssertPoint(0.6, 0.8, 0, line.PointAtChordLength(1, 0.4, false));
            // Dividing into 5 equal parts yields 4 points, so only the interior division points
            // are returned, not the ends.
            Assert.Equal(4, line.PointsAtEqualSegmentLength(5).Length);
            // Index 3 is the fourth interior point, at parameter 0.8: 0.8 × (3, 4) = (2.4, 3.2).
            AssertPoint(2.4, 3.2, 0, line.PointsAtEqualChordLength(5)[3]);
        }

        [Fact]
        public void ArcQueriesFollowItsCircle()
        {
            // Radius 2 over 90 degrees gives length 2 × π/2 = π; the midpoint at 45 degrees is
            // (√2, √2), which r holds.
            var arc = QuarterArc();
            double r = Math.Sqrt(2);
            Assert.Equal(Math.PI, arc.Length, Tol);
            Assert.True(arc.IsPlanar);
            AssertVector(0, 0, 1, arc.Normal);
            AssertPoint(r, r, 0, arc.PointAtParameter(0.5));
            AssertVector(0, 1, 0, arc.TangentAtParameter(0));
            // The curve normal points toward the centre, (-1, 0, 0) at (2, 0, 0); the true flag
            // flips it outward.
            AssertVector(-1, 0, 0, arc.NormalAtParameter(0));
            AssertVector(1, 0, 0, arc.NormalAtParameter(0, true));
            // At the start the frame's X axis follows the inward normal and its Z axis the tangent
            // (0, 1, 0).
            var cs = arc.CoordinateSystemAtParameter(0);
            AssertPoint(2, 0, 0, cs.Origin);
            AssertVector(-1, 0, 0, cs.XAxis);
            AssertVector(0, 1, 0, cs.ZAxis);
            // At parameter 1 the point is (0, 2, 0) and the tangent (-1, 0, 0); the horizontal
            // frame keeps that tangent as X and keeps Z vertical.
            var horizontal = arc.HorizontalFrameAtParameter(1);
            AssertVector(-1, 0, 0, horizontal.XAxis);
            AssertVector(0, 0, 1, horizontal.ZAxis);
            // The plane at a parameter sits on the curve point with the tangent as its normal.
            var plane = arc.PlaneAtParameter(1);
            AssertPoint(0, 2, 0, plane.Origin);
            AssertVector(-1, 0, 0, plane.Normal);
            AssertPoint(r, r, 0, arc.PointAtSegmentLength(Math.PI / 2));
            AssertPoint(r, r, 0, arc.CoordinateSystemAtSegmentLength(Math.PI / 2).Origin);
            // At half the length, 45 degrees, the tangent is (-√2/2, √2/2, 0), which becomes the
            // plane normal.
            AssertVector(-0.5 * r, 0.5 * r, 0, arc.PlaneAtSegmentLength(Math.PI / 2).Normal);
            AssertPoint(r, r, 0, arc.PointsAtEqualSegmentLength(2).Single());
            AssertPoint(r, r, 0, arc.PointsAtEqualChordLength(2).Single());
            Assert.Equal(Math.PI / 2, arc.SegmentLengthBetweenParameters(0.25, 0.75), Tol);
            // (5, 5, 3) is off the arc but lies at 45 degrees from the centre, so it maps to the
            // middle parameter 0.5.
            Assert.Equal(0.5, arc.ParameterAtPoint(P(5, 5, 3)), Tol);
            // π/2 is exactly the arc distance from the midpoint to either end, so both ends are
            // reachable; the test expects three points, the last being the end (0, 2, 0).
            var byLength = arc.PointsAtSegmentLengthFromPoint(P(r, r), Math.PI / 2);
            Assert.Equal(3, byLength.Length);
            AssertPoint(0, 2, 0, byLength[2]);
            // On a closed unit circle, steps of 2π/5 give 5 points, with no duplicate where the
            // loop meets itself.
            Assert.Equal(5, Circle.ByCenterPointRadius(Point.Origin(), 1).PointsAtSegmentLengthFromPoint(P(1, 0), 2 * Math.PI / 5).Length);
            // A chord of 2 on a radius-2 circle spans 60 degrees, landing at (1, √3); a second
            // chord of 60 degrees would pass the 90-degree end, so only two points come back.
            var byChord = arc.PointsAtChordLengthFromPoint(P(2, 0), 2);
            Assert.Equal(2, byChord.Length);
            AssertPoint(1, Math.Sqrt(3), 0, byChord[1]);
            // A chord spanning angle θ on radius R is 2R·sin(θ/2); for θ = π/4 that is 4·sin(π/8),
            // which reaches half of the 90 degrees, so parameter 0.5.
            Assert.Equal(0.5, arc.ParameterAtChordLength(2 * Math.Sin(Math.PI / 8) * 2, 0, true), Tol);
        }

        [Fact]
        public void NurbsQueriesSampleTheEvaluator()
        {
            var c = Parabola();
            // The closed-form arc length of this parabola, about 2.958, checks the sampled length.
            Assert.Equal(Math.Sqrt(5) + Math.Asinh(2) / 2, c.Length, Tol);
            // A degree-2 Bezier at t = 0.5 weights its control points 0.25, 0.5, 0.25, giving (1,
            // 1).
            AssertPoint(1, 1, 0, c.PointAtParameter(0.5));
            // The curve turns clockwise seen from +Z, so its plane normal is -Z.
            AssertVector(0, 0, -1, c.Normal);
            // The nearest curve point to (1, 5) is the apex (1, 1) by symmetry, at parameter 0.5.
            Assert.Equal(0.5, c.ParameterAtPoint(P(1, 5)), Tol);
            Assert.Equal(c.Length / 2, c.SegmentLengthAtParameter(0.5), Tol);
            AssertPoint(1, 1, 0, c.PointAtSegmentLength(c.Length / 2), Tol);
            // The last control point leaves the XY plane, so this cubic is not planar.
            Assert.False(NurbsCurve.ByControlPoints(new[] { P(0, 0), P(1, 0), P(1, 1), P(1, 1, 1) }, 3).IsPlanar);
        }

        [Fact]
        public void ParametersAndLengthsOutsideTheCurveAreRefused()
        {
            var arc = QuarterArc();
            // Parameters outside 0..1, lengths beyond π and chords longer than any chord of the
            // arc are each refused with ArgumentException.
            Assert.Throws<ArgumentException>(() => arc.PointAtParameter(1.5));
            Assert.Throws<ArgumentException>(() => arc.TrimByParameter(-0.1, 0.5));
            Assert.Throws<ArgumentException>(() => arc.PointAtSegmentLength(4));
            Assert.Throws<ArgumentException>(() => arc.PointAtChordLength(5, 0, true));
            // A non-planar curve has no single normal, and asking for one throws
            // InvalidOperationException rather than ArgumentException.
            Assert.Throws<InvalidOperationException>(() => NurbsCurve.ByControlPoints(new[] { P(0, 0), P(1, 0), P(1, 1), P(1, 1, 1) }, 3).Normal);
        }
    }

    public class CurveEditTests : CurveTest
    {
        [Fact]
        public void TrimsAndSplitsKeepTheCurvesKind()
        {
            var arc = QuarterArc();
            // Reversing keeps the Arc type and swaps the ends.
            var back = (Arc)arc.Reverse();
            AssertPoint(0, 2, 0, back.StartPoint);
            AssertPoint(2, 0, 0, back.EndPoint);
            // Trimming by start parameter keeps the half after 0.5, which still ends at (0, 2, 0);
            // trimming by end parameter keeps the half before it.
            Assert.Equal(Math.PI / 2, ((Arc)arc.TrimByStartParameter(0.5)).Length, Tol);
            AssertPoint(0, 2, 0, arc.TrimByStartParameter(0.5).EndPoint);
            AssertPoint(2, 0, 0, arc.TrimByEndParameter(0.5).StartPoint);
            Assert.Equal(Math.PI / 2, arc.TrimByParameter(0.25, 0.75).Length, Tol);
            // Trimming the interior removes the middle half and leaves the two outer quarters, the
            // second still ending at the arc's end.
            var outer = arc.TrimInteriorByParameter(0.25, 0.75);
            Assert.Equal(2, outer.Length);
            AssertPoint(0, 2, 0, outer[1].EndPoint);
            // Parameters are given unsorted; the expected lengths π/4 then π/2 show they are
            // sorted before splitting into three pieces.
            var split = arc.SplitByParameter(new[] { 0.75, 0.25 });
            Assert.Equal(3, split.Length);
            Assert.Equal(Math.PI / 4, split[0].Length, Tol);
            Assert.Equal(Math.PI / 2, split[1].Length, Tol);
            // Splitting at the midpoint leaves a first piece of half the length, π/2.
            var byPoints = arc.SplitByPoints(new[] { P(Math.Sqrt(2), Math.Sqrt(2)) });
            Assert.Equal(Math.PI / 2, byPoints[0].Length, Tol);
            var line = LineOf(P(0, 0), P(10, 0));
            // Parameters 0.2, 0.4 and 0.6 cut the 10-long line at x = 2, 4 and 6; with true the
            // test expects one piece starting at x = 4, with false a first piece starting at x =
            // 2.
            var odd = line.TrimSegmentsByParameter(new[] { 0.2, 0.4, 0.6 }, true);
            AssertPoint(4, 0, 0, odd.Single().StartPoint);
            AssertPoint(2, 0, 0, line.TrimSegmentsByParameter(new[] { 0.2, 0.4, 0.6 }, false)[0].StartPoint);
#pragma warning disable CS0618
            // CS0618 is suppressed because these overloads are marked obsolete; the shorter
            // overload is expected to give one piece ending at x = 6, and the line's offset by 1
            // stays a Line moved to y = -1.
            AssertPoint(6, 0, 0, line.TrimSegmentsByParameter(new[] { 0.2, 0.4, 0.6 }).Single().EndPoint);
            Assert.IsType<Line>(line.Offset(1));
            AssertPoint(0, -1, 0, line.Offset(1).StartPoint);
#pragma warning restore CS0618
            // Unlike the length query above, trimming refuses a start parameter greater than the
            // end parameter.
            Assert.Throws<ArgumentException>(() => line.TrimByParameter(0.6, 0.2));
        }

        [Fact]
        public void OffsetsPullsAndExtensions()
        {
            var arc = QuarterArc();
            // With no normal given, a positive offset widens the radius-2 arc to 3; passing the -Z
            // normal turns the same kind of offset inward, 2 - 0.5 = 1.5.
            var wider = (Arc)arc.OffsetMany(1, null).Single();
            Assert.Equal(3, wider.Radius, Tol);
            var narrower = (Arc)arc.OffsetMany(0.5, Vector.ByCoordinates(0, 0, -1)).Single();
            Assert.Equal(1.5, narrower.Radius, Tol);
            var nurbsOffset = Parabola().OffsetMany(0.1, null).Single();
            // The offset parabola's midpoint lies 0.1 from the apex (1, 1).
            Assert.Equal(0.1, Dist(nurbsOffset.PointAtParameter(0.5), P(1, 1)), Tol);

            // Pulling onto XY drops z, so (1, 1, 3) lands at (1, 1, 0) and the result stays a
            // Line.
            var slanted = LineOf(P(0, 0, 1), P(1, 1, 3));
            var pulled = slanted.PullOntoPlane(Plane.XY());
            Assert.IsType<Line>(pulled);
            AssertPoint(1, 1, 0, pulled.EndPoint);
            // The plane normal (1, 0, 1) tilts 45 degrees about Y, so the circle's x extent
            // shrinks by cos 45° = √0.5, the value asserted for the major axis, and the result is
            // an Ellipse.
            var tilted = Circle.ByCenterPointRadius(Point.Origin(), 1).PullOntoPlane(Plane.ByOriginNormal(Point.Origin(), Vector.ByCoordinates(1, 0, 1)));
            Assert.IsType<Ellipse>(tilted);
            Assert.Equal(Math.Sqrt(0.5), ((Ellipse)tilted).MajorAxis.Length, 1e-9);

            var line = LineOf(P(0, 0), P(3, 4));
            // Extending by 1 along the 3-4-5 line gives length 6; at the start it moves back along
            // the unit tangent to (-0.6, -0.8).
            Assert.Equal(6, ((Line)line.ExtendEnd(1)).Length, Tol);
            AssertPoint(-0.6, -0.8, 0, line.ExtendStart(1).StartPoint);
            // The pick point (3, 3) is 1 from the end (3, 4) and about 4.24 from the start, so the
            // end is extended, to (3.6, 4.8).
            AssertPoint(3.6, 4.8, 0, line.Extend(1, P(3, 3)).EndPoint);
            // On radius 2, an extra length of π adds 90 degrees, giving a 180-degree sweep.
            var longer = (Arc)arc.ExtendEnd(Math.PI);
            Assert.Equal(180, longer.SweepAngle, Tol);
            Assert.Equal(Parabola().Length + 0.5, Parabola().ExtendStart(0.5).Length, Tol);
            // A closed circle has no end to extend, so this throws InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => Circle.ByCenterPointRadius(Point.Origin(), 1).ExtendEnd(1));
        }

        [Fact]
        public void ConversionsApproximateTheCurve()
        {
            var c = Parabola();
            // The arc-and-line approximation must start and end where the parabola does and match
            // its length within 1e-3; a line gives back a single Line and a circle keeps its 2π
            // length.
            var pieces = c.ApproximateWithArcAndLineSegments();
            Assert.All(pieces, p => Assert.True(p is Arc || p is Line));
            AssertPoint(0, 0, 0, pieces[0].StartPoint);
            AssertPoint(2, 0, 0, pieces.Last().EndPoint);
            Assert.Equal(c.Length, pieces.Sum(p => p.Length), 1e-3);
            Assert.IsType<Line>(LineOf(P(0, 0), P(1, 1)).ApproximateWithArcAndLineSegments().Single());
            Assert.Equal(2 * Math.PI, Circle.ByCenterPointRadius(Point.Origin(), 1).ApproximateWithArcAndLineSegments().Sum(p => p.Length), 1e-3);

            // Converting the arc to NURBS keeps its length π and radius 2 within 1e-5, and a line
            // becomes a degree-1 NURBS curve.
            var nurbs = QuarterArc().ToNurbsCurve();
            Assert.Equal(Math.PI, nurbs.Length, 1e-5);
            Assert.Equal(2, Dist(nurbs.PointAtParameter(0.3), Point.Origin()), 1e-5);
            Assert.Equal(1, LineOf(P(0, 0), P(1, 1)).ToNurbsCurve().Degree);

            // The third point is 0.0001 off the straight line, under the 0.001 tolerance, so the
            // curve simplifies to a Line; a NURBS arc gives back an Arc, while a 1e-12 tolerance
            // leaves the parabola as NURBS.
            Assert.IsType<Line>(NurbsCurve.ByPoints(new[] { P(0, 0), P(1, 1), P(2, 2.0001), P(3, 3) }).Simplify(0.001));
            Assert.IsType<Arc>(QuarterArc().ToNurbsCurve().Simplify(0.001));
            Assert.IsType<NurbsCurve>(c.Simplify(1e-12));
        }

        [Fact]
        public void JoinAndBlendConnectCurves()
        {
            var a = LineOf(P(0, 0), P(1, 0));
            // The extra curves are out of order and one runs backwards; the join still finds the
            // chain (1, 0) → (2, 1) → (1, 1), three curves ending at (1, 1), while a disjoint line
            // throws.
            var joined = a.Join(new Curve[] { LineOf(P(2, 1), P(1, 1)), LineOf(P(1, 0), P(2, 1)) });
            Assert.Equal(3, joined.NumberOfCurves);
            AssertPoint(1, 1, 0, joined.EndPoint);
            Assert.Throws<InvalidOperationException>(() => a.Join(new Curve[] { LineOf(P(5, 5), P(6, 6)) }));

            var b = LineOf(P(3, 1), P(4, 1));
            // The blend runs from the end of a at (1, 0) to the start of b at (3, 1) and meets
            // both with their +X tangent.
            var blend = Curve.ByBlendBetweenCurves(a, b);
            AssertPoint(1, 0, 0, blend.StartPoint);
            AssertPoint(3, 1, 0, blend.EndPoint);
            AssertVector(1, 0, 0, blend.TangentAtParameter(0));
            AssertVector(1, 0, 0, blend.TangentAtParameter(1));
            // The arc ends at (0, 2, 0) heading -X with its inward normal (0, -1, 0); the test
            // expects the blend to start with that tangent and, within 1e-3, that normal.
            var g2 = Curve.ByBlendBetweenCurves(QuarterArc(), b, true, false, true);
            AssertVector(-1, 0, 0, g2.TangentAtParameter(0));
            AssertVector(0, -1, 0, g2.NormalAtParameter(0, false), 1e-3);
        }
    }

    public class ArcAndCircleTests : CurveTest
    {
        [Fact]
        public void ArcsAreMadeEveryWay()
        {
            // These three points lie on the unit circle about the origin, giving a 180-degree arc
            // starting at angle 0.
            var three = Arc.ByThreePoints(P(1, 0), P(0, 1), P(-1, 0));
            AssertPoint(0, 0, 0, three.CenterPoint);
            Assert.Equal(1, three.Radius, Tol);
            Assert.Equal(180, three.SweepAngle, 1e-9);
            Assert.Equal(0, three.StartAngle, 1e-9);
            Assert.Equal("Arc(Normal = Vector(X = 0.000000, Y = 0.000000, Z = 1.000000, Length = 1.000000), CenterPoint = Point(X = 0.000000, Y = 0.000000, Z = 0.000000), Radius = 1.000000, StartAngle = 0.000000, SweepAngle = 180.000000)", three.ToString());
            // Collinear points define no arc and throw ArgumentException.
            Assert.Throws<ArgumentException>(() => Arc.ByThreePoints(P(0, 0), P(1, 1), P(2, 2)));

            // From 90 degrees round to 0 degrees counterclockwise is 270 degrees, ending at angle
            // 0, that is (1 + 2, 1).
            var angles = Arc.ByCenterPointRadiusAngle(P(1, 1), 2, 90, 0, Vector.ZAxis());
            Assert.Equal(270, angles.SweepAngle, 1e-9);
            AssertPoint(3, 1, 0, angles.EndPoint);
            // A negative sweep turns clockwise, from (0, 2) to (2, 0).
            var swept = Arc.ByCenterPointStartPointSweepAngle(Point.Origin(), P(0, 2), -90, Vector.ZAxis());
            AssertPoint(2, 0, 0, swept.EndPoint);
            // From (0, 3) to (3, 0) the expected sweep is 90 degrees, the shorter way round,
            // rather than 270.
            var toEnd = Arc.ByCenterPointStartPointEndPoint(Point.Origin(), P(0, 3), P(3, 0));
            Assert.Equal(90, toEnd.SweepAngle, 1e-9);
            AssertPoint(3, 0, 0, toEnd.EndPoint);

            // The corner is at the origin between a line from -X and a line going +Y; a radius-1
            // fillet centres at (-1, 1) and turns 90 degrees.
            var fillet = Arc.ByFillet(LineOf(P(-5, 0), P(0, 0)), LineOf(P(0, 0), P(0, 5)), 1);
            AssertPoint(-1, 1, 0, fillet.CenterPoint, Tol);
            Assert.Equal(1, fillet.Radius, Tol);
            Assert.Equal(90, fillet.SweepAngle, 1e-4);
            // A circle tangent to x = 0, x = 4 and y = 4 has radius 2 and centre (2, 2), 2 from
            // each line.
            var touching = Arc.ByFilletTangentToCurve(LineOf(P(0, -5), P(0, 5)), LineOf(P(-5, 4), P(5, 4)), LineOf(P(4, -5), P(4, 5)));
            AssertPoint(2, 2, 0, touching.CenterPoint, Tol);
            Assert.Equal(2, touching.Radius, Tol);

            // The points are within 0.001 of a radius-3 circle about the origin; the fitted arc
            // starts at the first point.
            var fit = Arc.ByBestFitThroughPoints(new[] { P(3, 0), P(0, 3), P(-3, 0.001), P(0.001, -3) });
            Assert.Equal(3, fit.Radius, 1e-3);
            AssertPoint(3, 0, 0, fit.StartPoint, 1e-3);
            // Leaving (0, 0) along +Y and arriving at (4, 0) along -Y is a half circle about (2,
            // 0), returned as two arcs meeting at the top (2, 2).
            var biarc = Arc.ByStartEndAndTangencies(P(0, 0), Vector.YAxis(), P(4, 0), Vector.ByCoordinates(0, -1, 0));
            Assert.Equal(2, biarc.Length);
            AssertPoint(2, 2, 0, biarc[0].EndPoint, 1e-9);
            AssertPoint(4, 0, 0, biarc[1].EndPoint, 1e-9);
            // Leaving (0, 0) along +X and reaching (2, 2) puts the centre at (0, 2) with radius 2
            // and a 90-degree turn.
            var tangent = Arc.ByStartPointEndPointStartTangent(P(0, 0), P(2, 2), Vector.XAxis());
            AssertPoint(0, 2, 0, tangent.CenterPoint);
            Assert.Equal(90, tangent.SweepAngle, 1e-9);
        }

        [Fact]
        public void CirclesAreMadeEveryWay()
        {
            // Radius 3 gives circumference 6π; ToString prints each value with six decimals.
            var c = Circle.ByCenterPointRadius(P(1, 2), 3);
            Assert.True(c.IsClosed);
            Assert.Equal(6 * Math.PI, c.Length, Tol);
            AssertPoint(1, 2, 0, c.CenterPoint);
            Assert.Equal(3, c.Radius);
            Assert.Equal("Circle(Normal = Vector(X = 0.000000, Y = 0.000000, Z = 1.000000, Length = 1.000000), CenterPoint = Point(X = 1.000000, Y = 2.000000, Z = 0.000000), Radius = 3.000000)", c.ToString());
            AssertVector(1, 0, 0, Circle.ByCenterPointRadiusNormal(Point.Origin(), 1, Vector.XAxis()).Normal);
            // A quarter of the way round a radius-2 circle on the XZ plane lands at (0, 0, 2).
            AssertPoint(0, 0, 2, Circle.ByPlaneRadius(Plane.XZ(), 2).PointAtParameter(0.25), 1e-9);
            var three = Circle.ByThreePoints(P(2, 0), P(0, 2), P(-2, 0));
            AssertPoint(0, 0, 0, three.CenterPoint);
            AssertPoint(2, 0, 0, three.StartPoint);
            // All four points are exactly 4 from (1, 1), so the best fit recovers that circle
            // within 1e-9.
            var fit = Circle.ByBestFitThroughPoints(new[] { P(5, 1), P(1, 5), P(-3, 1), P(1, -3) });
            AssertPoint(1, 1, 0, fit.CenterPoint, 1e-9);
            Assert.Equal(4, fit.Radius, 1e-9);
            Assert.IsType<Circle>(c.Reverse());
            // A zero radius and three collinear points are both refused with ArgumentException.
            Assert.Throws<ArgumentException>(() => Circle.ByCenterPointRadius(Point.Origin(), 0));
            Assert.Throws<ArgumentException>(() => Circle.ByThreePoints(P(0, 0), P(1, 0), P(3, 0)));
        }
    }

    public class EllipseAndHelixTests : CurveTest
    {
        [Fact]
        public void EllipsesAndEllipticalArcs()
        {
            // With radii 2 and 1, Ramanujan's perimeter approximation π(3(a + b) - √((3a + b)(a +
            // 3b))) gives π(9 - √35); the 1e-3 tolerance allows for the approximation.
            var e = Ellipse.ByOriginRadii(P(1, 1), 2, 1);
            Assert.Equal(Math.PI * (9 - Math.Sqrt(35)), e.Length, 1e-3);
            Assert.True(e.IsClosed);
            AssertPoint(1, 1, 0, e.CenterPoint);
            // The axes are vectors whose lengths are the radii; a quarter of the parameter lands
            // on the minor axis end, (1, 1 + 1).
            AssertVector(2, 0, 0, e.MajorAxis);
            AssertVector(0, 1, 0, e.MinorAxis);
            AssertPoint(1, 2, 0, e.PointAtParameter(0.25));
            Assert.StartsWith("Ellipse(Normal = Vector(X = 0.000000, Y = 0.000000, Z = 1.000000", e.ToString());
            AssertPoint(0, 3, 0, Ellipse.ByOriginVectors(Point.Origin(), Vector.XAxis(), Vector.ByCoordinates(0, 3, 0)).PointAtParameter(0.25));
            // Rotating 90 degrees about Z turns the system's X axis to +Y, so the major axis of
            // radius 4 becomes (0, 4, 0).
            var cs = CoordinateSystem.ByOrigin(0, 0, 5).Rotate(Point.Origin(), Vector.ZAxis(), 90);
            AssertVector(0, 4, 0, Ellipse.ByCoordinateSystemRadii(cs, 4, 1).MajorAxis);
            AssertVector(0, 0, 1, Ellipse.ByPlaneRadii(Plane.XZ(), 2, 1).MinorAxis);
            Assert.Throws<ArgumentException>(() => Ellipse.ByOriginRadii(Point.Origin(), 1, 0));

            // A 0 to 90 degree arc of the same radii is a quarter of the full ellipse, so its
            // length is a quarter of e's by symmetry.
            var arc = EllipseArc.ByPlaneRadiiAngles(Plane.XY(), 2, 1, 0, 90);
            AssertPoint(2, 0, 0, arc.StartPoint);
            AssertPoint(0, 1, 0, arc.EndPoint);
            Assert.Equal(e.Length / 4, arc.Length, 1e-3);
            Assert.Equal(90, arc.SweepAngle, 1e-9);
            Assert.Equal(0, arc.StartAngle);
            AssertVector(0, 0, 1, arc.Plane.Normal);
            AssertVector(2, 0, 0, arc.MajorAxis);
            AssertVector(0, 1, 0, arc.MinorAxis);
            AssertPoint(0, 0, 0, arc.CenterPoint);
            Assert.Contains("SweepAngle = 90.000000", arc.ToString());
            // Trimming a full ellipse yields an EllipseArc.
            Assert.IsType<EllipseArc>(e.TrimByParameter(0, 0.5));
        }

        [Fact]
        public void HelicesRiseByTheirPitch()
        {
            // Pitch 2 over 720 degrees is two turns, rising 4, so it ends above its start at (1,
            // 0, 4); a quarter of the parameter is half a turn and a rise of 1, (-1, 0, 1).
            var h = Helix.ByAxis(Point.Origin(), Vector.ZAxis(), P(1, 0), 2, 720);
            AssertPoint(1, 0, 4, h.EndPoint, 1e-9);
            AssertPoint(-1, 0, 1, h.PointAtParameter(0.25), 1e-9);
            // One turn unrolls to a right triangle with legs 2π and 2, so each turn is √(4π² + 4)
            // and two turns double it.
            Assert.Equal(2 * Math.Sqrt(4 * Math.PI * Math.PI + 4), h.Length, Tol);
            // Angle is reported in radians, 4π for the 720 degrees given, as ToString also shows.
            Assert.Equal(4 * Math.PI, h.Angle, 1e-9);
            Assert.Equal(2, h.Pitch);
            Assert.Equal(1, h.Radius, Tol);
            AssertVector(0, 0, 1, h.AxisDirection);
            AssertPoint(0, 0, 0, h.AxisPoint);
            Assert.False(h.IsPlanar);
            Assert.StartsWith("Helix(Angle = 12.566371, Pitch = 2.000000, Radius = 1.000000", h.ToString());
            // A start point on the axis gives zero radius and is refused.
            Assert.Throws<ArgumentException>(() => Helix.ByAxis(Point.Origin(), Vector.ZAxis(), P(0, 0, 3), 1, 360));
        }
    }

    public class NurbsCurveTests : CurveTest
    {
        [Fact]
        public void NurbsCurvesAreMadeFromPointsWeightsAndKnots()
        {
            var pts = new[] { P(0, 0), P(1, 2), P(3, 1), P(4, 3), P(6, 0) };
            // Interpolation passes through every given point, checked by mapping each point to its
            // parameter and back.
            var through = NurbsCurve.ByPoints(pts);
            Assert.Equal(3, through.Degree);
            Assert.All(pts, p => Assert.Equal(0, Dist(through.PointAtParameter(through.ParameterAtPoint(p)), p), Tol));
            Assert.Equal(2, NurbsCurve.ByPoints(pts, 2).Degree);
            // The closed interpolant is periodic and still passes through each point.
            var closed = NurbsCurve.ByPoints(pts, true);
            Assert.True(closed.IsClosed);
            Assert.True(closed.IsPeriodic);
            Assert.All(pts, p => Assert.Equal(0, Dist(closed.PointAtParameter(closed.ParameterAtPoint(p)), p), Tol));
            // The end tangents are held at +Y at the start and +X at the end while the curve still
            // passes through (3, 1).
            var tangents = NurbsCurve.ByPointsTangents(pts, Vector.YAxis(), Vector.XAxis());
            AssertVector(0, 1, 0, tangents.TangentAtParameter(0), Tol);
            AssertVector(1, 0, 0, tangents.TangentAtParameter(1), Tol);
            AssertPoint(3, 1, 0, tangents.PointAtParameter(tangents.ParameterAtPoint(P(3, 1))), Tol);

            var control = NurbsCurve.ByControlPoints(pts);
            Assert.Equal(3, control.Degree);
            Assert.False(control.IsRational);
            // Five control points at degree 3 need 5 + 3 + 1 = 9 knots; the clamped vector repeats
            // 0 and 1 four times and places one interior knot at 0.5, so the curve ends on its
            // last control point.
            Assert.Equal(new[] { 0, 0, 0, 0, 0.5, 1, 1, 1, 1 }, control.Knots());
            AssertPoint(6, 0, 0, control.EndPoint);
            // At degree 1 the curve is the control polygon: three segments of √5 and one of √13.
            Assert.Equal(3 * Math.Sqrt(5) + Math.Sqrt(13), NurbsCurve.ByControlPoints(pts, 1).Length, 1e-9);
            var loop = NurbsCurve.ByControlPoints(pts, 3, true);
            Assert.True(loop.IsClosed && loop.IsPeriodic);

            double w = Math.Sqrt(0.5);
            // A weight of √0.5, cos 45°, on the corner control point makes this degree-2 rational
            // curve an exact quarter of the unit circle, so every sampled point is 1 from the
            // origin.
            var quarter = NurbsCurve.ByControlPointsWeightsKnots(new[] { P(1, 0), P(1, 1), P(0, 1) }, new[] { 1, w, 1 }, new double[] { 0, 0, 0, 1, 1, 1 }, 2);
            Assert.True(quarter.IsRational);
            Assert.All(new[] { 0.1, 0.37, 0.5, 0.9 }, t => Assert.Equal(1, Dist(quarter.PointAtParameter(t), Point.Origin()), 1e-9));
            Assert.Equal(Math.PI / 2, quarter.Length, Tol);
            Assert.Equal(new[] { 1, w, 1 }, quarter.Weights());
            AssertPoint(1, 1, 0, quarter.ControlPoints()[1]);
            Assert.Equal("NurbsCurve(Degree = 2)", quarter.ToString());
            Assert.IsType<NurbsCurve>(quarter.TrimByParameter(0.2, 0.7));
            // Trimming keeps the NURBS type and the trimmed piece still lies on the unit circle.
            Assert.Equal(1, Dist(quarter.TrimByParameter(0.2, 0.7).PointAtParameter(0.5), Point.Origin()), 1e-9);
            AssertPoint(0, 1, 0, quarter.Reverse().StartPoint);
        }

        [Fact]
        public void NurbsCurvesNeedEnoughPointsForTheirDegree()
        {
            var two = new[] { P(0, 0), P(1, 1) };
            // Two points cannot carry a degree-3 curve; a degree-1 curve on two points needs four
            // knots, so three is refused, and a negative weight is refused too.
            Assert.Throws<ArgumentException>(() => NurbsCurve.ByControlPoints(two, 3));
            Assert.Throws<ArgumentException>(() => NurbsCurve.ByPoints(two, 3));
            Assert.Throws<ArgumentException>(() => NurbsCurve.ByControlPointsWeightsKnots(two, new[] { 1.0, 1 }, new double[] { 0, 0, 1 }, 1));
            Assert.Throws<ArgumentException>(() => NurbsCurve.ByControlPointsWeightsKnots(two, new[] { 1.0, -1 }, new double[] { 0, 0, 1, 1 }, 1));
        }
    }

    public class PolyCurveTests : CurveTest
    {
        /// <summary>
        /// An expression-bodied property, so each read builds a fresh array for the 2 × 2 square
        /// chain.
        /// </summary>
        private static Point[] Square => new[] { P(0, 0), P(2, 0), P(2, 2), P(0, 2) };

        /// <summary>
        /// Collects the info messages logged while act runs; the handler is removed in finally so
        /// that a failing action leaves nothing attached to the shared static event.
        /// </summary>
        private static List<string> Heard(Action act)
        {
            var heard = new List<string>();
            Action<string> handler = heard.Add;
            LogWarningMessageEvents.LogInfoMessage += handler;
            try { act(); }
            finally { LogWarningMessageEvents.LogInfoMessage -= handler; }
            return heard;
        }

        [Fact]
        public void PolyCurvesAreJoinedGroupedAndBuiltAndTellTheHost()
        {
            // The three lines are out of order, one runs backwards, and the last ends 0.0005 from
            // (2, 2), so they join at tolerance 0.001 but not at 0.0001.
            var lines = new Curve[] { LineOf(P(2, 2), P(2, 0)), LineOf(P(0, 0), P(2, 0)), LineOf(P(0, 2), P(2, 2.0005)) };
            PolyCurve joined = null;
            // Joining logs exactly one info message about PolyCurves having no direction.
            var heard = Heard(() => joined = PolyCurve.ByJoinedCurves(lines, 0.001, false, 0));
            Assert.Contains("PolyCurves do not have a direction", heard.Single());
            Assert.Equal(3, joined.NumberOfCurves);
            Assert.Equal("PolyCurve(NumberOfCurves = 3)", joined.ToString());
            // A three-segment open chain has four vertices.
            Assert.Equal(4, joined.Points.Length);
            Assert.Throws<InvalidOperationException>(() => PolyCurve.ByJoinedCurves(lines, 0.0001, false, 0));
            // With healing on, the gap is closed so that consecutive curves meet exactly.
            var healed = PolyCurve.ByJoinedCurves(lines, 0.001, true, 0);
            Assert.Equal(0, Dist(healed.Curves()[1].EndPoint, healed.Curves()[2].StartPoint), 1e-9);
#pragma warning disable CS0618
            Assert.Single(Heard(() => Assert.Equal(3, PolyCurve.ByJoinedCurves(lines, 0.001).NumberOfCurves)));
            // At tolerance 0.0001 the gap splits the lines into two groups; at 0.001 the chain is
            // one group and the detached line another.
            Assert.Equal(2, PolyCurve.ByGroupedCurves(lines, 0.0001).Length);
            var thick = PolyCurve.ByThickeningCurve(LineOf(P(0, 0), P(4, 0)), 1, Vector.ZAxis());
#pragma warning restore CS0618
            Assert.Equal(2, PolyCurve.ByGroupedCurves(lines.Append(LineOf(P(5, 5), P(6, 5))), 0.001, false, 0).Length);
            Assert.True(thick.IsClosed);
            // Thickening the 4-long line by 1 gives a closed outline of 4 + 4 + 1 + 1 = 10.
            Assert.Equal(10, thick.Length, Tol);
            // The ribbon round the arc has four pieces, the second ending at (0, 2.5, 0), 0.5
            // beyond the arc's end (0, 2, 0).
            var ribbon = PolyCurve.ByThickeningCurveNormal(QuarterArc(), 0.5, null);
            Assert.Equal(4, ribbon.NumberOfCurves);
            AssertPoint(0, 2.5, 0, ribbon.Curves()[1].EndPoint);

            var open = PolyCurve.ByPoints(Square);
            Assert.False(open.IsClosed);
            Assert.True(PolyCurve.ByPoints(Square, true).IsClosed);
            // With true, indexing counts from the end, so index 0 is the last segment ending at
            // (0, 2, 0); index 3 is past the three segments and throws.
            AssertPoint(0, 2, 0, open.CurveAtIndex(0, true).EndPoint);
            AssertPoint(2, 0, 0, open.CurveAtIndex(1).StartPoint);
            Assert.Throws<ArgumentException>(() => open.CurveAtIndex(3));
            var basePlane = open.BasePlane();
            AssertVector(0, 0, 1, basePlane.Normal);
            Assert.Equal(0, basePlane.Origin.Z, Tol);
        }

        [Fact]
        public void PolyCurvesAreExtendedAndClosed()
        {
            var open = PolyCurve.ByPoints(Square);
            // The chain ends at (0, 2) heading -X; a length-π/2 arc of radius 1 turns 90 degrees
            // and ends at (-1, 1), adding a fourth piece.
            var arcAtEnd = open.ExtendWithArc(Math.PI / 2, 1, false);
            Assert.Equal(4, arcAtEnd.NumberOfCurves);
            AssertPoint(-1, 1, 0, arcAtEnd.EndPoint);
            AssertPoint(-1, -1, 0, open.ExtendWithArc(Math.PI / 2, 1, true).StartPoint);
            // The ellipse extension adds exactly 1 to the length at either end; at the end its
            // first tangent continues the chain's -X direction.
            var ellipse = open.ExtendWithEllipse(1, 2, 1, 0.25, true);
            Assert.Equal(open.Length + 1, ellipse.Length, Tol);
            Assert.IsType<EllipseArc>(ellipse.Curves().Last());
            AssertVector(-1, 0, 0, ellipse.Curves().Last().TangentAtParameter(0), Tol);
            Assert.Equal(open.Length + 1, open.ExtendWithEllipse(1, 2, 1, 0, false).Length, Tol);

            // Closing the open chain of length 6 adds the 2-long side for 8; closing an already
            // closed curve adds nothing.
            var closed = open.CloseWithLine();
            Assert.True(closed.IsClosed);
            Assert.Equal(8, closed.Length, Tol);
            Assert.Equal(4, closed.CloseWithLine().NumberOfCurves);
            // Closing a single 4-long segment with tangent arcs of radius 1 makes a stadium: two
            // 4-long lines and two semicircles, 8 + 2π.
            var rounded = PolyCurve.ByPoints(new[] { P(0, 0), P(4, 0) }).CloseWithLineAndTangentArcs(1, 1);
            Assert.True(rounded.IsClosed);
            Assert.Equal(4, rounded.NumberOfCurves);
            Assert.Equal(8 + 2 * Math.PI, rounded.Length, Tol);
        }

        [Fact]
        public void PolyCurvesAreOffsetFilletedAndHealed()
        {
            var closed = PolyCurve.ByPoints(Square, true);
            // A sharp offset of 1 grows the 2 × 2 square to 4 × 4, perimeter 16; rounded corners
            // give four sides of 2 plus four quarter circles of radius 1, 8 + 2π over 8 pieces.
            var outset = closed.OffsetMany(1, false, null).Single();
            Assert.Equal(16, outset.Length, 1e-9);
            var round = (PolyCurve)closed.OffsetMany(1, true, null).Single();
            Assert.Equal(8, round.NumberOfCurves);
            Assert.Equal(8 + 2 * Math.PI, round.Length, 1e-9);
#pragma warning disable CS0618
            // The negative offset of 0.5 gives a 1 × 1 square of perimeter 4.
            Assert.Equal(4, closed.Offset(-0.5, false).Length, 1e-9);
#pragma warning restore CS0618

            // Each radius-0.5 fillet removes 0.5 from both adjoining sides and adds a quarter
            // circle of π/4, so 8 - 4 + π over eight pieces.
            var filleted = closed.Fillet(0.5);
            Assert.Equal(8, filleted.NumberOfCurves);
            Assert.Equal(8 - 4 + Math.PI, filleted.Length, 1e-9);
            Assert.Equal(4, closed.Fillet(0.5, false).NumberOfCurves);
            // A radius of 1.5 would need 3 of each 2-long side, so it is refused.
            Assert.Throws<ArgumentException>(() => closed.Fillet(1.5));

            // The second line starts 0.0005 off in both x and y, within the 0.001 join tolerance.
            var gappy = PolyCurve.ByJoinedCurves(new Curve[] { LineOf(P(0, 0), P(1, 0)), LineOf(P(1.0005, 0.0005), P(1, 1)) }, 0.001, false, 0);
            var healed = gappy.Heal();
            // Heal makes the first curve's end and the second curve's start the same point,
            // expected at (1.0005, 0, 0).
            AssertPoint(1.0005, 0, 0, healed.Curves()[1].StartPoint, Tol);
            Assert.Equal(healed.Curves()[0].EndPoint, healed.Curves()[1].StartPoint);
            // With 0.25 a third piece bridges the gap, starting along the first line's +X
            // direction.
            var smooth = gappy.Heal(0.25);
            Assert.Equal(3, smooth.NumberOfCurves);
            AssertVector(1, 0, 0, smooth.Curves()[1].TangentAtParameter(0), Tol);
        }
    }

    public class PolygonTests : CurveTest
    {
        [Fact]
        public void PolygonsAreQueried()
        {
            // A concave pentagon with a notch down to (2, 1); its centre is the mean of the
            // corners, ((0 + 4 + 4 + 2 + 0)/5, (0 + 0 + 2 + 1 + 2)/5) = (2, 1).
            var p = Polygon.ByPoints(new[] { P(0, 0), P(4, 0), P(4, 2), P(2, 1), P(0, 2) });
            Assert.True(p.IsClosed);
            Assert.Equal("Polygon", p.ToString());
            Assert.Equal(5, p.Corners().Length);
#pragma warning disable CS0618
            AssertPoint(2, 1, 0, p.Points[3]);
#pragma warning restore CS0618
            AssertPoint(2, 1, 0, p.Center());
            Assert.Equal(0, p.PlaneDeviation, Tol);
            Assert.True(p.ContainmentTest(P(1, 1)));
            // (4, 1) lies on the right edge and counts as inside; (2, 1.5) sits above the notch
            // vertex, outside.
            Assert.True(p.ContainmentTest(P(4, 1)));
            Assert.False(p.ContainmentTest(P(2, 1.5)));
            Assert.Empty(p.SelfIntersections());
            // The edges (0, 0)–(2, 2) and (2, 0)–(0, 2) cross at (1, 1).
            var bowTie = Polygon.ByPoints(new[] { P(0, 0), P(2, 2), P(2, 0), P(0, 2) });
            AssertPoint(1, 1, 0, bowTie.SelfIntersections().Single());
            // Corners alternate between z = 0 and z = 0.5, so the best plane z = 0.25 leaves each
            // corner 0.25 away.
            Assert.Equal(0.25, Polygon.ByPoints(new[] { P(0, 0), P(1, 0, 0.5), P(1, 1), P(0, 1, 0.5) }).PlaneDeviation, 1e-9);

            // A regular hexagon in a radius-2 circle has sides of 2, perimeter 12; two sides or
            // two points are refused.
            var hexagon = Polygon.RegularPolygon(Circle.ByCenterPointRadius(Point.Origin(), 2), 6);
            Assert.Equal(6, hexagon.Corners().Length);
            Assert.Equal(12, hexagon.Length, 1e-9);
            Assert.Throws<ArgumentException>(() => Polygon.RegularPolygon(Circle.ByCenterPointRadius(Point.Origin(), 2), 2));
            Assert.Throws<ArgumentException>(() => Polygon.ByPoints(new[] { P(0, 0), P(1, 0) }));
        }

        [Fact]
        public void RectanglesAreMadeFromCornersOrSizes()
        {
            var r = Rectangle.ByCornerPoints(new[] { P(0, 0), P(3, 0), P(3, 2), P(0, 2) });
            Assert.Equal(3, r.Width);
            Assert.Equal(2, r.Height);
            Assert.Equal("Rectangle(Width = 3.000000, Height = 2.000000)", r.ToString());
            // A 1 × 4 rectangle has perimeter 10; corners that do not form a rectangle are
            // refused.
            Assert.Equal(10, Rectangle.ByCornerPoints(P(0, 0), P(0, 4), P(1, 4), P(1, 0)).Length, Tol);
            Assert.Throws<ArgumentException>(() => Rectangle.ByCornerPoints(P(0, 0), P(3, 0), P(3, 2), P(1, 2)));
            // Width-and-length rectangles are centred on their origin, so the first corner of 4 ×
            // 2 is (-2, -1).
            var centred = Rectangle.ByWidthLength(4, 2);
            AssertPoint(-2, -1, 0, centred.Corners()[0]);
            Assert.Equal(2, centred.Height);
            // On a plane through (1, 0, 0) with an X normal the rectangle spans Y and Z, first
            // corner (1, -2, -1); on a system at (5, 5) it is (5 - 2, 5 - 1).
            AssertPoint(1, -2, -1, Rectangle.ByWidthLength(Plane.ByOriginNormal(P(1, 0, 0), Vector.XAxis()), 4, 2).Corners()[0]);
            var cs = CoordinateSystem.ByOrigin(5, 5, 0);
            AssertPoint(3, 4, 0, Rectangle.ByWidthLength(cs, 4, 2).Corners()[0]);

            // UnitScale is a shared static setting, restored in finally; the width of 40 is
            // expected back unchanged at scale 10.
            GeometrySettings.UnitScale = 10;
            try { Assert.Equal(40, Rectangle.ByWidthLength(40, 20).Width, 1e-9); }
            finally { GeometrySettings.UnitScale = 1; }
        }
    }

    public class LineTests : CurveTest
    {
        [Fact]
        public void StraightPiecesComeBackAsLines()
        {
            // Straight pieces of polycurves, polygons and rectangles all come back as Line, as
            // does the quarter arc flattened onto XZ.
            var pieces = PolyCurve.ByPoints(new[] { P(0, 0), P(2, 0), P(2, 1) }).Curves();
            Assert.All(pieces, c => Assert.IsType<Line>(c));
            Assert.All(Polygon.ByPoints(new[] { P(0, 0), P(2, 0), P(2, 1) }).Curves(), c => Assert.IsType<Line>(c));
            var edge = Rectangle.ByWidthLength(2, 1).Curves()[0];
            Assert.IsType<Line>(edge);
            Assert.Equal("Line(StartPoint = Point(X = -1.000000, Y = -0.500000, Z = 0.000000), EndPoint = Point(X = 1.000000, Y = -0.500000, Z = 0.000000))", edge.ToString());
            Assert.IsType<Line>(QuarterArc().PullOntoPlane(Plane.XZ()));

            // The plane keeps the line's start as origin and its direction as X; its normal is the
            // direction crossed with the offset to (1, 0, 5): (1, 0, 0) × (1, 0, 5) = (0, -5, 0),
            // normalised to (0, -1, 0).
            var plane = Plane.ByLineAndPoint((Line)pieces[0], P(1, 0, 5));
            AssertPoint(0, 0, 0, plane.Origin);
            AssertVector(1, 0, 0, plane.XAxis);
            AssertVector(0, -1, 0, plane.Normal);
            // A point on the line's own axis leaves the plane undefined and is refused.
            Assert.Throws<ArgumentException>(() => Plane.ByLineAndPoint((Line)pieces[0], P(7, 0)));
        }
    }
}
