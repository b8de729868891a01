/*
 * A scope that is also completable and carries a result, tagged with a VASDataType. Start and
 * CancelDownload drive it, and Progress emits IProgress values. AutoRetry can be set, while
 * CanDownload is read-only.
 */
using System;
using NorleRo.CleanUp;
using NorleRo.Classes;
using NorleRo.Interfaces;
using NorleRo.Reactive;
using IxdaVel.Types;
using DallaDex.FileSystem;
using DallaDex.Communication;
using DallaDex.Communication.Data;
using NorleRo.Logging;
using NorleRo.Processing;

namespace DevUI.UserControls.DataDownload
{
    public interface IDownloadManager : IScope, ICompletable, IHasResult
    {
        VASDataType Type { get; }
        /// <summary>
        /// Emits the download's progress after each received part.
        /// </summary>
        IEmitter<IProgress> Progress { get; }
        bool AutoRetry { get; set; }
        bool CanDownload { get; }
        void Start();
        void CancelDownload();
    }
}
