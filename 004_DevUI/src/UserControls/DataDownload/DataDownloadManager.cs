/*
 * Tracks one data download. It turns the requested device data into a request token and counts
 * progress in pages against that token's total. processSuccess adds a result's bytes to the
 * collector, adds the result's page count, then emits the progress. Completed narrows that stream
 * to emissions made once progress reaches 100 percent. Disposing cancels the downloader first,
 * when it allows aborting.
 */
using DallaDex.Communication;
using DallaDex.Data;
using DallaDex.Processing;
using NorleRo.Classes;
using NorleRo.Interfaces;
using NorleRo.Reactive;
using LanmeDex;
using LanmeDex.Data;
using System.Reactive.Linq;
using NorleRo.CleanUp;
using NorleRo.Processing;
using IxdaVel.Types;

namespace DevUI.UserControls.DataDownload
{
    public class DataDownloadManager : DisposableObject, IDownloadManager
    {
        private EmitterSubject<IProgress> progressSubject;
        public IEmitter<IProgress> Progress => progressSubject;

        /// <summary>
        /// The filter ignores the emitted value and reads the shared currentProgress when each item
        /// arrives.
        /// </summary>
        public ISignal Completed => Progress.Stream
            .Where(pr=> IsCompleted)
            .AsSignal();

        public bool CanDownload => totalToken.IsValid && !IsDisposed;

        /// <summary>
        /// Progress caps Percent at 100. A token with zero or fewer pages starts out at 100, so it
        /// counts as completed at once.
        /// </summary>
        public bool IsCompleted => currentProgress.Percent == 100;

        private DataRequestToken totalToken;
        private readonly DRANOVEXDevice device;
        private readonly ICollector<ByteArray> collector;
        private Progress currentProgress;

        public bool AutoRetry { get; set; } = true;
        /// <summary>
        /// The default here is 1024 pages per request.
        /// </summary>
        public int AmountOfPagesAtOnce { get; set; } = 1024;
        private DataDownloader downloader { get; }

        public VASDataType Type => default;
        public bool HasCompleted => false;
        public bool Success => IsCompleted;
        public CompletableHandler Handler { get; } = new();

        public DataDownloadManager(IDataComm comm, DRANOVEXDevice device, DRANOVEXDeviceData data, ICollector<ByteArray> collector)
        {
            downloader = new DataDownloader(device, comm);
            this.device = device;
            this.collector = collector;            
            totalToken = new DataRequestToken(data.DataType, data.PageNumber, data.AmountPages);
            // The total comes from the token's page count, so Percent measures pages received
            // against pages requested.
            currentProgress = new Progress(totalToken.AmountPages);
            progressSubject = new EmitterSubject<IProgress>(currentProgress);
        }

        public void Start()
        {
        }

        private void downloadStopped()
        {
        }
        private void processSuccess(ReadDataResult_Old result)
        {
            // The bytes are collected before progress is added and emitted, so subscribers only
            // see 100 percent after the last block is in the collector.
            collector.Collect(result.Value);

            currentProgress.Add(result.Token.AmountPages);

            // The same Progress instance is emitted every time, so any subscriber holding it also
            // sees later changes.
            progressSubject.OnNext(currentProgress);
        }

        public void CancelDownload()
        {
            // The guard keeps AbortDownload from being called when the downloader reports that it
            // cannot abort.
            if (downloader.CanAbort) downloader.AbortDownload();
        }

        public override void Dispose()
        {
            // The download is cancelled before the base class disposes.
            CancelDownload();
            base.Dispose();
        }
    }
}
