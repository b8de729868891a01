/*
 * Reads a package's firmware index from a read-only Git package repository and serves firmware for
 * each terminal board type. On service initialization, the index is read on a background task into
 * a Completable. When that read succeeds, module initialization marks online resources as
 * available on the terminal updater's state. FetchFirmware and LatestVersion both look up the
 * device's entry in that index, so both fail unless the read succeeded. FetchFirmware then
 * downloads the listed file and validates it against the device.
 */
using static DallaDex.DevOps.Network.IndexFile;
using HandheldUpdateApp.Classes;
using HandheldUpdateApp.UI;
using DallaDex.AppInstaller.GitPackages;
using LanmeDex.FirmwareFiles;
using NorleRo.Classes;
using NorleRo.Interfaces;
using File = DallaDex.DevOps.Network.IndexFile.File;
using static Fronend.Modules.AppModule<HandheldUpdateApp.UI.TerminalUpdater>;

namespace HandheldUpdateApp.Domain
{
    public class FirmwarePackageProvider : Fronend.Modules.AppModule<TerminalUpdater>, AppHandles.PackageProvider
    {
        private static GitPackages.Repository repo = GitPackages.Repository.DefaultReadOnly;

        private Completable<TerminalAppIndexFile> firmwares = null;

        public required string PackageName { get; init; }

        public override void OnServiceInitialized(Microsoft.Extensions.DependencyInjection.IServiceCollection services)
        {
            // Starts the index read before the base service setup runs. The read runs on a
            // thread-pool task and is not awaited, so initialization does not wait for the
            // network.
            fetchCurrentFirmwares();
            base.OnServiceInitialized(services);
        }

        private void fetchCurrentFirmwares()
        {
            firmwares = new Completable<TerminalAppIndexFile>();
            Task.Run(readIndexFile);
        }

        private async Task readIndexFile()
        {
            var result = await new GitPackageManager() { Token = repo }
                .GetClient(PackageName)
                .ReadIndexFile<TerminalAppIndexFile>(PackageName);

            // Settles the Completable created in fetchCurrentFirmwares with either the read's
            // exception or the parsed index.
            if (result.Failed)
                firmwares!.SetFailed(result.Exception);
            else 
                firmwares!.SetCompleted(result.Value);
        }

        public override void OnModuleInitialized(TerminalUpdater component)
        {
            // If service initialization has not run, firmwares is null and the flag is never set.
            // The callback is tied to success, so a failed read leaves online resources
            // unavailable.
            firmwares?.OnSuccess(() => {
                component.State.OnlineRecourcesAvailable = true;
                component.NotifyChanged();
            });
        }

        public async Task<Failable<Firmware>> FetchFirmware(TerminalDevice device)
        {
            var info = fwInfo(device);
            if(info.Failed(out var error))
                return new Exception(error);

            var version = info.Value.version;
            var relativepath = info.Value.path;
            var result = await new GitPackageManager() { Token = repo }
                .DownloadFile(PackageName, relativepath);

            if (result.Failed)
                return result.Exception;

            var fw = Firmware.ValidateFirmware(device, result.Value);
            if (fw.Failed(out error))
                return new ValidationException(error);

            return fw.Value;
        }

        private Validation<File> fwInfo(TerminalDevice device)
        {
            // Fails when there was no read or when Success is not true.
            if(firmwares is null || firmwares.Success == false)
                return "Error fetching Firmware information";

            return fwInfo(device, firmwares.Value.firmwares);
        }

        private Validation<File> fwInfo(TerminalDevice device, TerminalAppIndexFile._firmwares package)
        {
            switch (device.PCBType)
            {
                case TypePCB.HHTV6: return package.HHTV6;
                // The serial variant of the V6 handheld uses the same firmware entry as HHTV6.
                case TypePCB.HHTV6_Serial: return package.HHTV6;
                case TypePCB.HHTV7:  return package.HHTV7;
                case TypePCB.RTV6:  return package.RTV6;
                case TypePCB.RTV7:  return package.RTV7;
                // Covers unknown and any other value: no package is offered.
                default: return "Package not available";
            }
        }

        public Validation<VersionNumber> LatestVersion(TerminalDevice device)
        {
            var file = fwInfo(device);
            if(file.Failed(out var error))
                return error;

            return VersionNumber.Parse(file.Value.version);
        }
    }
}
