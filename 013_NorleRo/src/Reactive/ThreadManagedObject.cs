/*
 * Tracks objects spawned for one dispatcher and keeps a static registry of the instances that
 * currently hold any. An instance joins the registry when its first object is added and leaves
 * when its last is removed. The static queries therefore report only dispatchers with live
 * objects, by dispatcher type name and the type names of the objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using NorleRo.Extensions;
using NorleRo.Interfaces;

namespace NorleRo.Reactive;

public class ThreadManagedObject : IEntry, IHasName, IHasID
{
    public static bool                  AnyUndisposedThreads   => activeObservables.Where(obs => obs.UnRemovedObjects.Count() > 0).Count() > 0;
    private static  IEnumerable<ThreadManagedObject> activeObservables => references.Values;

    protected static string getName(object o)=> o.GetType().Name;

    public static List<IEntry<string>> UndisposedThreads()
    {
        // Entries are numbered from 1 in listing order, not by instance ID.
        int id = 0;
        return activeObservables.Where(obs => obs.UnRemovedObjects.Count()>0)
                                .Select(obs => (IEntry<string>)new Entry<string>( ++id, obs.Name, string.Join(",", obs.UnRemovedObjects.Select(getName)) ))
                                .ToList();
    }

    public string Name { get; }
    public int ID { get; private set; }

    private Dictionary<int, object> spawned = new Dictionary<int, object>();

    public ThreadManagedObject(object dispatcher)
    {
        Name = getName(dispatcher) ?? "";
        // IDs come from a static counter shared by all instances, so the first instance gets 1.
        ID   = ++_referenceID;
    }

    public IEnumerable<object> UnRemovedObjects => spawned.Values;

    /// <summary>
    /// Each added object gets its own key from localID, so the same object added twice needs both
    /// removers called before the instance leaves the registry.
    /// </summary>
    public void AddObject(object observer, out Action RemoveObject)
    {
        int _id = localID++;

        if (spawned.Count == 0)
            AddSelfReference();

        spawned.Add(_id, observer);

        RemoveObject = () =>
        {
            spawned.TryRemove(_id);

            if (spawned.Count == 0)
                RemoveSelfReference();
        };
    }

    protected void AddSelfReference() => references.AddOrUpdate(ID, this);

    protected void RemoveSelfReference() => references.TryRemove(ID);

    private static int _referenceID = 0;
    private static Dictionary<int, ThreadManagedObject> references { get; } = new ();
    private int localID = 0;
}
