/*
 * Answers tree queries over a live DynamicData cache of int-keyed nodes: the constructor
 * subscribes to the cache, groups nodes by Parent and binds the groups into an observable
 * collection, which DictBinding exposes as a parent-to-children lookup. The subscription is held
 * in _cleanUp, so the lookup follows cache changes until Dispose is called.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using DynamicData;
using DynamicData.Kernel;
using NorleRo.CleanUp;
using NorleRo.Interfaces;

namespace NorleRo.Structures;

public class DynamicTreeQuery<TContent> : TreeQuery<TContent>
{
    protected IObservableCache<NodeStruct<TContent>, int> tree;
    
    

    protected override IEnumerable<NodeStruct<TContent>> items => tree.Items;
    private DictBinding parentsBinding;
    protected override IReadOnlyDictionarySimple<int, IEnumerable<NodeStruct<TContent>>> parents => parentsBinding;

    public DynamicTreeQuery(IObservableCache<NodeStruct<TContent>,int> Tree)
    {
        _cleanUp = new DisposableComposite();
        tree = Tree;
        tree.Connect()
            .Group(nodes => nodes.Parent)
            .Bind(out ReadOnlyObservableCollection<IGroup<NodeStruct<TContent>, int, int>> coll)
            .Subscribe().DisposeWith(_cleanUp);
        // DictBinding keeps a reference to the bound collection, so its lookups see later group
        // changes.
        parentsBinding = new(coll);
    }
    

    protected DisposableComposite _cleanUp;


    public void Dispose() => _cleanUp.Dispose();
    

    private class DictBinding : IReadOnlyDictionarySimple<int, IEnumerable<NodeStruct<TContent>>> {
        ReadOnlyObservableCollection<IGroup<NodeStruct<TContent>, int, int>> coll;

        public DictBinding(ReadOnlyObservableCollection<IGroup<NodeStruct<TContent>, int, int>> coll) {
            this.coll = coll;
        }

        /// <summary>
        /// Keys and Entries are computed from the bound collection on every read, so each reflects
        /// the groups at that moment.
        /// </summary>
        public IEnumerable<int> Keys => coll.Select(group => group.Key);

        public IEnumerable<KeyValuePair<int, IEnumerable<NodeStruct<TContent>>>> Entries 
            => coll.Select(entry => new KeyValuePair<int, IEnumerable<NodeStruct<TContent>>>(entry.Key, entry.Cache.Items));

        public bool ContainsKey(int key) => Keys.Contains(key);

        public IEnumerable<NodeStruct<TContent>> GetValue(int key) {
            return coll.Where(group => group.Key == key).FirstOrDefault().Cache.Items;
        }
    }
}
