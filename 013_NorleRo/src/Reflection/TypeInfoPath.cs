/*
 * Gives a TypeInfoObject tree addresses that can be navigated. A synthetic root with Type "NONE"
 * holds the given members. Items for the members are created lazily by StepInto or by enumerating
 * Members, and each parent keeps them by member Index. Every Item takes a new ID from the
 * namespace's generator. Its Adress pairs the namespace ID with the Index values along the way
 * from the root.
 */
using System.Diagnostics;
using NorleRo.Extensions;
using NorleRo.Interfaces;
using NorleRo.MetaProgramming.Reflection;

namespace NorleRo.Reflection
{
    public class TypeInfoPath : NamespaceObject, TypeInfoPath.IPathElement
    {
        public IEnumerable<Item> Members => rootItem.Members;

        private Item rootItem;
        public bool StepInto(int index, out Item next) => rootItem.StepInto(index, out next);
        public TypeInfoPath(IEnumerable<TypeInfoObject> childs)
        {

            // The root's address has an empty path; its ID comes from the same generator as the
            // IDs of all later items.
            rootItem = new(this, out var id)
            {
                Adress = new Adress(ID, Array.Empty<int>()) { ID = id },
                Value = new()
                {
                    Type = "NONE",
                    Members = childs.ToList()
                }
            };

        }
        /// <summary>
        /// Only root's members are placed under the synthetic root; root itself gets no Item.
        /// </summary>
        public TypeInfoPath(TypeInfoObject root) : this(root.Members)
        {
        }
        [DebuggerDisplay("{_debugger}")]
        public record Adress(int Namespace, int[] Path)
        {
            public int? ID;
            /// <summary>
            /// Returns a new array, so a child's path never changes its parent's; for example, Path
            /// [2] with Next(0) gives [2, 0].
            /// </summary>
            public int[] Next(int next) => Path.Append(next).ToArray();
            string? _debugger => $"[{ID}] : {string.Join(", ", Path)}";
        }
        internal class Namespace
        {
            public required int ID;
            public required IDGenerator IDGen;
        }
        [DebuggerDisplay("[{ID}: {Index}] {Name}")]
        public class _bookmarkItem : IBookmark
        {
            public required TypeInfoObject Value;
            public required Adress Adress { get; init; }

            public int ID { get; }
            public int NamespaceID => _namespace.ID;

            public int Index => Value.Index;

            public string Name => Value.Name;
            protected readonly INamespace _namespace;
            internal _bookmarkItem(INamespace _namespace, out int id)
            {
                this._namespace = _namespace;
                // The ID is taken at construction and handed out through id, so the object
                // initializer that creates the item can put the same ID into its Adress.
                this.ID = id = _namespace.IDGen.Next;
            }
        }
        public interface IBookmark : IEntry
        {
            public int NamespaceID { get; }
            public Adress Adress { get; }
        }
        public interface IPathElement
        {
            public bool StepInto(int index, out Item next);
            public IEnumerable<Item> Members { get; }
        }
        public class Item : _bookmarkItem, IPathElement
        {

            internal Item(INamespace _namespace, out int id) : base(_namespace, out id)
            {
            }

            /// <summary>
            /// Returns false when no member has the index. A leaf member is stepped into like any
            /// other, whether or not Members was listed before.
            /// </summary>
            public bool StepInto(int index, out Item next)
            {
                next = null!;
                if (Value.Members.Count == 0) return false;
                // A child already created for this index is reused, so repeated steps return the
                // same Item and ID.
                if (_items.TryGetValue(index, out next)) return true;
                foreach (var item in Value.Members)
                {
                    if (item.Index == index)
                    {
                        next = createNext(item);
                        return true;
                    }
                }
                return false;
            }
            private Item createNext(TypeInfoObject member)
            {
                var item = new Item(_namespace, out var id)
                {
                    Value = member,
                    Adress = this.Adress with
                    {
                        Path = this.Adress.Next(member.Index),
                        ID = id
                    },
                    Prev = this
                };

                // Stores the new child so later steps and enumerations reuse it instead of taking
                // another ID.
                _items.AddOrUpdate(member.Index, item);
                return item;
            }


            Dictionary<int, Item> _items = new();
            internal Item? Prev;

            public IEnumerable<Item> Members => iterateMembers();

            /// <summary>
            /// The Items are created lazily in member order, so enumerating Members creates and
            /// stores an Item for every member that does not have one yet.
            /// </summary>
            private IEnumerable<Item> iterateMembers()
            {
                foreach (var item in Value.Members)
                {
                    if (_items.TryGetValue(item.Index, out var path))
                    {
                        yield return path;
                    }
                    else
                    {
                        yield return createNext(item);
                    }
                }
            }


        }


    }
}
