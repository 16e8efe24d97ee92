/*
 * A straight Curve between two points.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.DesignScript.Interfaces;

namespace Autodesk.DesignScript.Geometry
{
    public class Line : Curve
    {
        /// <summary>
        /// Called by the factory that InitType registers.
        /// </summary>
        internal Line(ILineEntity host) : base(host)
        {
        }

        public override string ToString()
        {
            return "Line(StartPoint = " + StartPoint + ", EndPoint = " + EndPoint + ")";
        }

        internal static void InitType()
        {
            // Registers a factory for ILineEntity hosts; the as cast would pass null to the
            // constructor if a host of another type reached it.
            RegisterHostType(typeof(ILineEntity), host => new Line(host as ILineEntity));
        }

        internal static Line Wrap(ILineEntity host)
        {
            // The as cast returns null rather than throwing when the wrapper built for the host is
            // not a Line.
            return Wrap(host, null) as Line;
        }

        internal static Line[] Wrap(ILineEntity[] hosts)
        {
            return hosts.Select(x => Wrap(x)).ToArray();
        }

        internal static ILineEntity Unwrap(Line o)
        {
            // Returns null when the wrapped host is not an ILineEntity, and throws
            // NullReferenceException when o is null.
            return o.HostImpl as ILineEntity;
        }

        internal static ILineEntity[] Unwrap(IEnumerable<Line> o)
        {
            return o.Select(x => Unwrap(x)).ToArray();
        }
    }
}
