/*
 * Runs the receiving side of a pipe-based self-update. It connects to a named pipe and lets the
 * protocol's Updater receive the update arguments, which it checks with this class's
 * ValidateArguments. It then copies the new files into the target folder and starts the copied
 * executable with version arguments. One lazily created instance and one lazily created Updater
 * serve every call to UpdateSoftware. The tracker receives Connect, then Check for each protocol
 * state change, then Installation.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using CoreLib.Networking;
using NorleRo.Classes;
using NorleRo.FileSystem;
using NorleRo.Interfaces;
using NorleRo.JSON;

namespace DallaDex.DevOps.Classes;

public class SoftwareUpdateInstaller : SoftwareUpdateProtocol.Updater.IValidation
{
    /// <summary>
    /// Lazy&lt;T&gt; built with its parameterless constructor creates the value on first access,
    /// using the type's parameterless constructor.
    /// </summary>
    private static System.Lazy<SoftwareUpdateProtocol.Updater> protocol = new();
    private static System.Lazy<SoftwareUpdateInstaller> instance = new System.Lazy<SoftwareUpdateInstaller>();

    public enum state
    {
        Connect,
        Installation,
        Check,
    }

    public static Task<Failable> UpdateSoftware(string pipeName, Action<state>? tracker = null)
    {
        // No serializer is passed, so InstallPackage falls back to the protocol's default JSON
        // serializer.
        return instance.Value.InstallPackage(pipeName, null, tracker);
    }

    /// <summary>
    /// Mirrors every file under the source folder to the same relative path under the target,
    /// creating parent folders and overwriting. The source executable is skipped in the loop and
    /// copied last to its own target path. If any copy throws, the exception is returned, and files
    /// already copied stay in place.
    /// </summary>
    private Failable<FilePath> installFolder(SoftwareUpdateProtocol.UpdateArguments arguments)
    {
        FilePath destination = (FilePath)arguments.ExecutableName.TargetPath;
        FilePath source_exe = (FilePath)arguments.ExecutableName.SourcePath;
        Folder source = arguments.SourceFolder;
        Folder target = arguments.TargetFolder;

        try
        {
            foreach (var file in source.IterateFilesRecursivly())
            {
                // exclude runinng executable from update
                if(!file.Path.Equals(source_exe.Path))
                {
                    var dest_path = target.CreatePath(source.MakeRelative(file));
                    dest_path.GetParentDirectory().CreateFolder();

                    File.Copy(file, dest_path, true);
                }
            }

            File.Copy(source_exe, destination, true);
        }
        catch (Exception exc)
        {
            return exc;
        }

        return destination;
    }

    public async Task<Failable> InstallPackage(string pipeName, JSONSerializer? serializer = null, Action<state>? tracker = null)
    {
        // A no-op default lets the later tracker calls run without null checks.
        tracker = tracker ?? ((state _) => { });

        tracker(state.Connect);

        var connection = await ProcessPipe
            .Connect(pipeName)
            .AwaitValue();

        if (connection.Failed)
            return new Exception("Could not establish connection", connection.Exception);

        var communication = connection.Value.WithJsonProtocol(serializer ?? SoftwareUpdateProtocolJSONSerializer.Serializer);

        // Every Updater state change is reported as Check. A result arrives only after the client
        // has sent KillingMyself and its wait period has passed.
        var updatePayload = await protocol.Value.InitUpdateTask(communication, this, _ => tracker(state.Check));

        if (updatePayload.Failed)
            return updatePayload.Exception;

        tracker(state.Installation);

        var newExe = installFolder(updatePayload);

        if (newExe.Failed)
            return newExe.Exception;

        // Arguments are the two version strings joined by a space, for example "1.2 1.3".
        return RelaunchApplication(
            newExe,
            $"{updatePayload.Value.Version.Current} {updatePayload.Value.Version.Next}"
            );
    }

    private Failable RelaunchApplication(FilePath exe, string arguments)
    {
        try
        {
            var proc = Process.Start(new ProcessStartInfo
            {
                FileName = exe,
                Arguments = arguments,
            });

            // Process.Start returns null when no new process was started.
            if(proc is null)
                return new Exception("Failed to start updater");

            return true;
        }
        catch(Exception exc)
        {
            return exc;
        }
    }

    /// <summary>
    /// Checks run in order, and the first failure is returned as an unsuccessful response carrying
    /// an error kind.
    /// </summary>
    public SoftwareUpdateProtocol.Response ValidateArguments(SoftwareUpdateProtocol.UpdateArguments arguments)
    {
        var error = (SoftwareUpdateProtocol.Response.ErrorType err, string msg) =>
        {
            return new SoftwareUpdateProtocol.Response
            {
                Error = new() { Kind = err, Message = msg },
                Success = false
            };
        };

        Folder source = arguments.SourceFolder;

        if(!source.IsValid)
            return error(SoftwareUpdateProtocol.Response.ErrorType.InvalidSource, $"Could not find update files at {source}");

        Folder target = arguments.TargetFolder;

        if (!target.IsValid)
            return error(SoftwareUpdateProtocol.Response.ErrorType.InvalidDestination, $"Could not find update files at {target}");

        try
        {
            // Writing and deleting a probe file tests write access. Any exception here, not only a
            // permission error, is reported as AdminPrivilegesMissing.
            var test = target.CreatePath("____test____.CanBeDeleted");
            test.WriteFile("This is a test and can be deleted");
            test.Delete();
        }
        catch(Exception exc)
        {
            return error(SoftwareUpdateProtocol.Response.ErrorType.AdminPrivilegesMissing, exc.Message);
        }

        return new SoftwareUpdateProtocol.Response
        {
            Success = true
        };
    }
}
