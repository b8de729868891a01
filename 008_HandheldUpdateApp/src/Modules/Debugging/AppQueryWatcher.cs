/*
 * Queries are shown to the debugger here. At service start it can index lambdas extracted from
 * AppQueries, grouping them under the query property whose type name matches and working out which
 * lambdas each one depends on. Once the debugger starts, every change to the app state rebuilds
 * the list of non-null ComponentQuery properties by reflection, with the value of each public bool
 * property. Where the index knows a property, its reference flag, dependencies and ID are
 * attached.
 */
using static FrontEnd.Razor.Components.SoftwareUpdate;
using CodeAnalytics.Models;
using FrontEnd.Razor.Base;
using NorleRo.FileSystem;
using FrontEnd.Razor.Components;
using HandheldUpdateApp.Domain;
using static HandheldUpdateApp.Domain.AppHandles;
using HandheldUpdateApp.UI;
using HandheldUpdateApp.UI.Components;
using static HandheldUpdateApp.UI.TerminalUpdater;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Debugger = HandheldUpdateApp.UI.Components.Debugger;
using System.Linq;
using System.Reflection;
using NorleRo.Interfaces;
using NorleRo.Reactive;
using NorleRo.Reflexion;
using NorleRo.Types;
using HandheldUpdateApp.Modules.Domain;

using static HandheldUpdateApp.UI.AppQueries;
using Binding = HandheldUpdateApp.UI.TerminalUpdater.Binding;

namespace HandheldUpdateApp.Modules.Debugging;

public class AppQueryWatcher : TerminalUpdaterModule, IDebugModule
{
    /// <summary>
    /// The outer key is the query property name and the inner key is the lambda's Name.
    /// </summary>
    private Dictionary<string, Dictionary<string, index.lamdba>> indexedQueries;

    class index
    {
        public required PropertyInfo Parent { get; init; }
        public required List<lamdba> Childs { get; init; }

        public class lamdba : IHasID
        {
            public required int ID { get; init; }
            public required PropertyLambda Value { get; init; }
            public Selection Dependency { get; } = new();
            /// <summary>
            /// This is set when the lambda's expression text contains "State.", ignoring case.
            /// </summary>
            public bool IsReference;
        }
    }

    


    [Inject] private AppState app { get; set; }

    
    public bool StartCodeAnalyzer { get; set; }

    public override void OnServiceInvoked(IServiceProvider services)
    {
        base.OnServiceInvoked(services);

        // Only cached results are indexed, and only when StartCodeAnalyzer is off. Otherwise
        // indexedQueries stays null and Parse returns plain values.
        if (!StartCodeAnalyzer && CodeAnalytics.Models.Computed.LambdaExtractorResults.IsCached("AppQueries", out PropertyLambda[] cachedLambdas))
            indexQueries(typeof(AppQueries), cachedLambdas);
    }
        
    void indexQueries(Type type, PropertyLambda[] lamdbas)
    {
        var queries = type.GetPublicProperties<query>().ToArray();
        // One generator serves all queries, so the lambda IDs are shared across every index.
        IDGenerator generator = new IDGenerator(16);
        var indexes = new List<index>();
        foreach (var query in queries)
        {
            var hitList = new List<index.lamdba>();

            // A lambda belongs to a query when its ParentClass equals the name of the query
            // property's type.
            foreach (var current in lamdbas)
                if (current.ParentClass == query.PropertyType.Name)
                    hitList.Add(new() { ID = generator.Next, Value = current });
            indexes.Add(new() { Parent = query, Childs = hitList });
        }
        // This takes a query property name and a member name and returns the ID of the first
        // lambda under that query whose name is a prefix of the member, or the other way round, or
        // 0 if none matches. First throws if no query has that name.
        Func<string, string, int> findFirst = (index, prop) =>
        {
            foreach (var current in indexes.First(i => i.Parent.Name == index).Childs)
                if (current.Value.Name.StartsWith(prop) || prop.StartsWith(current.Value.Name))
                    return current.ID;
            return 0;
        };
        foreach (var ind in indexes)
            foreach (var current in ind.Childs)
            {
                var reference = current.Value.Value;

                if (reference.Contains("State.", StringComparison.OrdinalIgnoreCase))
                    current.IsReference = true;
                if (reference.Contains("other"))
                {
                    
                    // For example, "other.Firmware.hasFile" splits into ".Firmware.hasFile", which
                    // then splits on "." into ["", "Firmware", "hasFile"]. That is three parts, so
                    // the lambda hasFile in query Firmware is looked up.
                    var indexCheck = reference.Split("other").Where(p => p != "").ToArray();

                    foreach (var check in indexCheck)
                    {
                        var firstSplit = check.Split(".").ToArray();
                        if (firstSplit.Length == 3)
                        {
                            var field = firstSplit[1];
                            var queryProp = firstSplit[2];
                            var found = findFirst(field, queryProp);
                            if (found != 0)
                                current.Dependency.Add(found);
                        }
                    }
                }
                // Same-query dependencies are names that appear in the expression but not right
                // after a ".", which leaves out member access on other objects.
                foreach (var check in ind.Childs)
                    if (reference.Contains(check.Value.Name) && !reference.Contains("." + check.Value.Name))
                        current.Dependency.Add(check);
            }
        indexedQueries = indexes.AsDictionary(i => i.Parent.Name, i => i.Childs.AsDictionary(c=>c.Value.Name, c=>c));
    }

    public void OnDebuggerStarted(Binding appstate, Debugger debugger)
    {
        var queries = app.Query;
        appstate
        .Changed
        .Subscribe(() =>
        {
            // The whole list is rebuilt on every Changed event from the same query object captured
            // above.
            debugger.DebuggerState.AppQueries = calculateQueries(queries);
            debugger.NotifyChanged();
        });
    }

    Debugger.Binding.query[] calculateQueries(object query) =>
    query.GetType()
    .GetProperties<FrontEnd.Razor.Base.ComponentQuery>(BindingFlagsSlim.Public)
    .GetValues(query)
    .Where(p => p.Item2 is not null)
    .Select(q => Parse((ComponentQuery)q.Item2, q.Item1.Name))
    .ToArray();

    private Debugger.Binding.query Parse(ComponentQuery p, string name)
    {
        var values = new List<Debugger.Binding.queryValue>();
        foreach (var q in p.GetType().GetProperties<bool>(BindingFlagsSlim.Public))
        {
            // This stays "null" if the getter throws.
            string info = "null";

            try
            {
                info = $"{q.GetValue(p)}";
            }
            catch { }

            var value = new Debugger.Binding.queryValue(q.Name, info);
            // Index data is attached only when the index was built and both the query name and the
            // property name are found.
            if (indexedQueries is not null && indexedQueries.TryGetValue(name, out var hits))
                if (hits.TryGetValue(q.Name, out var hit))
                    value = value with { IsReference = hit.IsReference, Dependency = hit.Dependency, ID = hit.ID};
            values.Add(value);
        }

        return new Debugger.Binding.query()
        {
            Name = name,
            Values = values.ToArray()
        };
    }
}
