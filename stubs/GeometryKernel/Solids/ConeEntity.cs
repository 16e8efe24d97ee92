// Stand-in for the geometry kernel, for this library's tests and example.
// Cones and cylinders keep their axis and radii; their mesh is built from them, and their
// area, volume and centroid have closed forms.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.DesignScript.Interfaces;

namespace GeometryKernel
{
    public class ConeEntity : SolidEntity, IConeEntity
    {
        public ConeEntity(Vec start, Vec end, double startRadius, double endRadius) : base(Build(start, end, startRadius, endRadius))
        {
            Start = start;
            End = end;
            StartRadius = startRadius;
            EndRadius = endRadius;
        }

        public Vec Start { get; }
        public Vec End { get; }
        public double StartRadius { get; }
        public double EndRadius { get; }
        public double Height => End.DistanceTo(Start);
        public double RadiusRatio => EndRadius / StartRadius;
        public IPointEntity StartPoint => Start.ToPoint();
        public IPointEntity EndPoint => End.ToPoint();

        private double Slant => Math.Sqrt(Height * Height + (StartRadius - EndRadius) * (StartRadius - EndRadius));
        public override double Volume => Math.PI * Height / 3 * (StartRadius * StartRadius + StartRadius * EndRadius + EndRadius * EndRadius);
        public override double Area => Math.PI * (StartRadius * StartRadius + EndRadius * EndRadius + (StartRadius + EndRadius) * Slant);

        /// <summary>
        /// The circles at the ends, running the way of the edge from its start.
        /// </summary>
        protected override CurveEntity EdgeCurve(EdgeEntity edge)
        {
            var axis = (End - Start).Normalize();
            foreach (var (centre, radius) in new[] { (Start, StartRadius), (End, EndRadius) })
                if (radius > 0 && edge.Points.All(p => Math.Abs((p - centre).Dot(axis)) < 1e-9 * Height))
                {
                    var n = PolyMesh.NewellNormal(edge.Points).Dot(axis) > 0 ? axis : -axis;
                    var x = (edge.Points[0] - centre).Normalize() * radius;
                    return new CircleEntity(centre, x, n.Cross(x));
                }
            return null;
        }

        /// <summary>
        /// The side as a ruled surface between the end circles, and the ends as discs.
        /// </summary>
        public IEnumerable<SurfaceEntity> FaceSurfaces()
        {
            var axis = (End - Start).Normalize();
            var (x, y) = ConicEntity.Axes(axis);
            Vec Ring(double u) => x * Math.Cos(u) + y * Math.Sin(u);
            yield return new FuncSurfaceEntity((u, v) => Start + (End - Start) * v + Ring(u) * (StartRadius + (EndRadius - StartRadius) * v), 0, 2 * Math.PI);
            if (StartRadius > 0)
                yield return SurfaceEntity.Planar(new List<CurveEntity> { new CircleEntity(Start, y * StartRadius, x * StartRadius) });
            if (EndRadius > 0)
                yield return SurfaceEntity.Planar(new List<CurveEntity> { new CircleEntity(End, x * EndRadius, y * EndRadius) });
        }

        public override IPointEntity Centroid()
        {
            double a = StartRadius, b = EndRadius;
            var along = (a * a + 2 * a * b + 3 * b * b) / (4 * (a * a + a * b + b * b));
            return (Start + (End - Start) * along).ToPoint();
        }

        private const int Ring = 64;

        /// <summary>
        /// The solid here is a mesh between two 64-sided rings, whereas the library's cone has a
        /// truly round side. Volume, Area, Centroid and the end edges' circles are worked from the
        /// radii rather than from this mesh.
        /// </summary>
        private static SolidEntity Build(Vec start, Vec end, double r0, double r1)
        {
            if (end.DistanceTo(start) < Vec.Tol)
                throw new ArgumentException("The cone's start and end points coincide.");
            if (r0 < 0 || r1 < 0 || r0 + r1 <= 0)
                throw new ArgumentException("A cone needs radii of zero or more, not both zero.");
            var axis = (end - start).Normalize();
            Vec u = axis.AnyPerpendicular(), v = axis.Cross(u);
            // A polygon of the circle's area, so that the mesh keeps the volume.
            var scale = Math.Sqrt(2 * Math.PI / (Ring * Math.Sin(2 * Math.PI / Ring)));
            var ring = Enumerable.Range(0, Ring).Select(i => 2 * Math.PI * i / Ring)
                .Select(t => (u * Math.Cos(t) + v * Math.Sin(t)) * scale).ToList();
            var sections = new[] { ring.Select(d => start + d * r0).ToList(), ring.Select(d => end + d * r1).ToList() };
            return Meshing.Stack(sections, ring.Select(_ => 0).ToList(), false);
        }

        public static ConeEntity ByFrame(ICoordinateSystemEntity cs, double height, double r0, double r1)
        {
            if (height <= 0)
                throw new ArgumentException("A cone's height must be more than zero.");
            var frame = cs.ToXform();
            return Of(frame.Origin, frame.Origin + frame.ZAxis.Normalize() * height, r0, r1);
        }

        /// <summary>
        /// A cone, or a cylinder where the radii are equal.
        /// </summary>
        public static ConeEntity Of(Vec start, Vec end, double r0, double r1)
        {
            return r0 == r1 ? new CylinderEntity(start, end, r0) : new ConeEntity(start, end, r0, r1);
        }
    }

    public class CylinderEntity : ConeEntity, ICylinderEntity
    {
        public CylinderEntity(Vec start, Vec end, double radius) : base(start, end, Positive(radius), radius)
        {
        }

        private static double Positive(double radius) => radius > 0 ? radius : throw new ArgumentException("A cylinder's radius must be more than zero.");

        public IVectorEntity Axis => (End - Start).ToVector();
        public double Radius => StartRadius;
    }
}
