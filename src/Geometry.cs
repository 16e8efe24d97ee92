/*
 * Base of every geometry wrapper. Each wrapper registers, through its InitType, the constructor
 * for the kernel interface that it wraps; Wrap picks the one registered for the most derived
 * interface that a kernel entity implements.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.DesignScript.Interfaces;

namespace Autodesk.DesignScript.Geometry
{
    public abstract class Geometry : DesignScriptEntity
    {
        /// <summary>
        /// Filled by RegisterHostType; while no entry fits a kernel entity, Wrap throws
        /// InvalidOperationException for it.
        /// </summary>
        private static readonly Dictionary<Type, Func<IGeometryEntity, Geometry>> hostTypes =
            new Dictionary<Type, Func<IGeometryEntity, Geometry>>();

        internal Geometry(IGeometryEntity host) : base(host)
        {
        }

        internal IGeometryEntity GeometryEntity => HostImpl as IGeometryEntity;

        internal static void RegisterHostType(Type hostType, Func<IGeometryEntity, Geometry> constructor)
        {
            // A second registration for the same type replaces the first instead of throwing, as
            // Dictionary.Add would.
            hostTypes[hostType] = constructor;
        }

        internal static Geometry Wrap(IGeometryEntity host, object context = null)
        {
            if (host == null)
                return null;
            var type = host.GetType();
            var matches = hostTypes.Keys.Where(t => t.IsAssignableFrom(type)).ToList();
            // Keeps the first match that no other match derives from: if IConeEntity and
            // ICylinderEntity are both registered, a kernel cylinder matches both, IConeEntity
            // drops out because it is assignable from ICylinderEntity, and the cylinder's
            // constructor runs. If two unrelated interfaces both survive, the first one the
            // dictionary enumerates wins.
            var mostDerived = matches.FirstOrDefault(t => !matches.Any(o => o != t && t.IsAssignableFrom(o)));
            if (mostDerived == null)
                throw new InvalidOperationException("No wrapper is registered for " + type.Name);
            return hostTypes[mostDerived](host);
        }

        internal static Geometry[] Wrap(IGeometryEntity[] hosts)
        {
            // Null entries stay null, so positions in the result line up with hosts.
            return hosts.Select(x => Wrap(x)).ToArray();
        }

        internal static IGeometryEntity Unwrap(Geometry o)
        {
            return o.GeometryEntity;
        }

        internal static IGeometryEntity[] Unwrap(IEnumerable<Geometry> o)
        {
            return o.Select(x => Unwrap(x)).ToArray();
        }
    }
}
