/*
 * Performs an application self-update. Create starts a background lookup of the package's latest
 * release and returns at once with a completable that later carries an UpdateReady: current
 * version, offered version and changelog. It also stores the release on the client. StartUpdate
 * relies on that stored release. It downloads and extracts the release into a temp folder, starts
 * an external updater through a callback, connects to it over a process pipe using a JSON
 * protocol, and sends it the copy paths and versions. Only then does it shut the application down.
 * The fileSystem steps are virtual so they can be replaced.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using Serilog;
using DallaDex.AppInstaller.GitPackages;
using DallaDex.DevOps.Network;
using NorleRo.Classes;
using NorleRo.CleanUp;
using NorleRo.Extensions;
using NorleRo.FileSystem;
using NorleRo.Generics;
using NorleRo.Interfaces;
using CoreLib.Networking;

namespace DallaDex.DevOps.Classes;

public class SoftwareUpdateClient
{
	public required Arguments State { get; init; }


	public class Arguments
	{
		public required string ApplicationName;
		public required string PackageName;
		public required GitPackages.Repository Repo;

		public required VersionNumber CurrentVersion;
	}

	public class UpdateReady : Named
	{
		public required VersionNumber CurrentVersion;
		public required VersionNumber UpdateVersion;
		public string ChangeLog;

		/// <summary>
		/// True only when the current version is strictly lower; equal versions mean no update.
		/// </summary>
		public bool NewerVersionAvailable => CurrentVersion.CompareTo(UpdateVersion) < 0;
	}
	/// <summary>
	/// Set by Create's background task once the release lookup succeeds; StartUpdate reads it, so
	/// StartUpdate belongs after a successful completion.
	/// </summary>
	private IndexFileHandle.Release package;

	public static ICompletable<UpdateReady> Create(Arguments arguments, out SoftwareUpdateClient client)
	{
		IPackageManager git = new GitPackageManager
		{
			Token = arguments.Repo
		};

		var manager = new SoftwareUpdateClient()
		{
			State = arguments
		};

		var task = new Completable<UpdateReady>();

		// The lookup is not awaited here; the client is returned immediately, and the outcome
		// arrives only through the returned completable.
		Task.Run(async () =>
		{
			var updateRequest = await git.GetRelease(arguments.PackageName);
			if(updateRequest.Failed)
				task.SetFailed(updateRequest.Exception);
			else
			{
				manager.package = updateRequest;
				task.SetCompleted(new()
				{
					Name = arguments.ApplicationName,
					CurrentVersion = arguments.CurrentVersion,
					UpdateVersion = updateRequest.Value.Version,
					ChangeLog = updateRequest.Value.Description,
				});
			}
		});
		client = manager;
		return task;
	}

	public fileSystem Storage { get; set; } = new();

	public async Task<Failable> StartUpdate(Action KillApplication, Func<string, Failable> startUpdater, Action<state> tracker = null)
    {
		// A missing tracker becomes a no-op; progress is reported in the order of the state enum.
		tracker ??= _ => { };
		tracker(state.Download);

		Folder downloadFolder = Storage.CreateDownloadFolder();

		var downloadLocation = await package.Download(downloadFolder);
		if(downloadLocation.Failed)
			return downloadLocation.Exception;

		tracker(state.Extracting);
		var extracting = ZIPArchive.ExtractInPlace(downloadLocation);
		if (extracting.Failed)
			return extracting.Exception;

		var args = Storage.createUpdaterArguments(downloadFolder, State, package);

		// Failures from starting the updater onward are wrapped in SoftwareUpdateException with
		// Value null, so HasValue is false for them.
		var except = new Func<Exception, Exception>(error => new SoftwareUpdateException("Update process could not be finished", error)
		{
			Value = null
		});

		tracker(state.StartUpdater);

		var protocolClient = new SoftwareUpdateProtocol.Client();

		// The package name serves as the updater's server id and the pipe name, so the started
		// updater has to listen under that same name.
		var serverID = State.PackageName;
		if(startUpdater(serverID).Failed(out var updateArgumentError))
			return except(updateArgumentError);


		var connection = await ProcessPipe.Open(serverID).AwaitValue();
		if(connection.Failed)
			return except(new Exception("Could not establish connection to update server"));
		tracker(state.Communicating);

		var messageChannel = connection.Value.WithJsonProtocol(SoftwareUpdateProtocolJSONSerializer.Serializer);
		Failable initResult = await protocolClient.InitUpdater(messageChannel, args);

		if(initResult.Failed)
			return except(initResult.Exception);

		// The application is killed only after the updater has accepted the init message, so a
		// failed handshake leaves the app running.
		tracker(state.ClosingApplication);
		KillApplication();
		connection.Value.Dispose();

		return true;
	}

	public class fileSystem
	{
		public virtual async Task<Failable> ExtractZipFile(FilePath zip, Folder location)
			=> ZIPArchive.ExtractToTemp(zip);

		public virtual Folder CreateDownloadFolder()
		{
			return ZIPArchive.GetTempFolder();
		}

		/// <summary>
		/// The source executable is the release's executable name inside the download folder. The
		/// target is the running process's main module path, and the target folder is that path's
		/// parent. Versions are passed as strings.
		/// </summary>
		public virtual SoftwareUpdateProtocol.UpdateArguments createUpdaterArguments(Folder downloadFolder, Arguments updateArguments, IndexFileHandle.Release releaseArguments)
		{
			var currentProcess = Process.GetCurrentProcess();
			var currentProcessPath = (FilePath)currentProcess.MainModule.FileName;
			var currentApplicationFolder = currentProcessPath.GetParentDirectory();

			return new()
			{
				ExecutableName = new()
				{
					ProcessID = currentProcess.Id,
					SourcePath = (string)downloadFolder.CreatePath(releaseArguments.ExecutableName),
					TargetPath = (string)currentProcessPath
				},
				SourceFolder = (string)downloadFolder,
				TargetFolder = (string)currentApplicationFolder,
				Version = new()
				{
					Current = updateArguments.CurrentVersion.ToString(),
					Next = releaseArguments.Version.ToString()
				}
			};
		}
	}

	public enum state
	{
		Download,
		Extracting,
		StartUpdater,
		Communicating,
		ClosingApplication,
	}
}

/// <summary>
/// HasValue is true only when Value was set at construction.
/// </summary>
public class SoftwareUpdateException : Exception, IRecoverable, IOptional<SoftwareUpdateProtocol.UpdateArguments>, IHasValue<SoftwareUpdateProtocol.UpdateArguments>
{
	public SoftwareUpdateProtocol.UpdateArguments Value { get; init; }
	public bool HasValue => Value is not null;

	public SoftwareUpdateException(string message) : base(message) { }
	public SoftwareUpdateException(string message, Exception innerException) : base(message, innerException) { }
}
