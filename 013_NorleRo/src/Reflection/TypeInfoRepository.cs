/*
 * Resolves bookmarks to Items of one TypeInfoPath by walking their index path. Resolved items are
 * cached by ID. The generic subclass adds a store of values keyed by the resolved item's ID.
 */
using NorleRo.Extensions;
using NorleRo.Interfaces;

namespace NorleRo.Reflection
{
    public class TypeInfoRepository<TValue> : TypeInfoRepository
    {
        public virtual void SetValue(TypeInfoPath.IBookmark bookmark, TValue value)
        {
            // A bookmark from this path's own namespace is stored under its ID without checking
            // that it resolves.
            if (bookmark.NamespaceID == Path.ID)
            {
                valueCache.AddOrUpdate(bookmark.ID, value);
                return;
            }
            // A bookmark from another namespace is resolved by its path; if the path does not
            // resolve, the value is dropped silently.
            if (base.TryGet(bookmark, out var path))
                valueCache.AddOrUpdate(path.ID, value);
        }
        public bool TryGetValue(TypeInfoPath.IBookmark bookmark, out TypeInfoPath.Item element, out TValue value)
        {
            value = default!;
            element = null!;
            if (!base.TryGet(bookmark, out element)) return false;

            return valueCache.TryGetValue(element.ID, out value);
        }
        Dictionary<int, TValue> valueCache = new();

    }
    public class TypeInfoRepository
    {
        public required TypeInfoPath Path;
        Dictionary<int, TypeInfoPath.Item> cached = new();

        public virtual bool TryGet(TypeInfoPath.IBookmark bookmark, out TypeInfoPath.Item value)
        {
            // The ID cache is checked only for this namespace, because IDs from another generator
            // may overlap with ours.
            if (bookmark.NamespaceID == Path.ID)
                if (cached.TryGetValue(bookmark.ID, out value))
                    return true;

            value = null!;
            TypeInfoPath.IPathElement inspect = Path;
            foreach (var part in bookmark.Adress.Path)
            {
                if (inspect.StepInto(part, out var next))
                {
                    inspect = next;
                    continue;
                }
                // The first index that has no matching member ends the search.
                return false;
            }
            // An empty path leaves inspect on the TypeInfoPath itself, which is not an Item, so
            // the result is false.
            if (inspect is TypeInfoPath.Item item)
            {
                value = item;
                cached.AddOrUpdate(value.ID, value);
                return true;
            }
            return false;
        }

    }
}
