using LanmeDex;
using DallaDex;
using System.Threading.Tasks;
using DallaDex;
using DallaDex.Processing;
using DevUI.UserControls.Data;
using NorleRo.Classes;
using NorleRo.Interfaces;

namespace DevUI.UserControls.DataDownload
{
    /// <summary>
    /// Data download controller that works out the target path, can validate it, and hands out a
    /// download manager.
    /// </summary>
    public interface IDataDownloadController : IDataController
    {
        /// <summary>
        /// Returns a failure instead of throwing when no manager can be made for the entry and
        /// path.
        /// </summary>
        public Failable<IDownloadManager> RequestDownloadManager(IEntry entry, string path, bool validate = false);
        /// <summary>
        /// Resolves a variable path for the entry and reports whether it is valid.
        /// </summary>
        public ValidationOld<string> EvaluatePath(IEntry entry, string variablePath);
        public Task<Failable> Validate(IEntry entry, string path);
    }
}
