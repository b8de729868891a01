/*
 * Disposable observable list of named entries, with a check for whether a name is present and a
 * way to add a value under a name.
 */
using System.Collections.Frozen;
using System.Collections.Immutable;
using DallaDex.DataAccess;
using DallaDex.Processing;
using IxdaVel.Types;
using LanmeDex;
using NorleRo;
using NorleRo.Extensions;
using NorleRo.FileSystem;
using NorleRo.Generics;
using NorleRo.Interfaces;
using NorleRo.Reactive;
using NorleRo.Tracing;

namespace DallaDex.FileSystem
{
    /// <summary>
    /// A list of elements
    /// </summary>
    /// <typeparam name="TType"></typeparam>
    public interface IObservableCollection<TType> :IObservableList<IEntry<TType>>, IDisposable
    {
        /// <summary>
        /// Looks up by entry name rather than by entry object.
        /// </summary>
        bool Contains(string name);

        IEntry<TType> Add(string name, TType value);
    }
}
