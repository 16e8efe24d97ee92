// Stand-in for the geometry kernel, for this library's tests and example.
// B-spline math shared by NURBS curves and surfaces.
using System;
using System.Linq;

namespace GeometryKernel
{
    /// <summary>
    /// B-spline arithmetic: knot spans, basis functions, knot vectors, interpolation.
    /// </summary>
    public static class Nurbs
    {
        public static void Check(double[] knots, int degree, int count)
        {
            if (degree < 1 || degree >= count)
                throw new ArgumentException("The degree must be at least 1 and less than the number of control points.");
            if (knots.Length != count + degree + 1)
                throw new ArgumentException("There must be as many knots as control points plus the degree plus one.");
            if (knots.Zip(knots.Skip(1)).Any(k => k.Second < k.First) || knots[count] <= knots[degree])
                throw new ArgumentException("The knots must not decrease and must span a range.");
        }

        public static int Span(double[] knots, int p, int n, double t)
        {
            int i = p;
            while (i < n - 1 && t >= knots[i + 1]) i++;
            return i;
        }

        /// <summary>
        /// The p + 1 basis functions that are not zero on the span (Cox-de Boor).
        /// </summary>
        public static double[] Basis(double[] knots, int p, int span, double t)
        {
            var n = new double[p + 1];
            var left = new double[p + 1];
            var right = new double[p + 1];
            n[0] = 1;
            for (int j = 1; j <= p; j++)
            {
                left[j] = t - knots[span + 1 - j];
                right[j] = knots[span + j] - t;
                double saved = 0;
                for (int r = 0; r < j; r++)
                {
                    var temp = n[r] / (right[r + 1] + left[j - r]);
                    n[r] = saved + right[r + 1] * temp;
                    saved = left[j - r] * temp;
                }
                n[j] = saved;
            }
            return n;
        }

        public static double[] ClampedUniform(int count, int p)
        {
            if (p < 1 || p >= count)
                throw new ArgumentException("The degree must be at least 1 and less than the number of control points.");
            return Enumerable.Range(0, count + p + 1).Select(i => Math.Clamp((double)(i - p) / (count - p), 0, 1)).ToArray();
        }

        /// <summary>
        /// Unclamped knots, and the last p control points repeating the first p.
        /// </summary>
        public static bool Periodic(double[] knots, int p, Vec[][] rows) =>
            knots[0] < knots[p] && Enumerable.Range(0, p).All(i => rows[i].Zip(rows[rows.Length - p + i]).All(x => x.First.AlmostEquals(x.Second)));

        /// <summary>
        /// Parameters of the points of each sequence by chord length, averaged over the sequences, on [0, 1].
        /// </summary>
        public static double[] ChordParams(Vec[][] sequences)
        {
            int n = sequences[0].Length;
            var sum = new double[n];
            int used = 0;
            foreach (var s in sequences)
            {
                var acc = new double[n];
                for (int i = 1; i < n; i++) acc[i] = acc[i - 1] + s[i].DistanceTo(s[i - 1]);
                if (acc[n - 1] < 1e-12) continue;
                used++;
                for (int i = 1; i < n; i++) sum[i] += acc[i] / acc[n - 1];
            }
            if (used == 0)
                throw new ArgumentException("The points coincide.");
            return sum.Select(x => x / used).ToArray();
        }

        /// <summary>
        /// Data parameters from knots: n values are the parameters, a cubic's full vector (n + 6) holds them
        /// from its fourth knot on; without knots, by chord length.
        /// </summary>
        public static double[] Params(double[] knots, Vec[][] sequences, int n)
        {
            if (knots == null) return ChordParams(sequences);
            if (knots.Length == n) return knots.ToArray();
            if (knots.Length == n + 6) return knots.Skip(3).Take(n).ToArray();
            throw new ArgumentException("The knot vector does not match the points.");
        }

        /// <summary>
        /// The clamped B-spline of degree p through the points at the parameters, with knots by averaging; with
        /// end derivatives, a cubic whose inner knots are the inner parameters.
        /// </summary>
        public static (double[] Knots, Vec[] Ctrl) Interpolate(Vec[] q, double[] t, int p, Vec? d0 = null, Vec? d1 = null)
        {
            int n = q.Length, m = d0 == null ? n : n + 2;
            if (p < 1 || p >= m)
                throw new ArgumentException("The degree must be at least 1 and less than the number of points.");
            if (t.Zip(t.Skip(1)).Any(x => x.Second <= x.First))
                throw new ArgumentException("The points' parameters must increase.");
            var knots = new double[m + p + 1];
            for (int i = 0; i <= p; i++) (knots[i], knots[m + i]) = (t[0], t[n - 1]);
            for (int j = 1; j < m - p; j++)
                knots[j + p] = d0 == null ? Enumerable.Range(j, p).Average(i => t[i]) : t[j];
            var a = new double[m, m];
            var rhs = new Vec[m];
            int row = 0;
            for (int k = 0; k < n; k++, row++)
            {
                int span = Span(knots, p, m, t[k]);
                var b = Basis(knots, p, span, t[k]);
                for (int i = 0; i <= p; i++) a[row, span - p + i] = b[i];
                rhs[row] = q[k];
            }
            if (d0 != null)
            {
                double c0 = p / (knots[p + 1] - knots[p]), c1 = p / (knots[m] - knots[m - 1]);
                (a[row, 0], a[row, 1], rhs[row++]) = (-c0, c0, d0.Value);
                (a[row, m - 2], a[row, m - 1], rhs[row]) = (-c1, c1, d1.Value);
            }
            return (knots, Solve(a, rhs));
        }

        /// <summary>
        /// The periodic uniform cubic through n points at even parameters on [a, b): control points
        /// C0 … Cn-1 then C0, C1, C2 again.
        /// </summary>
        public static (double[] Knots, Vec[] Ctrl) InterpolatePeriodic(Vec[] q, double a, double b)
        {
            int n = q.Length;
            var m = new double[n, n];
            for (int k = 0; k < n; k++)
            {
                m[k, k] += 1.0 / 6;
                m[k, (k + 1) % n] += 4.0 / 6;
                m[k, (k + 2) % n] += 1.0 / 6;
            }
            var c = Solve(m, q);
            return (Enumerable.Range(0, n + 7).Select(j => a + (b - a) * (j - 3) / n).ToArray(), c.Concat(c.Take(3)).ToArray());
        }

        /// <summary>
        /// Gaussian elimination with partial pivoting, for a vector right-hand side.
        /// </summary>
        public static Vec[] Solve(double[,] a, Vec[] b)
        {
            int n = b.Length;
            a = (double[,])a.Clone();
            b = b.ToArray();
            for (int c = 0; c < n; c++)
            {
                int pivot = Enumerable.Range(c, n - c).OrderByDescending(r => Math.Abs(a[r, c])).First();
                if (Math.Abs(a[pivot, c]) < 1e-14)
                    throw new InvalidOperationException("The interpolation has no unique solution.");
                for (int k = 0; k < n; k++) (a[c, k], a[pivot, k]) = (a[pivot, k], a[c, k]);
                (b[c], b[pivot]) = (b[pivot], b[c]);
                for (int r = 0; r < n; r++)
                {
                    if (r == c || a[r, c] == 0) continue;
                    var f = a[r, c] / a[c, c];
                    for (int k = c; k < n; k++) a[r, k] -= f * a[c, k];
                    b[r] -= b[c] * f;
                }
            }
            return Enumerable.Range(0, n).Select(i => b[i] / a[i, i]).ToArray();
        }
    }
}
