using System.Diagnostics;
using System.Text.Json;
using System.Text.Json.Nodes;
using NorleRo.Classes;
using NorleRo.FileSystem;

namespace SoftwareUpdater;

/// <summary>
/// Defines Message Passing to open the Updater Executable
/// </summary>
public class ProcessMessage : JsonFile
{
    /// <summary>
    /// Define Header Type
    /// </summary>
    public enum HeaderType
    {
        /// <summary>
        /// Updater Header
        /// </summary>
        SoftwareUpdate = 0
    }

    /// <summary>
    /// Command Header with Versioning and Protocol ID
    /// </summary>
    public class CommandHeader : ProcessMessage
    {
        /// <summary>
        /// Indicate Header Type as <see cref="HeaderType"/>.
        /// </summary>
        public HeaderType Protocol;

        /// <summary>
        /// Paired with Protocol so the receiver can tell which command version follows.
        /// </summary>
        public int Version;
    }

    /// <summary>
    /// Acknowledgement Message Indicator
    /// </summary>
    public class ACK : ProcessMessage, IValidation, IHasResult
    {
        public bool Success { get; set; } = true;
        public string? Message { get; set; }
    }

    /// <summary>
    /// Command Sent from the Program which requires Updating
    /// </summary>
    public class SoftwareUpdateCommand : ProcessMessage
    {
        private static string GetExecutableName() => Process.GetCurrentProcess().MainModule!.FileName!;
        /// <summary>
        /// Defaults to the full path of the running executable, so the updater knows which program
        /// sent the command.
        /// </summary>
        public FilePath CallerPath { get; set; } = GetExecutableName();
        public string CurrentVersion;

        /// <summary>
        /// Message Version 1
        /// </summary>
        /// <remarks>
        /// Dated: OCT 31 2024
        /// </remarks>
        public class V1 : SoftwareUpdateCommand, IHeaderCommand
        {
            /// <summary>
            /// Static so the header can be read without an instance; each command version carries
            /// its own version number.
            /// </summary>
            public static CommandHeader Header { get; } = new CommandHeader()
            {
                Protocol = HeaderType.SoftwareUpdate,
                Version = 1
            };

            public string GitNamespace;
            public string GitServer;
            public string SoftwareID;
        }

        /// <summary>
        /// Message Version 2
        /// </summary>
        public class V2 : SoftwareUpdateCommand, IHeaderCommand
        {
            /// <summary>
            /// Version 2 has no fields of its own beyond those inherited from
            /// SoftwareUpdateCommand.
            /// </summary>
            public static CommandHeader Header { get; } = new CommandHeader()
            {
                Protocol = HeaderType.SoftwareUpdate,
                Version = 2
            };
        }
    }

    /// <summary>
    /// Message Sent from Agent
    /// </summary>
    public class Exiting : ProcessMessage, IHasResult
    {
        public bool Success { get; set; } = true;
    }
}
