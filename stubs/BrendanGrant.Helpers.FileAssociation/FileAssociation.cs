// Stand-in for BrendanGrant.Helpers.FileAssociation (registers file extensions and the program that
// opens them in the Windows registry), which no registry serves. A small working replacement over
// Microsoft.Win32.Registry under HKEY_CLASSES_ROOT, with the members 004_DevUI's
// FileAssociationService calls.
using Microsoft.Win32;

namespace BrendanGrant.Helpers.FileAssociation
{
    /// <summary>A shell verb of a program: its name ("Open") and the command line it runs.</summary>
    public class ProgramVerb
    {
        public string Name { get; }
        public string Command { get; }

        public ProgramVerb(string name, string command)
        {
            Name = name;
            Command = command;
        }
    }

    /// <summary>The entry of one extension (".abc") under HKEY_CLASSES_ROOT; its default value is the program ID.</summary>
    public class FileAssociationInfo
    {
        public string Extension { get; }

        public FileAssociationInfo(string extension)
        {
            Extension = extension.StartsWith('.') ? extension : "." + extension;
        }

        public bool Exists
        {
            get
            {
                using var key = Registry.ClassesRoot.OpenSubKey(Extension);
                return key != null;
            }
        }

        public string ProgID
        {
            get
            {
                using var key = Registry.ClassesRoot.OpenSubKey(Extension);
                return key?.GetValue(string.Empty) as string;
            }
        }

        /// <summary>Creates the entry, or points an existing one at progId.</summary>
        public void Create(string progId)
        {
            using var key = Registry.ClassesRoot.CreateSubKey(Extension);
            key.SetValue(string.Empty, progId);
        }
    }

    /// <summary>The entry of one program ID under HKEY_CLASSES_ROOT: its description and shell verbs.</summary>
    public class ProgramAssociationInfo
    {
        public string ProgramID { get; }

        public ProgramAssociationInfo(string programId)
        {
            ProgramID = programId;
        }

        public bool Exists
        {
            get
            {
                using var key = Registry.ClassesRoot.OpenSubKey(ProgramID);
                return key != null;
            }
        }

        /// <summary>Writes the description and one shell\verb\command key per verb.</summary>
        public void Create(string description, params ProgramVerb[] verbs)
        {
            using var key = Registry.ClassesRoot.CreateSubKey(ProgramID);
            key.SetValue(string.Empty, description);
            using var shell = key.CreateSubKey("shell");
            foreach (var verb in verbs)
            {
                using var command = shell.CreateSubKey(verb.Name + @"\command");
                command.SetValue(string.Empty, verb.Command);
            }
        }

        public void Delete()
        {
            Registry.ClassesRoot.DeleteSubKeyTree(ProgramID);
        }
    }
}
