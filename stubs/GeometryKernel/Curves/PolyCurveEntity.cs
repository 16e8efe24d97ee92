// Stand-in for the geometry kernel, for this library's tests and example.
// A chain of curves, each one's end at the next one's start; curve i spans parameters [i, i + 1].
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.DesignScript.Interfaces;

namespace GeometryKernel
{
    public class PolyCurveEntity : CurveEntity, IPolyCurveEntity
    {
        public PolyCurveEntity(IReadOnlyList<CurveEntity> curves)
        {
            if (curves.Count == 0)
                throw new ArgumentException("A polycurve needs at least one curve.");
            Segments = curves.SelectMany(c => c is PolyCurveEntity p ? p.Segments : new List<CurveEntity> { c }).ToList();
        }

        public List<CurveEntity> Segments { get; }
        public override double T0 => 0;
        public override double T1 => Segments.Count;
        public override double[] Breaks => Enumerable.Range(0, Segments.Count + 1).Select(i => (double)i).ToArray();

        private (CurveEntity c, double u) Local(double t)
        {
            int i = Math.Clamp((int)Math.Floor(t), 0, Segments.Count - 1);
            var c = Segments[i];
            return (c, c.T0 + (c.T1 - c.T0) * (t - i));
        }

        public override Vec PointAt(double t)
        {
            var (c, u) = Local(t);
            return c.PointAt(u);
        }

        public override Vec DerivativeAt(double t)
        {
            var (c, u) = Local(t);
            return c.DerivativeAt(u) * (c.T1 - c.T0);
        }

        public override CurveEntity Sub(double a, double b)
        {
            if (b < a) return (CurveEntity)Sub(b, a).Reverse();
            var pieces = new List<CurveEntity>();
            for (int i = 0; i < Segments.Count; i++)
            {
                double lo = Math.Max(a, i), hi = Math.Min(b, i + 1);
                if (hi - lo < 1e-12) continue;
                var c = Segments[i];
                pieces.Add(lo == i && hi == i + 1 ? c : c.Sub(c.T0 + (c.T1 - c.T0) * (lo - i), c.T0 + (c.T1 - c.T0) * (hi - i)));
            }
            return pieces.Count == 1 ? pieces[0] : new PolyCurveEntity(pieces);
        }

        public override ICurveEntity Reverse() => new PolyCurveEntity(Segments.AsEnumerable().Reverse().Select(c => (CurveEntity)c.Reverse()).ToList());
        public override CurveEntity Mapped(Func<Vec, Vec> map) => new PolyCurveEntity(Segments.Select(c => c.Mapped(map)).ToList());

        public override CurveEntity Extended(double distance, bool atEnd)
        {
            if (IsClosed)
                throw new InvalidOperationException("A closed curve has no end to extend.");
            var list = Segments.ToList();
            int i = atEnd ? list.Count - 1 : 0;
            list[i] = list[i].Extended(distance, atEnd);
            return new PolyCurveEntity(list);
        }

        public override CurveEntity OffsetBy(double distance, Vec n) => OffsetIn(distance, false, n);

        /// <summary>
        /// Each curve offset; where two offsets part or cross, lines meet at their intersection (unless round)
        /// and other curves are joined by an arc about the original corner.
        /// </summary>
        private PolyCurveEntity OffsetIn(double distance, bool round, Vec n) =>
            Bridged(Segments.Select(c => c.OffsetBy(distance, n)).ToList(), IsClosed ? Segments.Count : Segments.Count - 1, !round, (i, p, q) =>
            {
                Vec a = p.End, b = q.Start, corner = Segments[i].End, turn = (a - corner).Cross(b - corner);
                return turn.IsZero(1e-12) ? new LineEntity(a, b) : ArcEntity.FromTo(corner, turn, a, b);
            });

        /// <summary>
        /// The pieces with the gaps at their first joints closed: two lines meet at their intersection where meetLines,
        /// other gaps get the bridge curve made from the joint's index and its two pieces.
        /// </summary>
        private static PolyCurveEntity Bridged(List<CurveEntity> pieces, int joints, bool meetLines, Func<int, CurveEntity, CurveEntity, CurveEntity> bridge)
        {
            var bridges = new CurveEntity[pieces.Count];
            for (int i = 0; i < joints; i++)
            {
                int j = (i + 1) % pieces.Count;
                if (pieces[i].End.AlmostEquals(pieces[j].Start)) continue;
                if (meetLines && pieces[i] is LineEntity a && pieces[j] is LineEntity b && LineMeet(a, b) is Vec x)
                {
                    pieces[i] = new LineEntity(a.Start, x);
                    pieces[j] = new LineEntity(x, pieces[j].End);
                }
                else bridges[i] = bridge(i, pieces[i], pieces[j]);
            }
            return new PolyCurveEntity(pieces.SelectMany((p, i) => bridges[i] == null ? new[] { p } : new[] { p, bridges[i] }).ToList());
        }

        /// <summary>
        /// The meeting point of two lines extended, null for parallel lines.
        /// </summary>
        public static Vec? LineMeet(LineEntity a, LineEntity b)
        {
            Vec d1 = a.End - a.Start, d2 = b.End - b.Start, w = a.Start - b.Start;
            double p = d1.Dot(d1), q = d1.Dot(d2), r = d2.Dot(d2), den = p * r - q * q;
            if (Math.Abs(den) < 1e-12 * p * r) return null;
            return a.Start + d1 * ((q * d2.Dot(w) - r * d1.Dot(w)) / den);
        }

        /// <summary>
        /// Chains of the curves whose ends meet within tolerance, each grown at both ends, curves reversed where needed.
        /// </summary>
        public static List<List<CurveEntity>> Group(IEnumerable<CurveEntity> curves, double tolerance)
        {
            var rest = curves.ToList();
            var groups = new List<List<CurveEntity>>();
            while (rest.Count > 0)
            {
                var chain = new List<CurveEntity> { rest[0] };
                rest.RemoveAt(0);
                for (bool grown = true; grown;)
                {
                    grown = false;
                    for (int j = 0; j < rest.Count && !grown; j++)
                    {
                        var c = rest[j];
                        Vec s = chain[0].Start, e = chain[^1].End;
                        grown = true;
                        if (e.DistanceTo(c.Start) <= tolerance) chain.Add(c);
                        else if (e.DistanceTo(c.End) <= tolerance) chain.Add((CurveEntity)c.Reverse());
                        else if (s.DistanceTo(c.End) <= tolerance) chain.Insert(0, c);
                        else if (s.DistanceTo(c.Start) <= tolerance) chain.Insert(0, (CurveEntity)c.Reverse());
                        else grown = false;
                        if (grown) rest.RemoveAt(j);
                    }
                }
                groups.Add(chain);
            }
            return groups;
        }

        /// <summary>
        /// An arc of a radius leaving p along the tangent, turning left (or right) about n by sweep radians.
        /// </summary>
        private static ArcEntity TangentArc(Vec p, Vec tangent, Vec n, double radius, double sweep, bool left)
        {
            var side = n.Cross(tangent).Normalize() * (left ? 1 : -1);
            return ArcEntity.Make(p + side * radius, left ? n : -n, radius, -side, sweep);
        }

        /// <summary>
        /// The tangent arc from p that turns toward q and stops where its tangent line runs through q; null if q lies ahead.
        /// </summary>
        private static ArcEntity TangentArcToward(Vec p, Vec tangent, Vec n, double radius, Vec q)
        {
            var left = n.Dot(tangent.Cross(q - p)) >= 0;
            var m = left ? n : -n;
            var c = p + m.Cross(tangent).Normalize() * radius;
            var dq = q - c;
            if (dq.Length <= radius)
                throw new ArgumentException("The radius is too large: the arc can't turn toward the other end.");
            var along = Math.Acos(radius / dq.Length);
            var touch = new[] { along, -along }.Select(a => c + dq.Normalize().RotateAbout(m, a) * radius)
                .First(x => m.Cross(x - c).Dot(q - x) > 0);
            double sweep = Math.Atan2(m.Dot((p - c).Cross(touch - c)), (p - c).Dot(touch - c));
            if (sweep < 0) sweep += 2 * Math.PI;
            return sweep < 1e-9 ? null : ArcEntity.Make(c, m, radius, p - c, sweep);
        }

        private Vec PlaneN => Fit.normal;

        #region IPolyCurveEntity

        public virtual int NumberOfCurves => Segments.Count;
        public virtual ICurveEntity[] Curves() => Segments.ToArray<ICurveEntity>();

        public virtual IPointEntity[] Points =>
            Segments.Select(c => c.Start).Concat(IsClosed ? Array.Empty<Vec>() : new[] { End }).Select(p => p.ToPoint()).ToArray();

        public virtual ICurveEntity CurveAtIndex(int index, bool endOrStart)
        {
            if (index < 0 || index >= Segments.Count)
                throw new ArgumentException($"The index {index} lies outside the polycurve's {Segments.Count} curves.");
            return Segments[endOrStart ? Segments.Count - 1 - index : index];
        }

        public virtual IPlaneEntity BasePlane() => PlaneEntity.ByOriginNormal(Fit.origin, Fit.normal);

        public virtual IPolyCurveEntity CloseWithLine() =>
            new PolyCurveEntity(IsClosed ? Segments : Segments.Append(new LineEntity(End, Start)).ToList());

        public virtual IPolyCurveEntity CloseWithLineAndTangentArcs(double radiusAtStart, double radiusAtEnd)
        {
            if (IsClosed) return new PolyCurveEntity(Segments);
            if (radiusAtStart < 0 || radiusAtEnd < 0)
                throw new ArgumentException("The radii must not be negative.");
            Vec n = PlaneN, endTan = UnitTangent(T1), startTan = -UnitTangent(T0);
            ArcEntity atEnd = null, atStart = null;
            for (int k = 0; k < 30; k++)
            {
                if (radiusAtEnd > 0) atEnd = TangentArcToward(End, endTan, n, radiusAtEnd, atStart?.End ?? Start);
                if (radiusAtStart > 0) atStart = TangentArcToward(Start, startTan, n, radiusAtStart, atEnd?.End ?? End);
            }
            var list = new List<CurveEntity>();
            if (atStart != null) list.Add((CurveEntity)atStart.Reverse());
            list.AddRange(Segments);
            if (atEnd != null) list.Add(atEnd);
            list.Add(new LineEntity(atEnd?.End ?? End, atStart?.End ?? Start));
            return new PolyCurveEntity(list);
        }

        /// <summary>
        /// Adds a tangent arc at the start (endOrStart true) or the end, turning left about the polycurve's plane normal.
        /// </summary>
        public virtual IPolyCurveEntity ExtendWithArc(double length, double radius, bool endOrStart)
        {
            if (length <= 0 || radius <= 0)
                throw new ArgumentException("The length and the radius must be positive.");
            bool atStart = endOrStart;
            var p = atStart ? Start : End;
            var tan = atStart ? -UnitTangent(T0) : UnitTangent(T1);
            return Attach(TangentArc(p, tan, PlaneN, radius, length / radius, true), atStart);
        }

        private PolyCurveEntity Attach(CurveEntity outward, bool atStart) =>
            new PolyCurveEntity(atStart ? new[] { (CurveEntity)outward.Reverse() }.Concat(Segments).ToList() : Segments.Append(outward).ToList());

        /// <summary>
        /// Adds an elliptical arc at the end (endOrStart true) or the start: the ellipse of the radii meets the polycurve
        /// tangentially at its parameter endEllipseParameter (0 to 1 round the ellipse) and runs on for the length.
        /// </summary>
        public virtual IPolyCurveEntity ExtendWithEllipse(double length, double radius1, double radius2, double endEllipseParameter, bool endOrStart)
        {
            if (length <= 0 || radius1 <= 0 || radius2 <= 0)
                throw new ArgumentException("The length and the radii must be positive.");
            bool atStart = !endOrStart;
            var p = atStart ? Start : End;
            var tan = atStart ? -UnitTangent(T0) : UnitTangent(T1);
            var n = PlaneN;
            var theta = 2 * Math.PI * endEllipseParameter;
            var turn = Math.Atan2(radius2 * Math.Cos(theta), -radius1 * Math.Sin(theta));
            var u = tan.RotateAbout(n, -turn);
            Vec x = u * radius1, y = n.Cross(u) * radius2;
            var full = new EllipseArcEntity(p - x * Math.Cos(theta) - y * Math.Sin(theta), x, y, theta, 2 * Math.PI);
            if (length > full.Length)
                throw new ArgumentException("The length is longer than the ellipse.");
            return Attach(full.Sub(0, full.TAtLength(length)), atStart);
        }

        /// <summary>
        /// Rounds each corner that turns clockwise (clockwise_corners) or counterclockwise, seen from the side where the
        /// curve runs clockwise (against the plane normal), with an arc of the radius, cutting back both curves by radius * tan(turn / 2).
        /// </summary>
        public virtual IPolyCurveEntity Fillet(double radius, bool clockwise_corners)
        {
            if (radius <= 0)
                throw new ArgumentException("The radius must be positive.");
            var n = PlaneN;
            int count = Segments.Count, joints = IsClosed ? count : count - 1;
            double[] cutEnd = new double[count], cutStart = new double[count];
            var arcs = new ArcEntity[count];
            for (int i = 0; i < joints; i++)
            {
                int j = (i + 1) % count;
                Vec d1 = Segments[i].UnitTangent(Segments[i].T1), d2 = Segments[j].UnitTangent(Segments[j].T0);
                var turn = d1.AngleTo(d2);
                if (turn < 1e-6 || (n.Dot(d1.Cross(d2)) > 0) != clockwise_corners) continue;
                cutEnd[i] = cutStart[j] = radius * Math.Tan(turn / 2);
            }
            var pieces = new List<CurveEntity>();
            for (int i = 0; i < count; i++)
            {
                var c = Segments[i];
                if (cutStart[i] + cutEnd[i] >= c.Length)
                    throw new ArgumentException("The fillet radius is too large for the curves at the corners.");
                pieces.Add(c.Sub(c.TAtLength(cutStart[i]), c.TAtLength(c.Length - cutEnd[i])));
            }
            var result = new List<CurveEntity>();
            for (int i = 0; i < count; i++)
            {
                result.Add(pieces[i]);
                if (cutEnd[i] > 0)
                {
                    var a = pieces[i];
                    var b = pieces[(i + 1) % count];
                    result.Add(ArcFromTangent(a.End, b.Start, a.UnitTangent(a.T1)));
                }
            }
            return new PolyCurveEntity(result);
        }

        /// <summary>
        /// The arc from start to end that leaves start along the tangent.
        /// </summary>
        public static ArcEntity ArcFromTangent(Vec start, Vec end, Vec tangent)
        {
            var chord = end - start;
            var n = tangent.Cross(chord);
            if (n.IsZero(1e-12 * Math.Max(1, chord.Length)))
                throw new ArgumentException("The end lies on the tangent line: no arc leaves along it.");
            var toCenter = n.Cross(tangent).Normalize();
            var r = chord.Dot(chord) / (2 * chord.Dot(toCenter));
            return ArcEntity.FromTo(start + toCenter * r, n, start, end);
        }

        /// <summary>
        /// Closes the gaps at the joints: with a trim length, both curves are cut back by it and blended;
        /// without, two lines are made to meet at their intersection and other gaps are blended.
        /// </summary>
        public virtual IPolyCurveEntity Heal(double trimLength)
        {
            if (trimLength < 0)
                throw new ArgumentException("The trim length must not be negative.");
            var pieces = Segments.Select(c => trimLength > 0 && c.Length > 2 * trimLength ? c.Sub(c.TAtLength(trimLength), c.TAtLength(c.Length - trimLength)) : c).ToList();
            int joints = pieces.Count == 1 ? 0 : Start.DistanceTo(End) < 1e-3 * Length ? pieces.Count : pieces.Count - 1;
            return Bridged(pieces, joints, trimLength == 0, (i, a, b) => NurbsCurveEntity.Blend(a, true, b, false, false));
        }

        public virtual ICurveEntity Offset(double signedDistance, bool extendCircular) => OffsetIn(signedDistance, extendCircular, PlaneNormal);

        public virtual ICurveEntity[] OffsetMany(double signedDistance, bool extendCircular, IVectorEntity planeNormal) =>
            new ICurveEntity[] { OffsetIn(signedDistance, extendCircular, planeNormal?.ToVec().Normalize() ?? PlaneNormal) };

        #endregion
    }
}
