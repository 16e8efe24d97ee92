// Stand-in for the geometry kernel, for this library's tests and example.
// The constructions of solids from curves and surfaces: extrusions, sweeps, lofts, revolutions, joins.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.DesignScript.Interfaces;

namespace GeometryKernel
{
    public static class Shapes
    {
        public static SolidEntity Extrude(CurveEntity profile, Vec offset)
        {
            if (offset.IsZero(1e-12))
                throw new ArgumentException("The extrusion has no length.");
            var (points, pieces, _) = Meshing.Profile(profile);
            return Meshing.Stack(new[] { points, points.Select(p => p + offset).ToList() }, pieces, false);
        }

        /// <summary>
        /// The profile carried along the path without twisting: at each sample of the path it is pushed
        /// along the path's direction onto the plane that halves the turn there; with a rail it is also
        /// turned and scaled about the path so that it keeps reaching the rail.
        /// </summary>
        public static SolidEntity Sweep(CurveEntity profile, CurveEntity path, bool cutEndOff, CurveEntity rail = null)
        {
            var (points, pieces, _) = Meshing.Profile(profile);
            // The path is cut into Meshing.Segments straight pieces, so along a curved path the
            // swept solid is a ring of flat facets, where a full solid kernel sweeps the exact
            // surface.
            var (track, spans) = Meshing.Sample(path, Meshing.Segments, rail != null);
            bool closed = track.Count == spans.Count;
            int n = track.Count;
            var dirs = Enumerable.Range(0, closed ? n : n - 1).Select(i => (track[(i + 1) % n] - track[i]).Normalize()).ToList();
            Vec Halving(int k) => (dirs[(k - 1 + dirs.Count) % dirs.Count] + dirs[k % dirs.Count]).Normalize();
            var guide = rail == null ? null : Enumerable.Range(0, n).Select(k => rail.PointAt(rail.T0 + (rail.T1 - rail.T0) * k / (closed ? n : n - 1))).ToList();
            var current = points.ToList();
            if (guide != null)
                current.Add(guide[0]);
            if (closed)
                current = Push(current, dirs[^1], track[0], Halving(0));
            var sections = new List<List<Vec>>();
            for (int k = 0; k < n; k++)
            {
                if (k > 0 && k < n - 1 || k > 0 && closed)
                    current = Push(current, dirs[k - 1], track[k], Halving(k));
                else if (k == n - 1 && k > 0)
                    current = cutEndOff ? Push(current, dirs[k - 1], track[k], dirs[k - 1]) : current.Select(p => p + track[k] - track[k - 1]).ToList();
                if (guide != null)
                {
                    current = Follow(current, track[k], guide[k], PolyMesh.NewellNormal(current.Take(points.Count).ToList()));
                }
                sections.Add(current.Take(points.Count).ToList());
            }
            return Meshing.Stack(sections, pieces, closed);
        }

        private static List<Vec> Push(List<Vec> section, Vec along, Vec origin, Vec normal)
        {
            return section.Select(p => p + along * ((origin - p).Dot(normal) / along.Dot(normal))).ToList();
        }

        /// <summary>
        /// The section turned about the centre in its plane and scaled so that its last point comes to the target.
        /// </summary>
        private static List<Vec> Follow(List<Vec> section, Vec centre, Vec target, Vec normal)
        {
            Vec from = section[^1] - centre, to = target - centre;
            to -= normal * to.Dot(normal);
            if (from.IsZero(1e-12) || to.IsZero(1e-12))
                throw new ArgumentException("The guide rail meets the path.");
            var angle = Math.Atan2(normal.Dot(from.Cross(to)), from.Dot(to));
            var scale = to.Length / from.Length;
            return section.Select(p => centre + (p - centre).RotateAbout(normal, angle) * scale).ToList();
        }

        /// <summary>
        /// Closed sections sampled alike (piece by piece where they have the same pieces), turned the same
        /// way round, and joined straight (ruled) or through a smooth spline with the guides pulling it.
        /// </summary>
        public static SolidEntity Loft(IReadOnlyList<CurveEntity> curves, bool ruled, IReadOnlyList<CurveEntity> guides = null)
        {
            if (curves.Count < 2)
                throw new ArgumentException("A loft needs at least two cross sections.");
            var parts = curves.Select(Meshing.Parts).ToList();
            bool alike = parts.All(p => p.Count == parts[0].Count);
            var counts = alike
                ? Enumerable.Range(0, parts[0].Count).Select(k => parts.All(p => p[k] is LineEntity) ? 1 : Math.Max(8, Meshing.Segments / parts[0].Count)).ToArray()
                : null;
            var sections = new List<List<Vec>>();
            List<int> pieces = null;
            foreach (var curve in curves)
            {
                var (points, spans) = alike ? Meshing.Sample(curve, counts) : Meshing.Sample(new PolyCurveEntity(new[] { curve }), Meshing.Segments, true);
                if (points.Count != spans.Count)
                    throw new ArgumentException("A cross section of a solid loft must be closed.");
                if (sections.Count > 0)
                {
                    if (points.Count != sections[0].Count)
                        throw new ArgumentException("The cross sections cannot be matched point for point.");
                    if (PolyMesh.NewellNormal(points).Dot(PolyMesh.NewellNormal(sections[0])) < 0)
                    {
                        points = points.Take(1).Concat(points.Skip(1).Reverse()).ToList();
                        spans.Reverse();
                    }
                    if (!alike)
                    {
                        var prev = sections[^1][0];
                        int shift = Enumerable.Range(0, points.Count).MinBy(i => points[i].DistanceTo(prev));
                        points = points.Skip(shift).Concat(points.Take(shift)).ToList();
                    }
                }
                sections.Add(points);
                pieces ??= alike ? spans : spans.Select(_ => 0).ToList();
            }
            if (!ruled && (sections.Count > 2 || guides?.Count > 0))
                sections = Smooth(sections, 8);
            if (guides != null && guides.Count > 0)
                Pull(sections, guides);
            return Meshing.Stack(sections, pieces, false);
        }

        private static List<List<Vec>> Smooth(List<List<Vec>> sections, int steps)
        {
            var result = new List<List<Vec>>();
            int m = sections.Count;
            for (int j = 0; j + 1 < m; j++)
                for (int s = 0; s < steps || (j == m - 2 && s == steps); s++)
                {
                    double t = (double)s / steps;
                    result.Add(sections[j].Select((p1, i) =>
                    {
                        var p2 = sections[j + 1][i];
                        var p0 = j > 0 ? sections[j - 1][i] : p1 * 2 - p2;
                        var p3 = j + 2 < m ? sections[j + 2][i] : p2 * 2 - p1;
                        return 0.5 * (2 * p1 + (p2 - p0) * t + (2 * p0 - 5 * p1 + 4 * p2 - p3) * (t * t) + (3 * p1 - p0 - 3 * p2 + p3) * (t * t * t));
                    }).ToList());
                }
            return result;
        }

        /// <summary>
        /// Moves each section so that the point nearest each guide's start follows that guide; the other
        /// points follow the guides' moves weighted by how near round the section they are.
        /// </summary>
        private static void Pull(List<List<Vec>> sections, IReadOnlyList<CurveEntity> guides)
        {
            int count = sections.Count, n = sections[0].Count;
            var (min, max) = PolyMesh.BoundsOf(sections.SelectMany(s => s));
            var tol = 1e-3 * max.DistanceTo(min);
            var anchors = guides.Select(g =>
            {
                Vec a = g.PointAt(g.T0), b = g.PointAt(g.T1);
                int i = Enumerable.Range(0, n).MinBy(k => sections[0][k].DistanceTo(a));
                if (sections[0][i].DistanceTo(a) > tol || sections[^1].Min(p => p.DistanceTo(b)) > tol)
                    throw new ArgumentException("A guide curve does not run from the first cross section to the last.");
                return (Guide: g, Index: i);
            }).ToList();
            for (int s = 0; s < count; s++)
            {
                var moves = anchors.Select(a => a.Guide.PointAt(a.Guide.T0 + (a.Guide.T1 - a.Guide.T0) * s / (count - 1)) - sections[s][a.Index]).ToList();
                sections[s] = sections[s].Select((p, i) =>
                {
                    var weights = anchors.Select(a => 1.0 / Math.Pow(1 + Math.Min(Math.Abs(i - a.Index), n - Math.Abs(i - a.Index)), 2)).ToList();
                    return p + moves.Select((m, k) => m * weights[k]).Aggregate(Vec.Zero, (x, y) => x + y) / weights.Sum();
                }).ToList();
            }
        }

        /// <summary>
        /// The profile turned about the axis; an open profile is closed through the axis.
        /// </summary>
        public static SolidEntity Revolve(CurveEntity profile, Vec origin, Vec axis, double startAngle, double sweepAngle)
        {
            if (Math.Abs(sweepAngle) < 1e-9)
                throw new ArgumentException("The sweep angle must not be zero.");
            var a = axis.Normalize();
            var (points, pieces) = Meshing.Sample(profile);
            if (points.Count != pieces.Count)
            {
                Vec Foot(Vec p) => origin + a * (p - origin).Dot(a);
                var closing = new[] { Foot(points[^1]), Foot(points[0]) }.Where(p => !points.Any(q => q.AlmostEquals(p, 1e-9))).ToList();
                pieces.AddRange(Enumerable.Repeat(pieces.Max() + 1, closing.Count + 1));
                points.AddRange(closing);
            }
            bool full = Math.Abs(sweepAngle) >= 360 - 1e-9;
            // A full turn gets Meshing.Segments steps round the axis, and any angle at least 4, so
            // a surface of revolution comes out faceted rather than exact as a full kernel would
            // make it.
            int steps = Math.Max(4, (int)Math.Ceiling(Meshing.Segments * Math.Min(Math.Abs(sweepAngle), 360) / 360));
            var sections = Enumerable.Range(0, full ? steps : steps + 1)
                .Select(k => Xform.Rotation(origin, a, startAngle + (full ? 360 : sweepAngle) * k / steps))
                .Select(x => points.Select(x.Apply).ToList()).ToList();
            return Meshing.Stack(sections, pieces, full);
        }

        /// <summary>
        /// The surfaces' meshes welded into one, a face each; it must close.
        /// </summary>
        public static SolidEntity Join(IEnumerable<SurfaceEntity> surfaces)
        {
            var (mesh, labels) = Meshing.Joined(surfaces, true);
            var solid = new SolidEntity(mesh, labels);
            var open = solid.Mesh.EdgeUse().Count(e => e.Value != 2);
            if (!solid.Mesh.IsClosed)
                throw new ArgumentException("The surfaces do not close a volume: " + open + " mesh edges are not shared by two of them.");
            return solid;
        }

        public static SolidEntity Union(IEnumerable<ISolidEntity> solids)
        {
            var list = solids.ToList();
            if (list.Count == 0)
                throw new ArgumentException("A union needs at least one solid.");
            return (SolidEntity)list.Skip(1).Aggregate(list[0], (a, b) => a.Union(b));
        }
    }
}
