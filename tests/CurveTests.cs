using Autodesk.DesignScript.Geometry;
using DynamoServices;

namespace Geometry.Tests
{
    public abstract class CurveTest : KernelTest
    {
        protected static Point P(double x, double y, double z = 0) => Point.ByCoordinates(x, y, z);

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
            Assert.Equal(3, line.SegmentLengthBetweenParameters(0.8, 0.2), Tol);
            Assert.Equal(1, line.ParameterAtPoint(P(6, 8, 1)), Tol);
            Assert.Equal(0.2, line.ParameterAtChordLength(1, 0, true), 1e-9);
            AssertPoint(0.6, 0.8, 0, line.PointAtChordLength(1, 0.4, false));
            Assert.Equal(4, line.PointsAtEqualSegmentLength(5).Length);
            AssertPoint(2.4, 3.2, 0, line.PointsAtEqualChordLength(5)[3]);
        }

        [Fact]
        public void ArcQueriesFollowItsCircle()
        {
            var arc = QuarterArc();
            double r = Math.Sqrt(2);
            Assert.Equal(Math.PI, arc.Length, Tol);
            Assert.True(arc.IsPlanar);
            AssertVector(0, 0, 1, arc.Normal);
            AssertPoint(r, r, 0, arc.PointAtParameter(0.5));
            AssertVector(0, 1, 0, arc.TangentAtParameter(0));
            AssertVector(-1, 0, 0, arc.NormalAtParameter(0));
            AssertVector(1, 0, 0, arc.NormalAtParameter(0, true));
            var cs = arc.CoordinateSystemAtParameter(0);
            AssertPoint(2, 0, 0, cs.Origin);
            AssertVector(-1, 0, 0, cs.XAxis);
            AssertVector(0, 1, 0, cs.ZAxis);
            var horizontal = arc.HorizontalFrameAtParameter(1);
            AssertVector(-1, 0, 0, horizontal.XAxis);
            AssertVector(0, 0, 1, horizontal.ZAxis);
            var plane = arc.PlaneAtParameter(1);
            AssertPoint(0, 2, 0, plane.Origin);
            AssertVector(-1, 0, 0, plane.Normal);
            AssertPoint(r, r, 0, arc.PointAtSegmentLength(Math.PI / 2));
            AssertPoint(r, r, 0, arc.CoordinateSystemAtSegmentLength(Math.PI / 2).Origin);
            AssertVector(-0.5 * r, 0.5 * r, 0, arc.PlaneAtSegmentLength(Math.PI / 2).Normal);
            AssertPoint(r, r, 0, arc.PointsAtEqualSegmentLength(2).Single());
            AssertPoint(r, r, 0, arc.PointsAtEqualChordLength(2).Single());
            Assert.Equal(Math.PI / 2, arc.SegmentLengthBetweenParameters(0.25, 0.75), Tol);
            Assert.Equal(0.5, arc.ParameterAtPoint(P(5, 5, 3)), Tol);
            var byLength = arc.PointsAtSegmentLengthFromPoint(P(r, r), Math.PI / 2);
            Assert.Equal(3, byLength.Length);
            AssertPoint(0, 2, 0, byLength[2]);
            var byChord = arc.PointsAtChordLengthFromPoint(P(2, 0), 2);
            Assert.Equal(2, byChord.Length);
            AssertPoint(1, Math.Sqrt(3), 0, byChord[1]);
            Assert.Equal(0.5, arc.ParameterAtChordLength(2 * Math.Sin(Math.PI / 8) * 2, 0, true), 1e-6);
        }

        [Fact]
        public void NurbsQueriesSampleTheEvaluator()
        {
            var c = Parabola();
            Assert.Equal(Math.Sqrt(5) + Math.Asinh(2) / 2, c.Length, 1e-6);
            AssertPoint(1, 1, 0, c.PointAtParameter(0.5));
            AssertVector(0, 0, -1, c.Normal);
            Assert.Equal(0.5, c.ParameterAtPoint(P(1, 5)), 1e-6);
            Assert.Equal(c.Length / 2, c.SegmentLengthAtParameter(0.5), 1e-6);
            AssertPoint(1, 1, 0, c.PointAtSegmentLength(c.Length / 2), 1e-6);
            Assert.False(NurbsCurve.ByControlPoints(new[] { P(0, 0), P(1, 0), P(1, 1), P(1, 1, 1) }, 3).IsPlanar);
        }

        [Fact]
        public void ParametersAndLengthsOutsideTheCurveAreRefused()
        {
            var arc = QuarterArc();
            Assert.Throws<ArgumentException>(() => arc.PointAtParameter(1.5));
            Assert.Throws<ArgumentException>(() => arc.TrimByParameter(-0.1, 0.5));
            Assert.Throws<ArgumentException>(() => arc.PointAtSegmentLength(4));
            Assert.Throws<ArgumentException>(() => arc.PointAtChordLength(5, 0, true));
            Assert.Throws<InvalidOperationException>(() => NurbsCurve.ByControlPoints(new[] { P(0, 0), P(1, 0), P(1, 1), P(1, 1, 1) }, 3).Normal);
        }
    }

    public class LineTests : CurveTest
    {
        [Fact]
        public void StraightPiecesComeBackAsLines()
        {
            var pieces = PolyCurve.ByPoints(new[] { P(0, 0), P(2, 0), P(2, 1) }).Curves();
            Assert.All(pieces, c => Assert.IsType<Line>(c));
            Assert.All(Polygon.ByPoints(new[] { P(0, 0), P(2, 0), P(2, 1) }).Curves(), c => Assert.IsType<Line>(c));
            var edge = Rectangle.ByWidthLength(2, 1).Curves()[0];
            Assert.IsType<Line>(edge);
            Assert.Equal("Line(StartPoint = Point(X = -1.000000, Y = -0.500000, Z = 0.000000), EndPoint = Point(X = 1.000000, Y = -0.500000, Z = 0.000000))", edge.ToString());
            Assert.IsType<Line>(QuarterArc().PullOntoPlane(Plane.XZ()));

            var plane = Plane.ByLineAndPoint((Line)pieces[0], P(1, 0, 5));
            AssertPoint(0, 0, 0, plane.Origin);
            AssertVector(1, 0, 0, plane.XAxis);
            AssertVector(0, -1, 0, plane.Normal);
            Assert.Throws<ArgumentException>(() => Plane.ByLineAndPoint((Line)pieces[0], P(7, 0)));
        }
    }
}
