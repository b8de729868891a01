/*
 * Registers this executable as the Windows handler for the app's file extensions. Run checks for
 * administrator rights. Without them it starts the same executable again with the runas verb and a
 * -FileAss argument, waits for it to exit and returns; with them it calls RunService. RunService
 * first recreates the program entry under the fixed ProgID, then points each extension declared on
 * FileExtension at that ProgID.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Security.Principal;
using BrendanGrant.Helpers.FileAssociation;
using Microsoft.Win32;
using DallaDex.FileSystem;
using NorleRo.EnumHelpers;
using NorleRo.Reflexion;

namespace DevUI
{
    public class FileAssociationService
    {
        /// <summary>
        /// The program entry and every extension association use this ID, and registerExtensions
        /// compares against it to skip extensions already linked.
        /// </summary>
        const string ProgrammID = "DRANOVEXDevUI";

        /// <summary>
        /// Built from the executable's base directory, so the path does not depend on the
        /// working directory the tool was started from.
        /// </summary>
        private static string currentExe  => Path.Combine(AppContext.BaseDirectory, AppDomain.CurrentDomain.FriendlyName + ".exe");

        /// <summary>
        /// if not admin -> Forwards the command-handling to a new process that is marked as administrator
        /// waits until the new process is closed
        /// </summary>
        public static void Run()
        {
            try
            {
                var settings = new FileAssociationService();
                using WindowsIdentity identity = WindowsIdentity.GetCurrent();
                WindowsPrincipal principal = new(identity);

                if (!principal.IsInRole(WindowsBuiltInRole.Administrator))
                {
                    // The runas verb with UseShellExecute asks Windows to start the process
                    // elevated. If the start fails, for example because the prompt is declined,
                    // the exception lands in the empty catch below.
                    var startInfo = new ProcessStartInfo
                    {
                        FileName = currentExe,
                        Arguments = "-FileAss",
                        CreateNoWindow = false,
                        WindowStyle = ProcessWindowStyle.Normal,
                        UseShellExecute = true,
                        Verb = "runas"
                    };

                    var handler = new Process();
                    handler.StartInfo = startInfo;
                    handler.Start();
                    handler.WaitForExit();
                    return;
                }

                settings.RunService();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Runs the FileAssociationService.
        /// Links this executable to the file-extensions that are known by this service.
        /// </summary>
        public void RunService()
        {
            linkExe();
            registerExtensions();
        }

        private void registerExtensions()
        {
            var extensions = new List<string>();
            // Enum values without a FileExtAttribute are skipped.
            foreach (var ext in Enums.GetValues<FileExtension>())
            {
                if (ext.TryGetAttribute<FileExtAttribute, FileExtension>(out var attr))
                {
                    extensions.Add(attr.Extension);
                }
            }

            foreach (var ext in extensions)
            {
                var extensionAssociation = new FileAssociationInfo(ext);
                // Extensions already tied to this ProgID are left alone. Any other extension,
                // whether missing or tied to a different ProgID, goes to Create.
                if (extensionAssociation.Exists && extensionAssociation.ProgID == ProgrammID)
                    continue;

                extensionAssociation.Create(ProgrammID);
            }
        }

        private void linkExe()
        {
            var pa = new ProgramAssociationInfo(ProgrammID);

            // An existing entry is removed first so the verbs below are written fresh against the
            // current executable path.
            if (pa.Exists)
            {
                try
                {
                    pa.Delete();
                }
                catch
                {
                    // reset the program's registry entries by hand
                    RegistryKey rk;
                    var cr = Registry.ClassesRoot;
                    // The key is opened writable so its subkeys can be deleted; DeleteSubKeyTree
                    // then removes the key itself.
                    var reg = cr.OpenSubKey(ProgrammID, true);
                    foreach (string keyname in reg.GetSubKeyNames())
                    {
                        reg.DeleteSubKey(keyname);
                    }
                    reg.Close();
                    cr.DeleteSubKeyTree(ProgrammID);
                    rk = cr.OpenSubKey(ProgrammID);
                }
            }

            // Open and Edit both run the executable with the file path quoted as its argument,
            // where the shell substitutes %1.
            pa.Create("Files associated with DRANOVEX Dev UI",
                new ProgramVerb("Open", "\"" + currentExe + "\" \"%1\""),
                new ProgramVerb("Edit", "\"" + currentExe + "\" \"%1\""));
        }
    }
}
