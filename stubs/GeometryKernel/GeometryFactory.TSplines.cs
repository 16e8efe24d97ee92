// Stand-in for the geometry kernel, for this library's tests and example.
// T-spline surfaces: control cages built from primitives, curves and surfaces; symmetry, reflections, files.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.DesignScript.Interfaces;

namespace GeometryKernel
{
    public partial class GeometryFactory
    {
        public ITSplineInitialSymmetryEntity TSplineInitialSymmetryByAxial(bool xAxis, bool yAxis, bool zAxis) => new TSplineInitialSymmetryEntity(false, 0, xAxis, yAxis, zAxis);
        public ITSplineInitialSymmetryEntity TSplineInitialSymmetryByRadial(int symmetricFaces) => new TSplineInitialSymmetryEntity(true, symmetricFaces, false, false, false);
        public ITSplineReflectionEntity TSplineReflectionByAxial(IPlaneEntity plane) => new TSplineReflectionEntity(plane.ToPlane(), false, 1, 0);
        public ITSplineReflectionEntity TSplineReflectionByRadial(IPlaneEntity plane, int segmentsCount, double segmentAngle) => new TSplineReflectionEntity(plane.ToPlane(), true, segmentsCount, segmentAngle);

        private static int Spans(int n, int min = 1) => TSplineSurfaceEntity.Spans(n, min);

        private static double Positive(double x, string what)
        {
            if (!(x > 0))
                throw new ArgumentException("The " + what + " must be above zero; " + x + " was given.");
            return x;
        }

        /// <summary>
        /// A surface of the cage with its coincident points joined (seams close, collapsed rings become
        /// poles); in smooth mode, unless it is to keep inside its cage, the cage is fitted so that the
        /// surface passes through the points given.
        /// </summary>
        private static TSplineSurfaceEntity Make(PolyMesh cage, bool smooth, ITSplineInitialSymmetryEntity symmetry = null, Xform frame = null, int around = 0, bool fit = true)
        {
            var (min, max) = cage.Bounds;
            var s = new TSplineSurfaceEntity(cage.Weld(1e-7 * Math.Max(1, max.DistanceTo(min))), smooth, (TSplineInitialSymmetryEntity)symmetry, frame, around);
            return smooth && fit ? (TSplineSurfaceEntity)s.Interpolate(false) : s;
        }

        private static ITSplineSurfaceEntity Plane(PlaneEntity plane, IPointEntity min, IPointEntity max, int xs, int ys, ITSplineInitialSymmetryEntity sym, bool smooth)
        {
            Vec a = min.ToVec(), b = max.ToVec();
            if (b.X - a.X <= Vec.Tol || b.Y - a.Y <= Vec.Tol)
                throw new ArgumentException("The maximum corner must lie beyond the minimum corner in X and in Y.");
            Spans(xs); Spans(ys);
            var f = plane.Frame;
            var centre = new Xform(f.Apply(new Vec((a.X + b.X) / 2, (a.Y + b.Y) / 2, 0)), f.XAxis, f.YAxis, f.ZAxis);
            return Make(MeshShapes.Grid(xs, ys, (i, j) => f.Apply(new Vec(a.X + (b.X - a.X) * i / xs, a.Y + (b.Y - a.Y) * j / ys, 0))), smooth, sym, centre);
        }

        public ITSplineSurfaceEntity TSplineSurfaceByPlaneOriginNormal(IPointEntity origin, IVectorEntity normal, IPointEntity min, IPointEntity max, int xs, int ys, ITSplineInitialSymmetryEntity sym, bool smooth) =>
            Plane(PlaneEntity.ByOriginNormal(origin.ToVec(), normal.ToVec()), min, max, xs, ys, sym, smooth);

        public ITSplineSurfaceEntity TSplineSurfaceByPlaneOriginNormalXAxis(IPointEntity origin, IVectorEntity normal, IVectorEntity xAxis, IPointEntity min, IPointEntity max, int xs, int ys, ITSplineInitialSymmetryEntity sym, bool smooth) =>
            Plane(PlaneEntity.ByOriginNormalXAxis(origin.ToVec(), normal.ToVec(), xAxis.ToVec()), min, max, xs, ys, sym, smooth);

        public ITSplineSurfaceEntity TSplineSurfaceByPlaneOriginXAxisYAxis(IPointEntity origin, IVectorEntity xAxis, IVectorEntity yAxis, IPointEntity min, IPointEntity max, int xs, int ys, ITSplineInitialSymmetryEntity sym, bool smooth) =>
            Plane(PlaneEntity.ByOriginXAxisYAxis(origin.ToVec(), xAxis.ToVec(), yAxis.ToVec()), min, max, xs, ys, sym, smooth);

        public ITSplineSurfaceEntity TSplineSurfaceByPlaneBestFitThroughPoints(IPointEntity[] points, IPointEntity min, IPointEntity max, int xs, int ys, ITSplineInitialSymmetryEntity sym, bool smooth) =>
            Plane(PlaneEntity.ByBestFit(points.Select(p => p.ToVec()).ToList()), min, max, xs, ys, sym, smooth);

        public ITSplineSurfaceEntity TSplineSurfaceByPlaneLineAndPoint(ILineEntity line, IPointEntity point, IPointEntity min, IPointEntity max, int xs, int ys, ITSplineInitialSymmetryEntity sym, bool smooth)
        {
            var c = (CurveEntity)line;
            return Plane(PlaneEntity.ByThreePoints(c.PointAt(c.T0), point.ToVec(), c.PointAt(c.T1)), min, max, xs, ys, sym, smooth);
        }

        public ITSplineSurfaceEntity TSplineSurfaceByPlaneThreePoints(IPointEntity p1, IPointEntity p2, IPointEntity p3, IPointEntity min, IPointEntity max, int xs, int ys, ITSplineInitialSymmetryEntity sym, bool smooth) =>
            Plane(PlaneEntity.ByThreePoints(p1.ToVec(), p2.ToVec(), p3.ToVec()), min, max, xs, ys, sym, smooth);

        /// <summary>
        /// A frame at the start whose Z axis runs to the end.
        /// </summary>
        private static Xform AxisFrame(Vec start, Vec axis)
        {
            var z = axis.Normalize();
            var x = z.AnyPerpendicular();
            return new Xform(start, x, z.Cross(x), z);
        }

        /// <summary>
        /// A surface turned about the frame's Z axis: around spans about it, along spans of the profile
        /// (radius, height) in between; the symmetry frame sits at mid height.
        /// </summary>
        private static ITSplineSurfaceEntity Turned(Xform f, int around, int along, Func<double, (double R, double Z)> profile, double midHeight, ITSplineInitialSymmetryEntity symmetry, bool smooth)
        {
            Spans(around, 3); Spans(along);
            var cage = MeshShapes.Grid(around, along, (i, j) =>
            {
                var (r, z) = profile((double)j / along);
                double a = 2 * Math.PI * i / around;
                return f.Apply(new Vec(r * Math.Cos(a), r * Math.Sin(a), z));
            });
            return Make(cage, smooth, symmetry, new Xform(f.Apply(new Vec(0, 0, midHeight)), f.XAxis, f.YAxis, f.ZAxis), around);
        }

        private static ITSplineSurfaceEntity Cone(Xform f, double height, double r0, double r1, int around, int along, ITSplineInitialSymmetryEntity symmetry, bool smooth)
        {
            Positive(height, "height");
            if (r0 < 0 || r1 < 0 || r0 + r1 == 0)
                throw new ArgumentException("A cone's radii must not be negative, nor both zero.");
            return Turned(f, around, along, t => (r0 + (r1 - r0) * t, height * t), height / 2, symmetry, smooth);
        }

        public ITSplineSurfaceEntity TSplineSurfaceByCylinderRadiusHeight(ICoordinateSystemEntity cs, double radius, double height, int around, int along, ITSplineInitialSymmetryEntity sym, bool smooth) =>
            Cone(cs.ToXform(), height, Positive(radius, "radius"), radius, around, along, sym, smooth);

        public ITSplineSurfaceEntity TSplineSurfaceByCylinderPointsRadius(IPointEntity start, IPointEntity end, double radius, int around, int along, ITSplineInitialSymmetryEntity sym, bool smooth) =>
            TSplineSurfaceByConePointsRadii(start, end, Positive(radius, "radius"), radius, around, along, sym, smooth);

        public ITSplineSurfaceEntity TSplineSurfaceByConePointsRadius(IPointEntity start, IPointEntity end, double radius, int around, int along, ITSplineInitialSymmetryEntity sym, bool smooth) =>
            TSplineSurfaceByConePointsRadii(start, end, Positive(radius, "radius"), 0, around, along, sym, smooth);

        public ITSplineSurfaceEntity TSplineSurfaceByConePointsRadii(IPointEntity start, IPointEntity end, double r0, double r1, int around, int along, ITSplineInitialSymmetryEntity sym, bool smooth)
        {
            var axis = end.ToVec() - start.ToVec();
            return Cone(AxisFrame(start.ToVec(), axis), axis.Length, r0, r1, around, along, sym, smooth);
        }

        public ITSplineSurfaceEntity TSplineSurfaceByConeCoordinateSystemHeightRadius(ICoordinateSystemEntity cs, double height, double radius, int around, int along, ITSplineInitialSymmetryEntity sym, bool smooth) =>
            Cone(cs.ToXform(), height, Positive(radius, "radius"), 0, around, along, sym, smooth);

        public ITSplineSurfaceEntity TSplineSurfaceByConeCoordinateSystemHeightRadii(ICoordinateSystemEntity cs, double height, double r0, double r1, int around, int along, ITSplineInitialSymmetryEntity sym, bool smooth) =>
            Cone(cs.ToXform(), height, r0, r1, around, along, sym, smooth);

        private static ITSplineSurfaceEntity Sphere(Vec centre, double radius, int around, int along, ITSplineInitialSymmetryEntity symmetry, bool smooth)
        {
            Positive(radius, "radius");
            Spans(along, 2);
            return Turned(Xform.Translation(centre), around, along, t => (radius * Math.Sin(Math.PI * t), -radius * Math.Cos(Math.PI * t)), 0, symmetry, smooth);
        }

        public ITSplineSurfaceEntity TSplineSurfaceBySphereCenterPointRadius(IPointEntity centerPoint, double radius, int around, int along, ITSplineInitialSymmetryEntity sym, bool smooth) =>
            Sphere(centerPoint.ToVec(), radius, around, along, sym, smooth);

        public ITSplineSurfaceEntity TSplineSurfaceBySphereFourPoints(IPointEntity[] points, int around, int along, ITSplineInitialSymmetryEntity sym, bool smooth)
        {
            if (points.Length != 4)
                throw new ArgumentException("A sphere through four points needs four points; " + points.Length + " were given.");
            return TSplineSurfaceBySphereBestFit(points, around, along, sym, smooth);
        }

        /// <summary>
        /// The sphere through the first four points (else about their centroid), drawn to all: each round
        /// the centre moves to the mean of the points pulled in to the mean radius.
        /// </summary>
        public ITSplineSurfaceEntity TSplineSurfaceBySphereBestFit(IPointEntity[] points, int around, int along, ITSplineInitialSymmetryEntity sym, bool smooth)
        {
            var p = points.Select(q => q.ToVec()).ToList();
            if (p.Count < 4)
                throw new ArgumentException("A sphere needs at least four points.");
            Vec a = p[1] - p[0], b = p[2] - p[0], c = p[3] - p[0];
            double det = 2 * a.Dot(b.Cross(c));
            if (Math.Abs(det) < 1e-12 && p.Count == 4)
                throw new ArgumentException("Four coplanar points lie on no single sphere.");
            var centre = Math.Abs(det) < 1e-12 ? TSplineSurfaceEntity.Centroid(p) : p[0] + (b.Cross(c) * a.Dot(a) + c.Cross(a) * b.Dot(b) + a.Cross(b) * c.Dot(c)) / det;
            for (int k = 0; k < 200 && p.Count > 4; k++)
            {
                double r = p.Average(q => q.DistanceTo(centre));
                centre = TSplineSurfaceEntity.Centroid(p.Select(q => q - (q - centre).Normalize() * r));
            }
            return Sphere(centre, p.Average(q => q.DistanceTo(centre)), around, along, sym, smooth);
        }

        /// <summary>
        /// The inner radius is the tube's, the outer one that of the circle the tube's centre runs on.
        /// </summary>
        private static ITSplineSurfaceEntity Torus(Xform f, double inner, double outer, int innerSpans, int outerSpans, ITSplineInitialSymmetryEntity symmetry, bool smooth)
        {
            Positive(inner, "inner radius");
            if (outer <= inner)
                throw new ArgumentException("A torus's outer radius must exceed its inner radius.");
            Spans(innerSpans, 3);
            return Turned(f, outerSpans, innerSpans, t => (outer + inner * Math.Cos(2 * Math.PI * t), inner * Math.Sin(2 * Math.PI * t)), 0, symmetry, smooth);
        }

        public ITSplineSurfaceEntity TSplineSurfaceByTorusCoordinateSystemRadii(ICoordinateSystemEntity cs, double inner, double outer, int innerSpans, int outerSpans, ITSplineInitialSymmetryEntity sym, bool smooth) =>
            Torus(cs.ToXform(), inner, outer, innerSpans, outerSpans, sym, smooth);

        public ITSplineSurfaceEntity TSplineSurfaceByTorusCenterRadii(IPointEntity center, double inner, double outer, int innerSpans, int outerSpans, ITSplineInitialSymmetryEntity sym, bool smooth) =>
            Torus(Xform.Translation(center.ToVec()), inner, outer, innerSpans, outerSpans, sym, smooth);

        /// <summary>
        /// The six gridded sides of a box centred on the frame's origin, facing out.
        /// </summary>
        private static PolyMesh BoxCage(Xform f, double w, double l, double h, int xs, int ys, int zs)
        {
            Positive(w, "width"); Positive(l, "length"); Positive(h, "height");
            return MeshShapes.Cuboid(Vec.Zero, w, l, h, Spans(xs), Spans(ys), Spans(zs)).Transform(f);
        }

        private static ITSplineSurfaceEntity Box(Xform f, double w, double l, double h, int xs, int ys, int zs, ITSplineInitialSymmetryEntity symmetry, bool smooth) =>
            Make(BoxCage(f, w, l, h, xs, ys, zs), smooth, symmetry, f, fit: false);

        public ITSplineSurfaceEntity TSplineSurfaceByBoxLengths(double w, double l, double h, int xs, int ys, int zs, ITSplineInitialSymmetryEntity sym, bool smooth) =>
            Box(Xform.Identity, w, l, h, xs, ys, zs, sym, smooth);

        public ITSplineSurfaceEntity TSplineSurfaceByBoxLengths(IPointEntity origin, double w, double l, double h, int xs, int ys, int zs, ITSplineInitialSymmetryEntity sym, bool smooth) =>
            Box(Xform.Translation(origin.ToVec()), w, l, h, xs, ys, zs, sym, smooth);

        public ITSplineSurfaceEntity TSplineSurfaceByBoxLengths(ICoordinateSystemEntity cs, double w, double l, double h, int xs, int ys, int zs, ITSplineInitialSymmetryEntity sym, bool smooth) =>
            Box(cs.ToXform(), w, l, h, xs, ys, zs, sym, smooth);

        public ITSplineSurfaceEntity TSplineSurfaceByBoxCorners(IPointEntity lowPoint, IPointEntity highPoint, int xs, int ys, int zs, ITSplineInitialSymmetryEntity sym, bool smooth)
        {
            Vec a = lowPoint.ToVec(), b = highPoint.ToVec(), d = b - a;
            return Box(Xform.Translation((a + b) / 2), Math.Abs(d.X), Math.Abs(d.Y), Math.Abs(d.Z), xs, ys, zs, sym, smooth);
        }

        /// <summary>
        /// A box of spans x spans x spans faces blown out onto the sphere.
        /// </summary>
        public ITSplineSurfaceEntity TSplineSurfaceByQuadballCoordinateSystemRadius(ICoordinateSystemEntity cs, double radius, int spans, ITSplineInitialSymmetryEntity sym, bool smooth)
        {
            Positive(radius, "radius");
            var f = cs.ToXform();
            var cube = BoxCage(Xform.Identity, 2, 2, 2, spans, spans, spans);
            return Make(new PolyMesh(cube.Vertices.Select(p => f.Apply(p.Normalize() * radius)), cube.Faces), smooth, sym, f);
        }

        public ITSplineSurfaceEntity TSplineSurfaceByQuadballCenterRadius(IPointEntity center, double radius, int spans, ITSplineInitialSymmetryEntity sym, bool smooth) =>
            TSplineSurfaceByQuadballCoordinateSystemRadius(new CoordinateSystemEntity(Xform.Translation(center.ToVec())), radius, spans, sym, smooth);

        public ITSplineSurfaceEntity TSplineSurfaceByCombinedTSplineSurfaces(ITSplineSurfaceEntity[] tSplineSurfaces)
        {
            var parts = tSplineSurfaces.Cast<TSplineSurfaceEntity>().ToList();
            if (parts.Count == 0)
                throw new ArgumentException("There are no T-spline surfaces to combine.");
            var s = new TSplineSurfaceEntity(PolyMesh.Append(parts.Select(p => p.Cage)), parts[0].Smooth);
            int offset = 0;
            foreach (var p in parts)
            {
                s.CreasedVertices.UnionWith(p.CreasedVertices.Select(v => v + offset));
                s.CreasedEdges.UnionWith(p.CreasedEdges.Select(e => (e.Item1 + offset, e.Item2 + offset)));
                offset += p.Cage.Vertices.Count;
            }
            return s;
        }

        private static int SpansOrAuto(int n, CurveEntity c) => n == 0 ? TSplineSurfaceEntity.AutoSpans(c) : Spans(n);

        public ITSplineSurfaceEntity TSplineSurfaceByNurbsSurfaceUniform(INurbsSurfaceEntity nurbsSurface, int uSpans, int vSpans, bool uUseArcLen, bool vUseArcLen, bool smooth)
        {
            var s = (SurfaceEntity)nurbsSurface;
            double um = (s.U0 + s.U1) / 2, vm = (s.V0 + s.V1) / 2;
            var u = TSplineSurfaceEntity.Params(x => s.PointAt(x, vm), s.U0, s.U1, Spans(uSpans, 2), uUseArcLen);
            var v = TSplineSurfaceEntity.Params(y => s.PointAt(um, y), s.V0, s.V1, Spans(vSpans, 2), vUseArcLen);
            return Make(MeshShapes.Grid(uSpans, vSpans, (i, j) => s.PointAt(u[i], v[j])), smooth);
        }

        /// <summary>
        /// Spans in each direction enough that the middle isoline turns by at most a sixteenth of a turn in each.
        /// </summary>
        public ITSplineSurfaceEntity TSplineSurfaceByNurbsSurfaceCurvature(INurbsSurfaceEntity nurbsSurface, bool smooth)
        {
            var s = (SurfaceEntity)nurbsSurface;
            double um = (s.U0 + s.U1) / 2, vm = (s.V0 + s.V1) / 2;
            int Count(double turning) => Math.Clamp((int)Math.Ceiling(turning / (Math.PI / 8) - 1e-9), 2, 64);
            return TSplineSurfaceByNurbsSurfaceUniform(nurbsSurface, Count(TSplineSurfaceEntity.Turning(x => s.PointAt(x, vm), s.U0, s.U1)),
                Count(TSplineSurfaceEntity.Turning(y => s.PointAt(um, y), s.V0, s.V1)), true, true, smooth);
        }

        /// <summary>
        /// The profile moved along the direction, backSpans rows behind it and frontSpans ahead.
        /// </summary>
        public ITSplineSurfaceEntity TSplineSurfaceByExtrude(ICurveEntity curve, IVectorEntity direction, double frontDistance, double backDistance, int frontSpans, int backSpans, int profileSpans, bool uniform, bool smooth)
        {
            var c = (CurveEntity)curve;
            var d = direction.ToVec().Normalize();
            if (frontDistance == 0 || backSpans < 0 || backSpans > 128)
                throw new ArgumentException("An extrusion needs a front distance and from 0 to 128 back spans.");
            var p = TSplineSurfaceEntity.Samples(c, SpansOrAuto(profileSpans, c), uniform);
            var rows = Enumerable.Range(0, backSpans).Select(j => -backDistance * (backSpans - j) / backSpans)
                .Concat(Enumerable.Range(0, Spans(frontSpans) + 1).Select(j => frontDistance * j / frontSpans)).ToArray();
            return Make(MeshShapes.Grid(p.Length - 1, rows.Length - 1, (i, j) => p[i] + d * rows[j]), smooth);
        }

        /// <summary>
        /// The profile carried along the path: moved parallel, or turned with the path's tangent.
        /// </summary>
        public ITSplineSurfaceEntity TSplineSurfaceBySweep(ICurveEntity profile, ICurveEntity path, bool parallel, int pathSpans, int profileSpans, bool pathUniform, bool profileUniform, bool smooth)
        {
            CurveEntity pr = (CurveEntity)profile, pa = (CurveEntity)path;
            var p = TSplineSurfaceEntity.Samples(pr, SpansOrAuto(profileSpans, pr), profileUniform);
            var t = TSplineSurfaceEntity.Params(pa.PointAt, pa.T0, pa.T1, SpansOrAuto(pathSpans, pa), pathUniform);
            var turn = new List<Xform> { Xform.Identity };
            for (int j = 1; j < t.Length; j++)
                turn.Add(turn[j - 1].Then(TSplineSurfaceEntity.MinRotation(pa.DerivativeAt(t[j - 1]).Normalize(), pa.DerivativeAt(t[j]).Normalize())));
            var start = pa.PointAt(t[0]);
            return Make(MeshShapes.Grid(p.Length - 1, t.Length - 1, (i, j) => pa.PointAt(t[j]) + (parallel ? p[i] - start : turn[j].ApplyVector(p[i] - start))), smooth);
        }

        public ITSplineSurfaceEntity TSplineSurfaceByRevolve(ICurveEntity profile, IPointEntity axisOrigin, IVectorEntity axisDirection, double startAngle, double sweepAngle, int radialSpans, int axialSpans, bool uniform, ITSplineInitialSymmetryEntity sym, bool smooth)
        {
            var c = (CurveEntity)profile;
            if (sweepAngle == 0)
                throw new ArgumentException("A revolution needs a sweep angle.");
            Vec o = axisOrigin.ToVec(), axis = axisDirection.ToVec();
            var p = TSplineSurfaceEntity.Samples(c, SpansOrAuto(axialSpans, c), uniform);
            var cage = MeshShapes.Grid(p.Length - 1, Spans(radialSpans, 2), (i, j) => Xform.Rotation(o, axis, startAngle + sweepAngle * j / radialSpans).Apply(p[i]));
            return Make(cage, smooth, sym, AxisFrame(o, axis), Math.Abs(sweepAngle) >= 360 - 1e-9 ? radialSpans : 0);
        }

        /// <summary>
        /// The lines' ends, snapped together, make a graph; its shortest cycles without chords, up to
        /// the largest face valence and with no edge in more than two, become the faces.
        /// </summary>
        public ITSplineSurfaceEntity TSplineSurfaceBuildFromLines(ICurveEntity[] lines, int maxFaceValence, double snappingTolerance, bool creaseOuterVertices, bool smooth)
        {
            if (maxFaceValence < 3)
                throw new ArgumentException("A face has at least three sides.");
            var welder = new PolyMesh.Welder(Math.Max(snappingTolerance, 1e-12));
            var next = new Dictionary<int, HashSet<int>>();
            foreach (CurveEntity c in lines)
            {
                int a = welder.Add(c.PointAt(c.T0)), b = welder.Add(c.PointAt(c.T1));
                if (a == b)
                    continue;
                foreach (var (x, y) in new[] { (a, b), (b, a) })
                    (next.TryGetValue(x, out var set) ? set : next[x] = new HashSet<int>()).Add(y);
            }
            var cycles = new List<int[]>();
            void Walk(List<int> path)
            {
                foreach (var n in next[path[^1]])
                    if (n == path[0] && path.Count >= 3 && path[1] < path[^1])
                        cycles.Add(path.ToArray());
                    else if (n > path[0] && !path.Contains(n) && path.Count < maxFaceValence)
                    {
                        path.Add(n);
                        Walk(path);
                        path.RemoveAt(path.Count - 1);
                    }
            }
            foreach (var v in next.Keys)
                Walk(new List<int> { v });
            bool Chordless(int[] c) => !c.Where((x, i) => c.Where((y, j) => Math.Abs(i - j) > 1 && Math.Abs(i - j) < c.Length - 1 && next[x].Contains(y)).Any()).Any();
            double Area(int[] c) => Enumerable.Range(1, c.Length - 2).Sum(i => (welder.Points[c[i]] - welder.Points[c[0]]).Cross(welder.Points[c[i + 1]] - welder.Points[c[0]]).Length);
            var use = new Dictionary<(int, int), int>();
            var faces = new List<int[]>();
            foreach (var c in cycles.Where(Chordless).OrderBy(c => c.Length).ThenBy(Area))
            {
                var keys = c.Select((v, i) => TSplineSurfaceEntity.Key(v, c[(i + 1) % c.Length])).ToList();
                if (keys.Any(k => use.GetValueOrDefault(k) >= 2))
                    continue;
                keys.ForEach(k => use[k] = use.GetValueOrDefault(k) + 1);
                faces.Add(c);
            }
            if (faces.Count == 0)
                throw new ArgumentException("The lines close no face.");
            var s = new TSplineSurfaceEntity(MeshEdits.Oriented(new PolyMesh(welder.Points, faces)), smooth);
            if (creaseOuterVertices)
                s.CreasedVertices.UnionWith(s.BorderVertices.Select(v => ((TSplineVertexEntity)v).Index));
            return s;
        }

        /// <summary>
        /// A tube about each curve between its start and end positions (fractions of its range), its
        /// radius and twist going evenly from start to end; auto handles close its ends.
        /// </summary>
        public ITSplineSurfaceEntity TSplineSurfaceBuildPipes(ICurveEntity[] curves, double defaultRadius, double snappingTolerance, int[] segmentsCount, bool autoHandleStart, bool autoHandleEnd, double[] startRotations, double[] endRotations, double[] startRadii, double[] endRadii, double[] startPositions, double[] endPositions, bool smooth)
        {
            var pipes = new List<PolyMesh>();
            for (int k = 0; k < curves.Length; k++)
            {
                var c = (CurveEntity)curves[k];
                T At<T>(T[] values, T otherwise) => values != null && k < values.Length ? values[k] : otherwise;
                int sides = Spans(At(segmentsCount, 4), 3);
                double r0 = Positive(At(startRadii, defaultRadius), "radius"), r1 = Positive(At(endRadii, defaultRadius), "radius");
                double p0 = At(startPositions, 0.0), p1 = At(endPositions, 1.0), a0 = At(startRotations, 0.0), a1 = At(endRotations, 0.0);
                if (!(0 <= p0 && p0 < p1 && p1 <= 1))
                    throw new ArgumentException("A pipe's start and end positions must run from 0 to 1, the start before the end.");
                int n = TSplineSurfaceEntity.AutoSpans(c);
                var t = TSplineSurfaceEntity.Params(c.PointAt, c.T0 + (c.T1 - c.T0) * p0, c.T0 + (c.T1 - c.T0) * p1, n, true);
                var tangent = t.Select(x => c.DerivativeAt(x).Normalize()).ToArray();
                var normal = new Vec[n + 1];
                normal[0] = tangent[0].AnyPerpendicular();
                for (int j = 1; j <= n; j++)
                    normal[j] = TSplineSurfaceEntity.MinRotation(tangent[j - 1], tangent[j]).ApplyVector(normal[j - 1]);
                var tube = MeshShapes.Grid(sides, n, (i, j) => c.PointAt(t[j]) + normal[j].RotateAbout(tangent[j], Vec.Radians(a0 + (a1 - a0) * j / n + 360.0 * i / sides)) * (r0 + (r1 - r0) * j / n));
                if (autoHandleStart)
                    tube.Faces.Add(Enumerable.Range(0, sides).Reverse().ToArray());
                if (autoHandleEnd)
                    tube.Faces.Add(Enumerable.Range(0, sides).Select(i => n * (sides + 1) + i).ToArray());
                pipes.Add(tube);
            }
            if (pipes.Count == 0)
                throw new ArgumentException("There are no curves to build pipes on.");
            return Make(PolyMesh.Append(pipes).Weld(Math.Max(snappingTolerance, 1e-12)), smooth);
        }
    }
}
