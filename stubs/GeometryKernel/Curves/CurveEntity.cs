// Stand-in for the geometry kernel, for this library's tests and example.
// A curve: an evaluator on its parameter range [T0, T1] plus its defining data in each subclass.
// The members of ICurveEntity take and give parameters normalised to [0, 1] over [T0, T1]; they work
// for any subclass by sampling the evaluator piece by piece (Breaks), and subclasses override them
// where a closed form exists.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.DesignScript.Interfaces;

namespace GeometryKernel
{
    public abstract partial class CurveEntity : GeometryEntity, ICurveEntity
    {
        public abstract double T0 { get; }
        public abstract double T1 { get; }
        public abstract Vec PointAt(double t);

        /// <summary>
        /// First derivative; by central differences (second-order one-sided ones at the ends) unless a subclass knows it in closed form.
        /// </summary>
        public virtual Vec DerivativeAt(double t)
        {
            var h = 1e-5 * (T1 - T0);
            if (t - h < T0) h = -h;
            else if (t + h <= T1) return (PointAt(t + h) - PointAt(t - h)) / (2 * h);
            return (PointAt(t) * 3 - PointAt(t - h) * 4 + PointAt(t - 2 * h)) / (2 * h);
        }

        /// <summary>
        /// Parameters where the curve may turn a corner or change its formula, T0 and T1 included.
        /// </summary>
        public virtual double[] Breaks => new[] { T0, T1 };

        /// <summary>
        /// Second derivative, by differences of the first.
        /// </summary>
        public Vec SecondDerivativeAt(double t)
        {
            var h = 1e-4 * (T1 - T0);
            double a = Math.Max(T0, t - h), b = Math.Min(T1, t + h);
            return (DerivativeAt(b) - DerivativeAt(a)) / (b - a);
        }

        public Vec Start => PointAt(T0);
        public Vec End => PointAt(T1);
        public Vec UnitTangent(double t) => DerivativeAt(t).Normalize();

        protected double ToT(double param)
        {
            if (double.IsNaN(param) || param < -1e-9 || param > 1 + 1e-9)
                throw new ArgumentException($"The parameter {param} lies outside the curve's range [0, 1].");
            return T0 + (T1 - T0) * Math.Clamp(param, 0, 1);
        }

        protected double ToParam(double t) => (t - T0) / (T1 - T0);

        #region Sampling: lengths, closest points, planes

        private static readonly double[] GaussX = { -0.9061798459386640, -0.5384693101056831, 0, 0.5384693101056831, 0.9061798459386640 };
        private static readonly double[] GaussW = { 0.2369268850561891, 0.4786286704993665, 0.5688888888888889, 0.4786286704993665, 0.2369268850561891 };
        private const int PanelsPerPiece = 32;
        private double[] grid, cumulative;

        /// <summary>
        /// Arc length between two parameters (a &lt;= b) by five-point Gauss quadrature on the speed.
        /// </summary>
        public double Integrate(double a, double b, int panels = 1)
        {
            double sum = 0, h = (b - a) / panels;
            for (int i = 0; i < panels; i++)
                for (int k = 0; k < 5; k++)
                    sum += GaussW[k] * DerivativeAt(a + h * (i + 0.5 + 0.5 * GaussX[k])).Length * h / 2;
            return sum;
        }

        private void BuildLengthTable()
        {
            if (grid != null)
                return;
            var g = SampleParameters(PanelsPerPiece);
            var c = new double[g.Length];
            for (int i = 1; i < g.Length; i++)
                c[i] = c[i - 1] + Integrate(g[i - 1], g[i]);
            cumulative = c;
            grid = g;
        }

        private int Panel(double t)
        {
            int i = Array.BinarySearch(grid, t);
            if (i < 0) i = ~i - 1;
            return Math.Clamp(i, 0, grid.Length - 2);
        }

        /// <summary>
        /// Arc length from T0 to t.
        /// </summary>
        public virtual double LengthTo(double t)
        {
            BuildLengthTable();
            int i = Panel(t);
            return cumulative[i] + Integrate(grid[i], t);
        }

        /// <summary>
        /// The parameter at an arc length from T0, by Newton steps kept inside one panel.
        /// </summary>
        public virtual double TAtLength(double s)
        {
            BuildLengthTable();
            int i = Array.BinarySearch(cumulative, s);
            if (i < 0) i = ~i - 1;
            i = Math.Clamp(i, 0, grid.Length - 2);
            double lo = grid[i], hi = grid[i + 1], t = lo + (hi - lo) * (s - cumulative[i]) / Math.Max(cumulative[i + 1] - cumulative[i], 1e-300);
            for (int k = 0; k < 60 && hi - lo > 1e-14 * (T1 - T0); k++)
            {
                var f = cumulative[i] + Integrate(grid[i], t) - s;
                if (Math.Abs(f) < 1e-12) break;
                if (f > 0) hi = t; else lo = t;
                var next = t - f / Math.Max(DerivativeAt(t).Length, 1e-300);
                t = next > lo && next < hi ? next : (lo + hi) / 2;
            }
            return t;
        }

        public virtual double TotalLength
        {
            get { BuildLengthTable(); return cumulative[^1]; }
        }

        /// <summary>
        /// Parameters spread over every piece, perPiece steps a piece.
        /// </summary>
        public double[] SampleParameters(int perPiece)
        {
            var b = Breaks;
            var ts = new List<double> { b[0] };
            for (int i = 0; i + 1 < b.Length; i++)
                for (int k = 1; k <= perPiece; k++)
                    ts.Add(b[i] + (b[i + 1] - b[i]) * k / perPiece);
            return ts.ToArray();
        }

        public Vec[] Samples(int perPiece) => SampleParameters(perPiece).Select(PointAt).ToArray();

        /// <summary>
        /// The parameter of the curve's point nearest to q: the best of a sampling, refined by golden sections.
        /// </summary>
        public virtual double ClosestT(Vec q)
        {
            var ts = SampleParameters(32);
            int best = 0;
            double bestD = double.MaxValue;
            for (int i = 0; i < ts.Length; i++)
            {
                var d = PointAt(ts[i]).DistanceTo(q);
                if (d < bestD) { bestD = d; best = i; }
            }
            return MinimizeNear(ts, best, t => PointAt(t).DistanceTo(q));
        }

        protected static double MinimizeNear(double[] ts, int best, Func<double, double> f)
        {
            double a = ts[Math.Max(0, best - 1)], b = ts[Math.Min(ts.Length - 1, best + 1)];
            const double g = 0.6180339887498949;
            double x1 = b - g * (b - a), x2 = a + g * (b - a), f1 = f(x1), f2 = f(x2);
            for (int k = 0; k < 80; k++)
            {
                if (f1 < f2) { b = x2; x2 = x1; f2 = f1; x1 = b - g * (b - a); f1 = f(x1); }
                else { a = x1; x1 = x2; f1 = f2; x2 = a + g * (b - a); f2 = f(x2); }
            }
            var m = (a + b) / 2;
            return new[] { ts[best], m }.OrderBy(f).First();
        }

        public Vec ClosestPoint(Vec q) => PointAt(ClosestT(q));

        /// <summary>
        /// The parameters of the nearest points of two curves: the nearest pair of samples, refined by Gauss-Newton steps.
        /// </summary>
        public static (double ta, double tb, double distance) ClosestPair(CurveEntity a, CurveEntity b)
        {
            double[] sa = a.SampleParameters(32), sb = b.SampleParameters(32);
            Vec[] pa = sa.Select(a.PointAt).ToArray(), pb = sb.Select(b.PointAt).ToArray();
            double u = sa[0], v = sb[0], best = double.MaxValue;
            for (int i = 0; i < pa.Length; i++)
                for (int j = 0; j < pb.Length; j++)
                    if (pa[i].DistanceTo(pb[j]) < best) { best = pa[i].DistanceTo(pb[j]); u = sa[i]; v = sb[j]; }
            for (int k = 0; k < 50; k++)
            {
                Vec r = a.PointAt(u) - b.PointAt(v), da = a.DerivativeAt(u), db = b.DerivativeAt(v);
                double m11 = da.Dot(da), m12 = -da.Dot(db), m22 = db.Dot(db), g1 = da.Dot(r), g2 = -db.Dot(r), det = m11 * m22 - m12 * m12;
                if (Math.Abs(det) < 1e-18 * m11 * m22) break;
                double du = -(m22 * g1 - m12 * g2) / det, dv = -(m11 * g2 - m12 * g1) / det;
                u = Math.Clamp(u + du, a.T0, a.T1);
                v = Math.Clamp(v + dv, b.T0, b.T1);
                if (Math.Abs(du) + Math.Abs(dv) < 1e-15) break;
            }
            return (u, v, a.PointAt(u).DistanceTo(b.PointAt(v)));
        }

        private (Vec origin, Vec normal, double deviation, double size)? fit;

        /// <summary>
        /// The least-squares plane of the curve's samples, its normal turned so that the curve runs
        /// counterclockwise about it; a straight curve gets the normal nearest to the global Z axis.
        /// </summary>
        public (Vec origin, Vec normal, double deviation, double size) Fit
        {
            get
            {
                if (fit != null) return fit.Value;
                var pts = Samples(16);
                var c = pts.Aggregate(Vec.Zero, (a, p) => a + p) / pts.Length;
                var (values, vectors) = PlaneEntity.SymmetricEigen(PlaneEntity.Scatter(pts.Select(p => p - c)));
                var order = Enumerable.Range(0, 3).OrderBy(i => values[i]).ToArray();
                Vec n;
                if (values[order[1]] < 1e-20 * Math.Max(1, values[order[2]]))
                    n = UpNormal(vectors[order[2]]);
                else
                {
                    n = vectors[order[0]].Normalize();
                    var newell = Vec.Zero;
                    for (int i = 0; i < pts.Length; i++)
                        newell += (pts[i] - c).Cross(pts[(i + 1) % pts.Length] - c);
                    if (newell.Dot(n) < 0) n = -n;
                }
                var dev = pts.Max(p => Math.Abs((p - c).Dot(n)));
                fit = (c, n, dev, pts.Max(p => p.DistanceTo(c)));
                return fit.Value;
            }
        }

        /// <summary>
        /// The unit vector perpendicular to a direction that is nearest to the global Z axis (X for a vertical direction).
        /// </summary>
        public static Vec UpNormal(Vec direction)
        {
            var d = direction.Normalize();
            var up = Vec.UnitZ - d * d.Z;
            return up.IsZero(1e-9) ? (Vec.UnitX - d * d.X).Normalize() : up.Normalize();
        }

        public bool Planar => Fit.deviation < 1e-6 * Math.Max(1, Fit.size);

        public Vec PlaneNormal => Planar ? Fit.normal : throw new InvalidOperationException("The curve is not planar: it has no normal.");

        /// <summary>
        /// The normal at t: in the curve's plane, to the left of the tangent; off a plane, toward the centre of curvature.
        /// </summary>
        public Vec NormalAt(double t)
        {
            var tan = UnitTangent(t);
            if (Planar) return Fit.normal.Cross(tan).Normalize();
            var k = SecondDerivativeAt(t);
            k -= tan * k.Dot(tan);
            return k.IsZero(1e-9) ? tan.AnyPerpendicular() : k.Normalize();
        }

        public Xform FrameAt(double t)
        {
            Vec z = UnitTangent(t), x = NormalAt(t);
            return new Xform(PointAt(t), x, z.Cross(x), z);
        }

        #endregion

        #region Pieces: sub-ranges, maps, extension, offsets

        /// <summary>
        /// The piece between parameters a and b (b &lt; a reverses it); a and b may lie outside [T0, T1] where the evaluator extrapolates.
        /// </summary>
        public virtual CurveEntity Sub(double a, double b)
        {
            var k = b - a;
            var breaks = Breaks.Where(x => (x - a) * (x - b) < 0).Select(x => (x - a) / k).Append(0).Append(1).OrderBy(x => x).ToArray();
            return new FuncCurve(t => PointAt(a + k * t), t => DerivativeAt(a + k * t) * k, breaks);
        }

        /// <summary>
        /// The curve with every point moved by a map.
        /// </summary>
        public virtual CurveEntity Mapped(Func<Vec, Vec> map)
        {
            var b = Breaks.Select(ToParam).ToArray();
            return Straightened(new FuncCurve(t => map(PointAt(T0 + (T1 - T0) * t)), null, b));
        }

        /// <summary>
        /// A line in place of a curve that runs straight from its start to its end.
        /// </summary>
        public static CurveEntity Straightened(CurveEntity c)
        {
            var pts = c.Samples(16);
            var d = pts[^1] - pts[0];
            if (d.IsZero()) return c;
            var along = pts.Select(p => (p - pts[0]).Dot(d) / d.Dot(d)).ToArray();
            bool straight = pts.Zip(along, (p, a) => (pts[0] + d * a).DistanceTo(p) < 1e-9 * d.Length).All(x => x)
                && along.Zip(along.Skip(1), (a, b) => b >= a - 1e-12).All(x => x);
            return straight ? new LineEntity(pts[0], pts[^1]) : c;
        }

        /// <summary>
        /// Whether PointAt continues the curve's own formula past its ends.
        /// </summary>
        protected virtual bool Extrapolates => false;

        public virtual CurveEntity Extended(double distance, bool atEnd)
        {
            if (distance < 0)
                throw new ArgumentException("The extension distance must not be negative.");
            if (IsClosed)
                throw new InvalidOperationException("A closed curve has no end to extend.");
            if (distance == 0) return this;
            if (Extrapolates)
            {
                double from = atEnd ? T1 : T0, dir = atEnd ? 1 : -1, step = (T1 - T0) * distance / TotalLength;
                double lo = 0, hi = step;
                while (Integrate(Math.Min(from, from + dir * hi), Math.Max(from, from + dir * hi), 16) < distance) { lo = hi; hi *= 2; }
                for (int k = 0; k < 60; k++)
                {
                    var mid = (lo + hi) / 2;
                    if (Integrate(Math.Min(from, from + dir * mid), Math.Max(from, from + dir * mid), 16) < distance) lo = mid; else hi = mid;
                }
                return atEnd ? Sub(T0, T1 + hi) : Sub(T0 - hi, T1);
            }
            var p = atEnd ? End : Start;
            var tan = UnitTangent(atEnd ? T1 : T0) * (atEnd ? 1 : -1);
            var line = atEnd ? new LineEntity(p, p + tan * distance) : new LineEntity(p + tan * distance, p);
            return new PolyCurveEntity(atEnd ? new CurveEntity[] { this, line } : new CurveEntity[] { line, this });
        }

        /// <summary>
        /// The curve moved sideways in the plane with normal n: a positive distance goes along tangent x n.
        /// </summary>
        public virtual CurveEntity OffsetBy(double distance, Vec n)
        {
            var b = Breaks.Select(ToParam).ToArray();
            return new FuncCurve(t =>
            {
                var u = T0 + (T1 - T0) * t;
                return PointAt(u) + UnitTangent(u).Cross(n).Normalize() * distance;
            }, null, b);
        }

        #endregion

        #region ICurveEntity

        public virtual double Length => TotalLength;
        public virtual bool IsClosed => Start.AlmostEquals(End);
        public virtual bool IsPlanar => Planar;
        public virtual IPointEntity StartPoint => Start.ToPoint();
        public virtual IPointEntity EndPoint => End.ToPoint();
        public virtual IVectorEntity Normal => PlaneNormal.ToVector();
        public virtual double StartParameter() => ToParam(T0);
        public virtual double EndParameter() => ToParam(T1);

        public virtual IPointEntity PointAtParameter(double param) => PointAt(ToT(param)).ToPoint();
        public virtual IVectorEntity TangentAtParameter(double param) => UnitTangent(ToT(param)).ToVector();
        public virtual IVectorEntity NormalAtParameter(double param) => NormalAt(ToT(param)).ToVector();
        public virtual IVectorEntity NormalAtParameter(double param, bool side) => (NormalAt(ToT(param)) * (side ? -1 : 1)).ToVector();
        public virtual ICoordinateSystemEntity CoordinateSystemAtParameter(double param) => new CoordinateSystemEntity(FrameAt(ToT(param)));

        public virtual ICoordinateSystemEntity HorizontalFrameAtParameter(double param)
        {
            var t = ToT(param);
            var d = DerivativeAt(t);
            var x = new Vec(d.X, d.Y, 0);
            x = x.IsZero(1e-12) ? Vec.UnitX : x.Normalize();
            return new CoordinateSystemEntity(new Xform(PointAt(t), x, Vec.UnitZ.Cross(x), Vec.UnitZ));
        }

        private IPlaneEntity PlaneAt(double t)
        {
            var z = UnitTangent(t);
            var x = Vec.UnitZ.Cross(z);
            return PlaneEntity.ByOriginNormalXAxis(PointAt(t), z, x.IsZero(1e-9) ? Vec.UnitX : x);
        }

        public virtual IPlaneEntity PlaneAtParameter(double param) => PlaneAt(ToT(param));

        protected double TAtLengthChecked(double segmentLength)
        {
            if (double.IsNaN(segmentLength) || segmentLength < -1e-9 || segmentLength > Length + 1e-9)
                throw new ArgumentException($"The length {segmentLength} lies outside the curve's length [0, {Length}].");
            return TAtLength(Math.Clamp(segmentLength, 0, Length));
        }

        public virtual IPointEntity PointAtSegmentLength(double segmentLength) => PointAt(TAtLengthChecked(segmentLength)).ToPoint();
        public virtual ICoordinateSystemEntity CoordinateSystemAtSegmentLength(double segmentLength) => new CoordinateSystemEntity(FrameAt(TAtLengthChecked(segmentLength)));
        public virtual IPlaneEntity PlaneAtSegmentLength(double segmentLength) => PlaneAt(TAtLengthChecked(segmentLength));
        public virtual double SegmentLengthAtParameter(double parameter) => LengthTo(ToT(parameter));
        public virtual double ParameterAtSegmentLength(double segmentLength) => ToParam(TAtLengthChecked(segmentLength));

        public virtual double SegmentLengthBetweenParameters(double startParam, double endParam)
        {
            return Math.Abs(LengthTo(ToT(endParam)) - LengthTo(ToT(startParam)));
        }

        public virtual double ParameterAtPoint(IPointEntity point) => ToParam(ClosestT(point.ToVec()));

        private static void CheckDivisions(int divisions)
        {
            if (divisions <= 0)
                throw new ArgumentException("The number of divisions must be positive.");
        }

        public virtual IPointEntity[] PointsAtEqualSegmentLength(int divisions)
        {
            CheckDivisions(divisions);
            return Enumerable.Range(1, divisions - 1).Select(i => PointAt(TAtLength(Length * i / divisions)).ToPoint()).ToArray();
        }

        /// <summary>
        /// The parameter where the chord from t0 first reaches the given length, NaN where it never does.
        /// </summary>
        public double ChordT(double t0, double chord, bool forward)
        {
            var p0 = PointAt(t0);
            double h = (T1 - T0) / 512 * (forward ? 1 : -1), prev = t0;
            for (var t = t0 + h; forward ? t < T1 + h / 2 : t > T0 + h / 2; t += h)
            {
                var u = forward ? Math.Min(t, T1) : Math.Max(t, T0);
                if (PointAt(u).DistanceTo(p0) >= chord)
                {
                    double lo = prev, hi = u;
                    for (int k = 0; k < 60; k++)
                    {
                        var mid = (lo + hi) / 2;
                        if (PointAt(mid).DistanceTo(p0) < chord) lo = mid; else hi = mid;
                    }
                    return (lo + hi) / 2;
                }
                prev = u;
            }
            return double.NaN;
        }

        private double ChordTChecked(double t0, double chord, bool forward)
        {
            var t = ChordT(t0, chord, forward);
            if (double.IsNaN(t))
                throw new ArgumentException($"No point of the curve lies at chord length {chord} from there.");
            return t;
        }

        public virtual double ParameterAtChordLength(double chordLength, double parameter, bool forward) => ToParam(ChordTChecked(ToT(parameter), chordLength, forward));
        public virtual IPointEntity PointAtChordLength(double chordLength, double parameterLocation, bool forward) => PointAt(ChordTChecked(ToT(parameterLocation), chordLength, forward)).ToPoint();

        /// <summary>
        /// Interior points that cut the curve into pieces of equal chord: the chord is found by bisection.
        /// </summary>
        public virtual IPointEntity[] PointsAtEqualChordLength(int divisions)
        {
            CheckDivisions(divisions);
            double lo = 0, hi = Length;
            var ts = new List<double>();
            for (int k = 0; k < 60; k++)
            {
                var c = (lo + hi) / 2;
                ts.Clear();
                double t = T0;
                for (int i = 1; i < divisions && !double.IsNaN(t); i++)
                    ts.Add(t = ChordT(t, c, true));
                if (double.IsNaN(t) || End.DistanceTo(PointAt(t)) < c) hi = c; else lo = c;
            }
            return ts.Select(t => PointAt(t).ToPoint()).ToArray();
        }

        public virtual IPointEntity[] PointsAtSegmentLengthFromPoint(IPointEntity point, double segmentLength)
        {
            if (segmentLength <= 0)
                throw new ArgumentException("The segment length must be positive.");
            var s0 = LengthTo(ClosestT(point.ToVec()));
            var first = s0 - Math.Floor(s0 / segmentLength + 1e-9) * segmentLength;
            var result = new List<IPointEntity>();
            for (var s = first; IsClosed ? s < Length - 1e-9 : s <= Length + 1e-9; s += segmentLength)
                result.Add(PointAt(TAtLength(Math.Min(s, Length))).ToPoint());
            return result.ToArray();
        }

        public virtual IPointEntity[] PointsAtChordLengthFromPoint(IPointEntity point, double chordLength)
        {
            if (chordLength <= 0)
                throw new ArgumentException("The chord length must be positive.");
            var t0 = ClosestT(point.ToVec());
            var ts = new List<double> { t0 };
            for (var t = ChordT(t0, chordLength, false); !double.IsNaN(t); t = ChordT(t, chordLength, false)) ts.Insert(0, t);
            for (var t = ChordT(t0, chordLength, true); !double.IsNaN(t); t = ChordT(t, chordLength, true)) ts.Add(t);
            return ts.Select(t => PointAt(t).ToPoint()).ToArray();
        }

        public virtual ICurveEntity Reverse() => Sub(T1, T0);

        public virtual ICurveEntity TrimByParameter(double startParameter, double endParameter)
        {
            if (endParameter <= startParameter)
                throw new ArgumentException("The start parameter must lie below the end parameter.");
            return Sub(ToT(startParameter), ToT(endParameter));
        }

        public virtual ICurveEntity TrimByStartParameter(double startParameter) => TrimByParameter(startParameter, 1);
        public virtual ICurveEntity TrimByEndParameter(double endParameter) => TrimByParameter(0, endParameter);

        /// <summary>
        /// The pieces between the given parameters (those at 0 and 1 added), in order; parameters are checked and sorted.
        /// </summary>
        private List<ICurveEntity> Pieces(IEnumerable<double> parameters, bool addEnds)
        {
            var ps = parameters.Select(p => ToParam(ToT(p))).Where(p => !addEnds || (p > 1e-9 && p < 1 - 1e-9)).OrderBy(p => p).ToList();
            if (addEnds) { ps.Insert(0, 0); ps.Add(1); }
            var pieces = new List<ICurveEntity>();
            for (int i = 0; i + 1 < ps.Count; i++)
                if (ps[i + 1] - ps[i] > 1e-9)
                    pieces.Add(Sub(ToT(ps[i]), ToT(ps[i + 1])));
            return pieces;
        }

        public virtual ICurveEntity[] TrimInteriorByParameter(double startParameter, double endParameter)
        {
            double a = ToT(startParameter), b = ToT(endParameter);
            if (b <= a)
                throw new ArgumentException("The start parameter must lie below the end parameter.");
            var result = new List<ICurveEntity>();
            if (a > T0) result.Add(Sub(T0, a));
            if (b < T1) result.Add(Sub(b, T1));
            return result.ToArray();
        }

        public virtual ICurveEntity[] TrimSegmentsByParameter(double[] parameters) => TrimSegmentsByParameter(parameters, true);

        /// <summary>
        /// The pieces between consecutive given parameters, numbered from 0; even ones or odd ones are dropped.
        /// </summary>
        public virtual ICurveEntity[] TrimSegmentsByParameter(double[] parameters, bool discardEvenSegments)
        {
            return Pieces(parameters, false).Where((c, i) => i % 2 == (discardEvenSegments ? 1 : 0)).ToArray();
        }

        public virtual ICurveEntity[] SplitByParameter(double[] parameters) => Pieces(parameters, true).ToArray();
        public virtual ICurveEntity[] SplitByPoints(IPointEntity[] points) => Pieces(points.Select(p => ToParam(ClosestT(p.ToVec()))), true).ToArray();

        public virtual IPolyCurveEntity Join(ICurveEntity[] curves)
        {
            var chain = PolyCurveEntity.Group(new[] { this }.Concat(curves.Cast<CurveEntity>()), Vec.Tol);
            if (chain.Count != 1)
                throw new InvalidOperationException("The curves' ends don't meet: they can't be joined into one polycurve.");
            return new PolyCurveEntity(chain[0]);
        }

        public virtual ICurveEntity Extend(double distance, IPointEntity pickSide)
        {
            var p = pickSide.ToVec();
            return Extended(distance, p.DistanceTo(End) < p.DistanceTo(Start));
        }

        public virtual ICurveEntity ExtendStart(double distance) => Extended(distance, false);
        public virtual ICurveEntity ExtendEnd(double distance) => Extended(distance, true);

        public virtual ICurveEntity Offset(double distance) => OffsetBy(distance, PlaneNormal);

        public virtual ICurveEntity[] OffsetMany(double signedDistance, IVectorEntity planeNormal)
        {
            return new ICurveEntity[] { OffsetBy(signedDistance, planeNormal?.ToVec().Normalize() ?? PlaneNormal) };
        }

        public virtual ICurveEntity PullOntoPlane(IPlaneEntity plane)
        {
            var pl = plane.ToPlane();
            return Mapped(p => p - pl.Normal * (p - pl.Origin).Dot(pl.Normal));
        }

        /// <summary>
        /// Lines and arcs through the curve's points, halved until the quarter points lie within tolerance (a piece whose ends meet always).
        /// </summary>
        public virtual ICurveEntity[] ApproximateWithArcAndLineSegments()
        {
            var tol = 1e-4 * Math.Max(1, Length);
            var result = new List<ICurveEntity>();
            void Approximate(double a, double b, int depth)
            {
                double m = (a + b) / 2;
                var piece = PointAt(a).AlmostEquals(PointAt(b)) ? null : LineOrArc(PointAt(a), PointAt(m), PointAt(b), tol);
                if (depth < 12 && (piece == null || new[] { (a + m) / 2, (m + b) / 2 }.Any(q => piece.ClosestPoint(PointAt(q)).DistanceTo(PointAt(q)) > tol)))
                {
                    Approximate(a, m, depth + 1);
                    Approximate(m, b, depth + 1);
                }
                else result.Add(piece);
            }
            var br = Breaks;
            for (int i = 0; i + 1 < br.Length; i++)
                Approximate(br[i], br[i + 1], 0);
            return result.ToArray();
        }

        /// <summary>
        /// A line from a to c where b lies on it within tolerance, else the arc through a, b and c.
        /// </summary>
        public static CurveEntity LineOrArc(Vec a, Vec b, Vec c, double tol)
        {
            var line = new LineEntity(a, c);
            return line.ClosestPoint(b).DistanceTo(b) <= tol ? line : ArcEntity.ByThreePoints(a, b, c);
        }

        /// <summary>
        /// Cubic interpolation of each piece, the pieces joined with corners.
        /// </summary>
        public virtual INurbsCurveEntity ToNurbsCurve() => NurbsCurveEntity.FromCurve(this);

        /// <summary>
        /// The simplest of a line, an arc and NURBS curves through more and more points that stays within tolerance; else this curve.
        /// </summary>
        public virtual ICurveEntity Simplify(double tolerance)
        {
            if (tolerance <= 0)
                throw new ArgumentException("The tolerance must be positive.");
            var check = Samples(16);
            bool Within(CurveEntity c) => check.All(p => c.ClosestPoint(p).DistanceTo(p) <= tolerance);
            var candidates = new List<Func<CurveEntity>>
            {
                () => new LineEntity(Start, End),
                () => IsClosed ? CircleEntity.ByThreePoints(PointAt(T0), PointAt(T0 + (T1 - T0) / 3), PointAt(T0 + 2 * (T1 - T0) / 3)) : ArcEntity.ByThreePoints(Start, PointAt((T0 + T1) / 2), End),
            };
            for (int n = 4; n <= 128; n *= 2)
            {
                var count = n;
                candidates.Add(() => NurbsCurveEntity.Interpolate(Enumerable.Range(0, count + 1).Select(i => PointAt(T0 + (T1 - T0) * i / count)).ToArray(), 3, false));
            }
            foreach (var make in candidates)
            {
                CurveEntity c;
                try { c = make(); } catch (ArgumentException) { continue; }
                if (Within(c)) return c;
            }
            return this;
        }

        #endregion
    }

    /// <summary>
    /// A curve given by an evaluator on [0, 1]: pieces, maps and offsets of other curves.
    /// </summary>
    public class FuncCurve : CurveEntity
    {
        private readonly Func<double, Vec> point, derivative;
        private readonly double[] breaks;

        public FuncCurve(Func<double, Vec> point, Func<double, Vec> derivative = null, double[] breaks = null)
        {
            this.point = point;
            this.derivative = derivative;
            this.breaks = breaks ?? new double[] { 0, 1 };
        }

        public override double T0 => 0;
        public override double T1 => 1;
        public override double[] Breaks => breaks;
        public override Vec PointAt(double t) => point(t);
        public override Vec DerivativeAt(double t) => derivative != null ? derivative(t) : base.DerivativeAt(t);
    }
}
