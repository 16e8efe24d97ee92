/*
 * Base of every wrapper: holds the kernel entity (HostImpl), compares and hashes through the
 * overridable Equals(DesignScriptEntity) and ComputeHashCode, carries the entity's tags, and keeps
 * the unit scale between user units and kernel units.
 */
using System;
using System.Collections.Generic;
using Autodesk.DesignScript.Geometry.Core;
using Autodesk.DesignScript.Geometry.Properties;
using Autodesk.DesignScript.Interfaces;

namespace Autodesk.DesignScript.Geometry
{
    public abstract class DesignScriptEntity
    {
        private const double ModelingRange = 1e6;

        /// <summary>
        /// User units per kernel unit: values go to the kernel divided by it and come back multiplied.
        /// The host sets it through GeometrySettings.UnitScale.
        /// </summary>
        internal static double scaleFactor = 1.0;

        internal DesignScriptEntity(IDesignScriptEntity host)
        {
            HostImpl = host;
        }

        internal IDesignScriptEntity HostImpl { get; }

        /// <summary>
        /// The tags of this entity; a lookup falls back to the tags of the entity that tracked it.
        /// </summary>
        public EntityTags Tags { get; } = new EntityTags();

        /// <summary>
        /// Makes this entity the tag parent of a wrapper that it hands out, and returns it.
        /// </summary>
        internal T Track<T>(T entity) where T : DesignScriptEntity
        {
            if (entity != null)
                entity.Tags.Parent = this;
            return entity;
        }

        internal T[] Track<T>(T[] entities) where T : DesignScriptEntity
        {
            foreach (var entity in entities)
                Track(entity);
            return entities;
        }

        /// <summary>
        /// Throws when a value, in user units, lies outside the range that the kernel can model.
        /// </summary>
        internal static void CheckArgsForAsmExtents(List<double> values)
        {
            foreach (var value in values)
            {
                if (double.IsNaN(value) || double.IsInfinity(value))
                    throw new ArgumentException(Resources.OutsideAllowableModelingRange);
                if (Math.Abs(value) > ModelingRange)
                    throw new ArgumentException(Resources.ModelerExtentsExceeded);
            }
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as DesignScriptEntity);
        }

        public override int GetHashCode()
        {
            return ComputeHashCode();
        }

        protected virtual bool Equals(DesignScriptEntity other)
        {
            if (other == null)
                return false;
            return ReferenceEquals(this, other) || Equals(HostImpl, other.HostImpl);
        }

        protected virtual int ComputeHashCode()
        {
            return HostImpl == null ? 0 : HostImpl.GetHashCode();
        }
    }
}
