/*
 * Wraps a kernel setting that describes the initial symmetry of a T-spline: either radial, with a
 * face count, or axial, with one flag per axis. ByRadial and ByAxial ask the host factory for the
 * entity and wrap it. The properties then read each value back from that entity on every access.
 * Wrap and Unwrap follow the same one-at-a-time, array and jagged-array pattern as the other
 * T-spline wrappers.
 */
using System.Linq;
using System.Collections.Generic;
using System.Linq.Expressions;
using Autodesk.DesignScript.Interfaces;
using Autodesk.DesignScript.Runtime;

namespace Autodesk.DesignScript.Geometry.TSpline
{
    public class TSplineInitialSymmetry : DesignScriptEntity
    {
        #region Constructors

        internal TSplineInitialSymmetry(ITSplineInitialSymmetryEntity host) : base(host)
        {

        }

        #endregion

        #region Public Operations

        public override string ToString()
        {
            // The radial face count and all three axis flags are printed whichever kind of
            // symmetry the entity holds, and each is read from the entity on this call.
            return "TSplineInitialSymmetry(" + "IsRadial = " + IsRadial + ", " + "XAxis = " + XAxis + ", " + "YAxis = "
                + YAxis + ", " + "ZAxis = " + ZAxis + ", " + "RadialSymmetryFaces = " + RadialSymmetryFaces + ")";
        }

        #endregion

        #region Internal Operations

        internal static TSplineInitialSymmetry Wrap(ITSplineInitialSymmetryEntity host)
        {
            // A null entity gives a null result, so a factory call that returns null reaches the
            // caller as null rather than as an empty wrapper.
            if (host == null)
                return null;

            return new TSplineInitialSymmetry(host);
        }

        internal static TSplineInitialSymmetry[] Wrap(ITSplineInitialSymmetryEntity[] hosts)
        {
            return (from x in hosts
                    select TSplineInitialSymmetry.Wrap(x)).ToArray();
        }

        internal static TSplineInitialSymmetry[][] Wrap(ITSplineInitialSymmetryEntity[][] hosts)
        {
            return (from x in hosts
                    select TSplineInitialSymmetry.Wrap(x)).ToArray();
        }

        internal static ITSplineInitialSymmetryEntity[][] Unwrap(TSplineInitialSymmetry[][] o)
        {
            return (from x in o
                    select TSplineInitialSymmetry.Unwrap(x)).ToArray();
        }

        internal static ITSplineInitialSymmetryEntity[] Unwrap(TSplineInitialSymmetry[] o)
        {
            return (from x in o
                    select TSplineInitialSymmetry.Unwrap(x)).ToArray();
        }

        internal static ITSplineInitialSymmetryEntity[] Unwrap(IEnumerable<TSplineInitialSymmetry> o)
        {
            return (from x in o
                    select TSplineInitialSymmetry.Unwrap(x)).ToArray();
        }

        internal static ITSplineInitialSymmetryEntity Unwrap(TSplineInitialSymmetry o)
        {
            // o must not be null, since its member is read with no check; every element of the
            // array overloads is subject to the same rule.
            return o.TSplineInitialSymmetryEntity;
        }

        #endregion

        #region Public Static Constructors

        /// <summary>
        /// With no argument the count is 1, and the value goes to the factory with no check in this
        /// method. A null from the factory becomes a null result through Wrap.
        /// </summary>
        public static TSplineInitialSymmetry ByRadial(int symmetricFaces = 1)
        {
            return TSplineInitialSymmetry.Wrap(HostFactory.Factory.TSplineInitialSymmetryByRadial(symmetricFaces));
        }

        /// <summary>
        /// Each flag defaults to true, so ByAxial() asks for symmetry about all three axes, while
        /// ByAxial(true, false, false) keeps only the x flag.
        /// </summary>
        public static TSplineInitialSymmetry ByAxial(bool xAxis = true, bool yAxis = true, bool zAxis = true)
        {
            return TSplineInitialSymmetry.Wrap(HostFactory.Factory.TSplineInitialSymmetryByAxial(xAxis, yAxis, zAxis));
        }

        #endregion

        #region Internal Properties

        internal ITSplineInitialSymmetryEntity TSplineInitialSymmetryEntity
        {
            get
            {
                // The constructor hands only an ITSplineInitialSymmetryEntity to the base, and the
                // as-cast gives null for any other host, so every property below depends on that
                // host.
                return this.HostImpl as ITSplineInitialSymmetryEntity;
            }
        }

        #endregion

        #region Public Properties

        public bool IsRadial
        {
            get
            {
                return this.TSplineInitialSymmetryEntity.IsRadial;
            }
        }

        public bool XAxis
        {
            get
            {
                return this.TSplineInitialSymmetryEntity.XAxis;
            }
        }

        public bool YAxis
        {
            get
            {
                return this.TSplineInitialSymmetryEntity.YAxis;
            }
        }

        public bool ZAxis
        {
            get
            {
                return this.TSplineInitialSymmetryEntity.ZAxis;
            }
        }

        public int RadialSymmetryFaces
        {
            get
            {
                return this.TSplineInitialSymmetryEntity.RadialSymmetryFaces;
            }
        }

        #endregion
    }
}
