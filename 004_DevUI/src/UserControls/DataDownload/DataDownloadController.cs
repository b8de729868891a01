/*
 * Adds download support to DataController: it validates a target path and builds a download
 * manager that writes into a file sink. RequestDownloadManager and Validate both first require the
 * entry to be found in DeviceDataBinding. Failures come back as Failable values instead of being
 * thrown.
 */
using DevUI.UserControls.Data;
using System;
using System.Threading.Tasks;
using DallaDex.Communication;
using DallaDex;
using DallaDex.Processing;
using DallaDex.Data;
using NorleRo.Classes;
using NorleRo.Interfaces;
using NorleRo.Linq;
using LanmeDex;
using LanmeDex.Data;

namespace DevUI.UserControls.DataDownload
{
    public class DataDownloadController : DataController, IDataDownloadController
    {
        private readonly IFileSink<ByteArray> sink;

        public DataDownloadController(DRANOVEXDevice device, IDataComm comm, IFileSink<ByteArray> sink) : base(device, comm)
        {
            this.sink = sink;
        }

        /// <summary>
        /// Without a sink, RequestDownloadManager returns an InvalidOperationException failure once
        /// the entry and validation checks pass.
        /// </summary>
        public DataDownloadController(DRANOVEXDevice device, IDataComm comm) : base(device, comm)
        {
        }

        public ValidationOld<string> EvaluatePath(IEntry entry, string variablePath) => null;
        public Failable<IDownloadManager> RequestDownloadManager(IEntry entry, string path, bool validate = false)
        {
            // The exception converts into a failed Failable, and the caller reads it from the
            // result.
            if (!DeviceDataBinding.TryGetID(entry, out IEntry<DRANOVEXDevice> deviceEntry)) return new ArgumentNullException("Data type not recognized.");
            if (validate)
            {
                // Validate is async. Running it through Task.Run and blocking on GetResult keeps
                // this method synchronous, and the awaited work does not need the caller's
                // synchronization context.
                Failable check = Task.Run(() => Validate(entry, path)).GetAwaiter().GetResult();
                if (!check.Success) return check.Exception!;
            }
            // The sink is checked after validation, so a validation failure is reported even when
            // there is no sink.
            if (sink is null) return new InvalidOperationException("No file sink to download into.");
            ICollector<ByteArray> collector = sink.Connect(path, out _);
            // The manager gets the controller's channel and device, and the collector that the
            // sink connected for this path.
            return new Failable<IDownloadManager>(new DataDownloadManager(comm, Device, DRANOVEXDeviceData.Empty, collector));
        }
        public async Task<Failable> Validate(IEntry entry, string path)
        {
            if (!DeviceDataBinding.TryGetID(entry, out IEntry<DRANOVEXDevice> deviceEntry)) return new ArgumentNullException("Data type not recognized.");
            // The data type is fixed to ACC whatever the entry holds; the entry only gates the
            // check.
            return await new BinFileValidation(Device, comm).Validate(IxdaVel.Types.VASDataType.ACC, path);
        }
    }
}
