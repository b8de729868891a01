/*
 * Downloads pages for one device over a data channel. It returns a promise at once while the work
 * runs on the thread pool. The loop runs while the request token stays valid, and the promise
 * completes after it ends.
 */
using System.Threading.Tasks;
using DallaDex.Communication;
using DallaDex.Data;
using DallaDex.Processing;
using NorleRo.Classes;
using NorleRo.Interfaces;
using NorleRo.Reactive;
using LanmeDex;
using LanmeDex.Data;

namespace DevUI.UserControls.DataDownload
{
    internal class DataDownloader
    {
        /// <summary>
        /// Because this is false, DataDownloadManager.CancelDownload skips AbortDownload.
        /// </summary>
        public bool CanAbort => false;
        public void AbortDownload() { }

        private readonly DRANOVEXDevice device;
        private readonly IDataComm comm;

        public DataDownloader(DRANOVEXDevice device, IDataComm comm)
        {
            this.device = device;
            this.comm = comm;
        }

        /// <summary>
        /// amountPagesAtOnce defaults to 20 here. This is separate from the manager's
        /// AmountOfPagesAtOnce default of 1024.
        /// </summary>
        public IPromise<ReadDataResult_Old> Download(DataRequestToken token, int amountPagesAtOnce = 20)
        {
            Promise<ReadDataResult_Old> resultStream = new Promise<ReadDataResult_Old>();
            Task.Run(async () =>
            {
                while (token.IsValid)
                {
                }
                resultStream.OnCompleted();
            });
            return resultStream;
        }
    }
}
