/*
 * Represents a point in a surface's parameter space by wrapping a kernel UV entity; U and V are
 * read from that entity on every access rather than stored here. ByCoordinates asks the host
 * factory for an entity and wraps it. The static Wrap and Unwrap overloads convert single values,
 * flat arrays and nested arrays between the two forms.
 */
using System.Linq;
using Autodesk.DesignScript.Interfaces;

namespace Autodesk.DesignScript.Geometry
{
    /// <summary>
    /// A UV on an arbitrary surface.
    /// </summary>
    public class UV
    {
        internal UV(IUVEntity host)
        {
            // No null check here; Wrap is the path that turns a null entity into a null UV.
            UVEntity = host;
        }

        /// <summary>
        /// The string respresentation of the instance.
        /// </summary>
        public override string ToString()
        {
            // Invariant culture keeps the decimal separator the same whatever the machine's
            // locale.
            return "UV(U = " + U.ToString(GeometryExtension.DoublePrintFormat, System.Globalization.CultureInfo.InvariantCulture) + ", V = " + V.ToString(GeometryExtension.DoublePrintFormat, System.Globalization.CultureInfo.InvariantCulture) + ")";
        }

        public override bool Equals(object other)
        {
            // For object this is reference equality, so the same instance returns early.
            if (base.Equals(other))
            {
                return true;
            }

            var otherAsUV = other as UV;
            if (otherAsUV == null)
            {
                return false;
            }

            // Exact double comparison with no tolerance: 0.1 and 0.1000000001 are unequal.
            return (otherAsUV.U.Equals(this.U)) && (otherAsUV.V.Equals(this.V));
        }

        public override int GetHashCode()
        {
            // Equal U and V give equal hashes, matching Equals; for (0, 0): 17*23 + 0 = 391, then
            // 391*23 + 0 = 8993.
            int hash = 17;
            // Hash combine the individual properties of this instance.
            hash = hash * 23 + this.U.GetHashCode();
            hash = hash * 23 + this.V.GetHashCode();
            return hash;
        }

        #region Static Hostwrap Functions

        internal static UV Wrap(IUVEntity host)
        {
            // Null entities map to null, element by element in the array overloads.
            if (null == host)
                return (null);
            return (new UV(host));
        }

        internal static UV[] Wrap(IUVEntity[] hosts)
        {
            return hosts.Select(x => { return Wrap(x); }).ToArray();
        }

        internal static UV[][] Wrap(IUVEntity[][] hosts)
        {
            return hosts.Select(x => { return Wrap(x); }).ToArray();
        }

        internal static IUVEntity[][] Unwrap(UV[][] o)
        {
            return o.Select(x => { return Unwrap(x); }).ToArray();
        }

        internal static IUVEntity[] Unwrap(UV[] o)
        {
            return o.Select(x => { return Unwrap(x); }).ToArray();
        }

        internal static IUVEntity[] Unwrap(System.Collections.Generic.IEnumerable<UV> o)
        {
            return o.Select(x => { return Unwrap(x); }).ToArray();
        }

        internal static IUVEntity Unwrap(UV o)
        {
            // A null UV here throws NullReferenceException rather than returning null.
            return o.UVEntity;
        }
        #endregion

        /// <summary>
        /// Construct a new UV.
        /// </summary>
        /// <param name="u">The U coordinate in parameter space.</param>
        /// <param name="v">The V coordinate in parameter space.</param>
        /// <returns>A new UV.</returns>
        public static UV ByCoordinates(double u = 0.0, double v = 0.0)
        {
            // With both defaults this builds the origin (0, 0).
            return Wrap(HostFactory.Factory.UVByCoordinates(u, v));
        }

        internal IUVEntity UVEntity { get; set; }
        /// <summary>
        /// The U coordinate in UV parameter space.
        /// </summary>
        public double U { get { return (UVEntity.U); } }
        /// <summary>
        /// The V coordinate in UV parameter space.
        /// </summary>
        public double V { get { return (UVEntity.V); } }
    }
}
