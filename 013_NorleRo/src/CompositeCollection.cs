/*
 * Keeps values in insertion order, each wrapped with a running number, so that Add returns a
 * disposable that removes just that entry, and enumeration yields the bare values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using NorleRo.CleanUp;
using NorleRo.SystemClasses;

namespace NorleRo;

public class CompositeCollection<TValue> : IEnumerable<TValue>
{
    private int ID = 1;
    
    protected List<_item> items   = new ();

    public IDisposable Add(TValue item)
    {
        // Tagging by number lets the same value be added twice while each disposer removes only
        // its own copy.
        var newItem = new _item(item, ID++);
        items.Add(newItem);
        return NorleRo.CleanUp.Disposables.Do(()=>items.RemoveID(newItem));
    }

    public IDisposable AddRange(IEnumerable<TValue> values) => values.Select(Add).Collect();

    public IEnumerator<TValue> GetEnumerator() => items.Select(i=>i.item).GetEnumerator();

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

    protected record _item(TValue item, int ID) : NorleRo.Interfaces.IHasID;
}
