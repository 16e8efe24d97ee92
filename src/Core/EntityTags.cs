/*
 * Stores named tag values in a dictionary created on first add, and resolves lookups locally
 * before deferring to the parent entity's tags.
 */
using System.Collections.Generic;

namespace Autodesk.DesignScript.Geometry.Core
{
    [Runtime.SupressImportIntoVM]
    public class EntityTags
    {
        private Dictionary<string, object> Tags;

        public EntityTags() : this(null, null)
        {
        }
        public EntityTags(Dictionary<string, object> tags = null, DesignScriptEntity parent = null)
        {
            Tags = tags;
            Parent = parent;
        }

        public DesignScriptEntity Parent { get; set; }

        public void AddTag(string tag, object data)
        {
            if (Tags == null)
            {
                Tags = new Dictionary<string, object>();
            }
            // Indexer assignment overwrites an existing tag of the same name instead of throwing
            // on duplicates.
            Tags[tag] = data;
        }

        public object LookupTag(string name)
        {
            object tag = null;
            Tags?.TryGetValue(name, out tag);

            // A tag stored with a null value counts as missing, so the parent's lookup result is
            // returned instead.
            return tag ?? Parent?.Tags?.LookupTag(name);
        }
    }
}
