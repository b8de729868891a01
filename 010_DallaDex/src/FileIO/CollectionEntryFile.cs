/*
 * Contracts for file-backed collections that report changes. The first adds, removes and checks
 * named entries and offers an unused ID. The second saves a whole list at once.
 */
using NorleRo.Linq;
using NorleRo.Interfaces;
using NorleRo.Reactive;

namespace DallaDex.FileIO
{
    public interface ICollectionEntryFile<TType> : ICanChange<IReadOnlyList<TType>> where TType : IEntry
    {
        public bool Contains(string name);

        IEntry<TType> Add(string name, TType value);

        bool Remove(IEntry entry);

        int UnusedID { get; }
    }

    public interface IBulkCollectionFile<TType> : ICollectionFile<TType>, ICanChange<IReadOnlyList<IEntry<TType>>>
    {
        void Save(IReadOnlyList<TType> newItems);
    }
}
