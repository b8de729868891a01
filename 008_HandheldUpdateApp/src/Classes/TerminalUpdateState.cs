using System.Text.Json.Serialization;
using FrontEnd.Razor.Base;
using LanmeDex;
using LanmeDex.FirmwareFiles;
using NorleRo.Classes;
using NorleRo.FileSystem;
using NorleRo.Generics;
using NorleRo.Reactive;

namespace HandheldUpdateApp.Classes
{
	public class TerminalUpdateState : ComponentBinding
	{
		/// <summary>
		/// Set initial value of HasFirmwareBug to true, since when this object is created,
		/// it's always on a terminal that has a firmware bug.
		/// </summary>
		public bool HasFirmwareBug { get; set; } = true;
		public bool Dismissed { get; set; } = false;
		
		public bool HasUpdated { get; set; }
		/// <summary>
		/// Set initial value of ValidFirmware to true, since when this object is created,
		/// it's always on a terminal that was updated with a valid firmware.
		/// </summary>
		public bool ValidFirmware { get; set; } = true;
		public bool ProceedWithoutBackup { get; set; } = false;
		public bool UserConsentMissingCollars { get; set; } = false;

		public UpdateResult Update { get; set; } = new UpdateResult();
        public class UpdateResult : IOptional
        {
			public VersionNumber PreviousFirmware;
			public VersionNumber CurrentFirmware;
			/// <summary>
			/// An update counts as recorded only when both previous and current versions are set; a
			/// fresh result has neither.
			/// </summary>
			public bool HasValue => PreviousFirmware is not null && CurrentFirmware is not null;
		}
		

		public DeviceBackup Backup { get; set; } = new DeviceBackup();
		public class DeviceBackup
		{
			/// <summary>
			/// Obtain the validation object stored under the RestoreDevice property.
			/// This object contains a boolean which indicates the validity of the results of the device restore process.
			/// </summary>
			public Validation RestoreValidation { get; set; }

			/// <summary>
			/// Obtain the validation object stored under the BackupDevice property.
			/// This object contains a boolean which indicates the validity of the results of the device backup process.
			/// </summary>
			public Validation BackupValidation { get; set; }

			public FilePath File;
		}
	}
}
