/*
 * Disposable batch tree that exposes page requests as a changeable value, is told of failed
 * requests, and displays content with an optional cache-hit predicate that defaults to null.
 */
using System;
using LanmeDex.Data;
using NorleRo.Classes;
using NorleRo.Interfaces;
using NorleRo.Reactive;

namespace DevUI.UserControls.ReadData
{
    public interface IBatchTreeView : IDisposable
    {
        ICanChange<IPage> Requests { get; }
        public void RequestFailed(IPage errorRequest);

        public void DisplayContent(IDataContent content, CacheHitPredicate<IPage> isCached = null);

        public void Refresh();
    }
}
