/*
 * A list that reports its own edits. Each mutation goes to the base list and to a SelectionEditor,
 * whose streams are mapped back to items. Added resolves selections against the current content,
 * and Removed resolves them against removedCache. Each removal path fills removedCache with the
 * removed items before the editor is told.
 */
#nullable enable
using NorleRo.Classes;
using NorleRo.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using Serilog;

namespace NorleRo.Reactive;

public class ObservableListSource<TItem>
    : ListDecorator<TItem>
     , IObservableList<TItem>, IReadOnlyList<TItem>
    where TItem : IHasID
{
    public IObservable<IEnumerable<TItem>> Added => content.Added.Select(sel => Value.ApplySelection(sel));

    public IObservable<IEnumerable<TItem>> Removed => content.Removed.Select(sel => removedCache.ApplySelection(sel));

    public ISignal Changed => content.Changed;

    public IReadOnlyList<TItem> Value => this;

    private SelectionEditor content = new();

    private List<TItem> removedCache = new();

    public override void Add(TItem item)
    {
        base.Add(item);
        content.Add(item);
    }

    public override void AddRange(IEnumerable<TItem> items)
    {
        base.AddRange(items);
        content.Add(items.AsSelection());
    }

    public override void Clear()
    {
        // The snapshot is taken before base.Clear, so Removed can still resolve the cleared items.
        removedCache.Clear();
        removedCache.AddRange(this);

        base.Clear();

        content.Clear();
    }

    public void UpdateSource(IEnumerable<TItem> items)
    {
        // UpdateSource swaps the content without touching removedCache, and reports the change
        // through content.Set instead of as separate adds and removes.
        base.Clear();
        base.AddRange(items);
        content.Set(items.AsSelection());
    }

    public override void Insert(int index, TItem item)
    {
        base.Insert(index, item);
        content.Add(item);
    }

    public void RemoveRange(IEnumerable<TItem> items)
    {
        removedCache.Clear();
        removedCache.AddRange(items);
        var immutable = items.ToList();
        foreach (var item in immutable)
            base.Remove(item);
        content.Remove(immutable.AsSelection());
    }

    public override bool Remove(TItem item)
    {
        removedCache.Clear();
        removedCache.Add(item);
        var result = base.Remove(item);
        content.Remove(item);
        return result;
    }
}
