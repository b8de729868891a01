/*
 * Builds serializable content objects and stamps them with version, date, type name and a
 * reflected field list. Also provides a user-settings file in which per-key handles write values
 * back when disposed, and attributes that compose file names and backslash-terminated folder
 * paths. A line-based text format reads and writes device-type lists, and a singleton walks a
 * folder tree, numbering each valid file it finds and raising an event. The settings path runs
 * from For to Get, then to a handle's Save calls, and finally to Dispose, which writes the values
 * and saves the file to disk.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;
using System.Runtime;
using System.Collections;
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;

using NorleRo.Attributes;
using NorleRo.Classes;
using NorleRo.EnumHelpers;
using NorleRo.EventTypes;
using NorleRo.Extensions;
using NorleRo.Formatters;
using NorleRo.Generics;
using NorleRo.Interfaces;
using NorleRo.Linq;
using NorleRo.Reflexion;
using NorleRo.Types;
using Types = NorleRo.Types;
using CleanUp = NorleRo.CleanUp;


namespace DallaDex.FileIO
{
    static class SerializableContentDescription
    {
        /// <summary>
        /// Computed once when the class is first used, so every object created in one run gets the
        /// same date, even if the run passes midnight.
        /// </summary>
        static string today = DateTime.Today.ToString($"dd.MM.yyyy");
        static Dictionary<string,string[]> Description = new ();

        public static void Config( SerializableContent content)
        {
            content.AppVersion = "1.0";
            content.CreationDate = today;
            // Without a ToString override this is the full type name, which createFileInfo
            // compares with DeclaringType.FullName; both the lookup key and that filter depend on
            // it.
            content.StructName = $"{content}";
            // The field list is looked up by StructName in Description, with createFileInfo
            // supplied as the way to build it for that key.
            content.FieldInfo =  Description.Return( content.StructName, () =>createFileInfo(content));
        }

        private static string[] createFileInfo(SerializableContent content)
        {
            var className = $"{content}";
            // GetMembers() without flags returns public members only, and the filter keeps fields
            // declared on the concrete type or on a generic type; fields inherited from
            // SerializableContent, such as AppVersion, are therefore left out.
            var members = content.GetType().GetMembers().Where(m => m.MemberType == MemberTypes.Field && (m.DeclaringType!.FullName == className || isGeneric(m))).Select(m => (FieldInfo)m);
            var properties = members.Select(m => $"{m.Name} : {m.FieldType}");
            return properties.ToArray();
        }
        private static bool isGeneric(MemberInfo m)
        {
            return m.DeclaringType!.IsGenericType;
        }

    }


    [Serializable]
    [NorleRo.Testing.TestNote.SealedInheritance]
    public abstract class SerializableContent : IHasName, IHasComment
    {
        public string AppVersion = "", CreationDate = "", StructName = "";

        public string[] FieldInfo = { };
        /// <summary>
        /// Every constructor chains here, so Config runs before Name or Comment is assigned.
        /// </summary>
        public SerializableContent() => SerializableContentDescription.Config(this);

        public SerializableContent(string name) : this() => Name = name;


        /// <summary>
        /// Comment is copied only when the source also implements IHasComment; otherwise it stays
        /// "".
        /// </summary>
        public SerializableContent(IHasName something) : this(something.Name) {if (something is IHasComment h) Comment = h.Comment; }

        public string Comment { get ; set;} = "";

        /// <summary>
        /// This one is make readonly for safety reasons.
        /// Introduction of VASFile.TryRename prooved benefitial, because it lead here to
        /// the sneaky bug, that messed with internal file handling. However it shouldnt be readonly,
        /// but somewhere else (like event dispatch mechanism)
        /// </summary>
        public string Name { get; internal set; } = "";
    }


    public static class SerialisableContentExtensions
    {
        public static string Summerize(this SerializableContent self)
        {
                // Field entries are joined with a tab and newline, and the first entry follows a
                // newline and a space.
                var lines = new List<string>(){
                    "File Content Summary",
                    "AppVersion : " + self.AppVersion,
                    "Creation Date : " + self.CreationDate,
                    "Internal Name : " + self.StructName,
                    "Field Info :\n " + string.Join("\t\n", self.FieldInfo)};
                return string.Join("\n", lines);
        }

    }


    /// <summary>
    /// Collects value getters through Save, and on Dispose writes their results into the dictionary
    /// and passes that dictionary back through callback.
    /// </summary>
    public sealed class UserSettingsHandle : IDisposable
    {
        Dictionary<string, string> content = new();

        List<Action> setters = new();

        Action? callback = null;

        internal UserSettingsHandle(VirtualProperty< Dictionary<string, string>> prop)
        {
             // The dictionary is taken once here; Save reads stored values from it and Dispose
             // writes into it before handing it back.
             content = prop;
            callback = () =>  prop.Value = content;
        }

        /// <summary>
        /// If key already holds a stored value, set is called at once to restore it, and get is
        /// only called later, on Dispose. The method returns this so that calls can be chained.
        /// </summary>
        public UserSettingsHandle Save( string key, Getter<string> get, Action<string> set)
        {
            if (content.TryGetValue(key, out var v))
                set(v);
            setters.Add(() => content.AddOrUpdate(key, get()));
            return this;
        }
        public void Dispose()
        {
            // Setters run before callback, so the dictionary handed back already holds the latest
            // values.
            setters.ForEach(a => a());
            callback!();

            
        }


    }

    public class UserSettingsFile : BinaryFileBase
    {
      

        [Serializable]
        internal class _content : SerializableContent
        {
           /// <summary>
           /// Maps a section key, the caller's type name when reached through For, to that
           /// section's settings.
           /// </summary>
           public Dictionary<string, Dictionary<string,string>> Values = new();

            public _content() :base(){}
        }

        public override string Name { get; }

        public override AppExtension Extension => AppExtensions.UserSettings;

        public override Subfolder Folder => AppFolders.Config;

        _content content = new();

        public UserSettingsFile(string name)
        {
            Name = name;
            // If reading fails, content stays a new, empty object.
            if (this.TryRead<_content>(out var _content))
                content = _content;
            
        }

        public UserSettingsHandle Get(string key)
        {
            // The getter returns the key's section, with new() given as the fallback; the setter
            // stores the section and writes the whole content to disk, so each disposed handle
            // rewrites the file.
            VirtualProperty<Dictionary<string,string>> virtualProp = new(
                
                () => content.Values.Return(key, () => new ()), 
                dict => { content.Values.AddOrUpdate(key, dict); SaveToDisk(content); }
                );

            return new UserSettingsHandle(virtualProp);
            

        }

        public override bool IsEmpty() => content.Values.Count == 0;
    }

    public static class UserSettingsFileExtensions
    {
        /// <summary>
        /// The key is the runtime type name, so two scopes of the same type share one section.
        /// Registering the handle with the scope leaves its disposal, and so the save, to the
        /// scope's cleanup.
        /// </summary>
        public static UserSettingsHandle For(this UserSettingsFile self, CleanUp.IScope caller)
        {
            var handle = self.Get(caller.GetType().Name);
            caller.AddDisposable(handle);
            return handle;
        }
    }



    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public class FileExtAttribute : DallaDex.FileSystem.FileNameAttribute
    {
        public string Extension { get; } = "dat";
        public List<ToolArg> ExtArgs { get; } = new List<ToolArg>();
        /// <summary>
        /// Takes the extension from the FileExtAttribute on the enum value; if there is none,
        /// Extension keeps "dat".
        /// </summary>
        public FileExtAttribute(FileExtension ext)
        {
            if (ext.TryGetAttribute<FileExtAttribute, FileExtension>(out var fileExt))
                Extension = fileExt.Extension;
        }
        public FileExtAttribute(FileExtension ext, params ToolArg[] runnables) : this(ext)
        {
            ExtArgs = runnables.ToList();
        }
        internal FileExtAttribute(string FileExtension)
        {
            Extension =FileExtension;
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class FilePrefixAttribute : DallaDex.FileSystem.FileNameAttribute
    {
        public string Prefix { get; }
        public FilePrefixAttribute(string prefix)
        {
            Prefix = prefix;
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class FileSuffixAttribute : DallaDex.FileSystem.FileNameAttribute
    {
        public string Suffix { get; }
        public FileSuffixAttribute(string prefix)
        {
            Suffix = prefix;
        }
    }


    public class PathElementBaseAttribute : PathElementAttribute
    {
        /// <summary>
        /// Resolves against the current directory: with "C:\app" and "Data", PathElement is
        /// "C:\app\Data\".
        /// </summary>
        public PathElementBaseAttribute(string basePathElement)
        {
            predPath = concat("", Directory.GetCurrentDirectory());
            pathelement = basePathElement;
        }

    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public class PathElementAttribute : Attribute
    {
        protected string pathelement = "";
        /// <summary>
        /// Always appends a backslash, so every composed path ends with one.
        /// </summary>
        protected static string concat (string first, string second ) => first + second + "\\";

        public string PathElement => concat(predPath, pathelement);
       protected string predPath = "";

        /// <summary>
        /// The parent path is the PathElement from a PathElementBaseAttribute on ConfigFolder if
        /// one exists, otherwise the current directory plus a backslash.
        /// </summary>
        public PathElementAttribute(string pathElementName )
            => (predPath, pathelement) = 
                (typeof(ConfigFolder).TryGetAttribute<PathElementBaseAttribute>(out var defaultPath) ? $"{defaultPath.PathElement}" : concat("", Environment.CurrentDirectory), pathElementName);
        /// <summary>
        /// Replaces the parent with the predecessor's full PathElement, so paths nest: a folder A
        /// at "C:\app\A\" and a child "B" give "C:\app\A\B\".
        /// </summary>
        public PathElementAttribute(ConfigFolder predecessor, string pathElementName) : this (pathElementName)
        {
            predPath = predecessor.TryGetAttribute<PathElementAttribute, ConfigFolder>(out var p) ? $"{p.PathElement}" : concat("",Environment.CurrentDirectory);
        }
        protected PathElementAttribute():base()
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class PathInfoAttribute : Attribute
    {

        public string Path { get; }

        /// <summary>
        /// If the folder has no PathElementAttribute, Path is left null.
        /// </summary>
        public PathInfoAttribute(ConfigFolder folder)
        {
            if (folder.TryGetAttribute<PathElementAttribute, ConfigFolder>(out var element))
                Path = element.PathElement;
        }

    }

    public class DeviceTypeConfigFileSerializer
    {
        private string padded(char c) => $"{PADDING}{c}{PADDING}";
        private string serialize(Types.DRANOVEXDeviceType type, string name = "")
        {
            if (name == "") name = type.FriendlyName() ?? "";
            // Writes a line such as "0x0012 - Foo = My Foo" for value 18: a four-digit uppercase
            // hex id, the enum name and the display name, with single spaces around '-' and '='.
            return $"0x{(int)type:X4}{padded('-')}{type}{padded('=')}{name}";
        }
        public IEnumerable<string> Serialize(IEnumerable<(Types.DRANOVEXDeviceType, string)> types)
        {
            var lines = new List<string>();
            lines.AddRange(FileHeader);
            lines.AddRange(types.Select(t => serialize(t.Item1, t.Item2)));
            var enabled = types.Select(t => t.Item1).ToList();
            var disabled = serializeableTypes.Where(t => !enabled.Contains(t));
            lines.Add("");
            lines.AddRange(disabled.Select(t => COMMENT + " " + serialize(t, "")));
            return lines;
        }

        private Optional<(Types.DRANOVEXDeviceType, string)> deserialize(string line)
        {
            var name = "";
            // getname reads name through the closure, so the value assigned below is what it
            // returns; an empty name falls back to FriendlyName.
            var getname = new Types.Map<Types.DRANOVEXDeviceType, string>(type => name == "" ? type.FriendlyName() ?? "" : name);
            var pair = line.Split('=').ToList();
            // The right side is used as the name only when the line has exactly one '='; otherwise
            // the whole line is searched and the friendly name is used.
            if (pair.Count == 2)
            {
                line = pair[0];
                name = pair[1].Trim();
            }
            // Tokens are split on single spaces, and the first one matching a hex id or an enum
            // name decides the type. For "0x0012 - Foo = My Foo" the token "0x0012" matches. A hex
            // id such as "0x00ab" in lowercase does not match an id key.
            foreach (var id in line.Split(PADDING))
            {
                if (typeIDs.TryGetValue(id, out var type)
                    || typeNames.TryGetValue(id, out type))
                {
                    return  new((type, getname(type)));
                }
            }
            return new();
        }
        public IEnumerable<(Types.DRANOVEXDeviceType, string)> Deserialize(IEnumerable<string> lines)
        {
            // Blank and "//" lines are skipped, so the header and the disabled types written by
            // Serialize are not read back, and lines with no recognized token are dropped as empty
            // results.
            return lines.Select(l => l.Trim())
                        .WhereNotPredicate(line => line == "" || line.StartsWith(COMMENT))
                        .Select(deserialize)
                        .SelectValues();
        }

        private const string COMMENT = "//";
        private const char PADDING = ' ';
        static string[] FileHeader;
        static List<Types.DRANOVEXDeviceType> serializeableTypes;
        static Dictionary<string, Types.DRANOVEXDeviceType> typeNames;
        static Dictionary<string, Types.DRANOVEXDeviceType> typeIDs;
        static DeviceTypeConfigFileSerializer()
        {
            MultiLineText fileHeader = new MultiLineText();
            fileHeader.Add(COMMENT + " This is a comment");
            fileHeader.Add(COMMENT + " Comment in and out devices types that should be displayed");
            fileHeader.Add(COMMENT + " device types can be renamed");
            fileHeader.Add(COMMENT + " order will be preserved");
            fileHeader.Add("");
            FileHeader = fileHeader.ToArray();
            // Values passing IsDefined, with UNDEFINED appended at the end; both lookup tables are
            // built from this list.
            serializeableTypes = Enums.GetValues<Types.DRANOVEXDeviceType>().Where(type => type.IsDefined()).Concat(Types.DRANOVEXDeviceType.UNDEFINED.ToSingleElementList()).ToList();
            typeNames = serializeableTypes.ToDictionary(t => $"{t}", t => t);
            typeIDs = serializeableTypes.ToDictionary(t => $"0x{(int)t:X4}", t => t);
        }

    }

    internal class FileContentParser
    {
        public event EventHandler<EventArgs<IEnumerable<VASFile>>>? NewFilesEvent;

        /// <summary>
        /// Each read of UniqueFileID returns the current value and increments it, so ids start at 1
        /// and every read uses up one id.
        /// </summary>
        private static int CURRENT_FILE_ID = 1;
        public int UniqueFileID => CURRENT_FILE_ID++;

        public static FileContentParser Instance { get; } = new FileContentParser();


        private string defaultPath => typeof(ConfigFolder).TryGetAttribute<PathElementBaseAttribute>(out var path) ? path.PathElement : Environment.CurrentDirectory;
        private FileContentParser()
        {

        }

        public HashSet<VASFile> FoundFiles = new();

        public void AddFile(VASFile file)
        {
            // Files with ID 0 are neither recorded nor announced.
            if (file.ID != 0)
            {
                FoundFiles.Add(file);
                NewFilesEvent?.Invoke(this, new(file.ToSingleElementList()));
            }
        }


        public void Parse(string nonDefaultPath = "")
        {

            // If the default path is missing, the scan retries once with the current directory; a
            // missing non-default path scans nothing and raises no event.
            var path = nonDefaultPath != "" ? nonDefaultPath : defaultPath;
            if (!Directory.Exists(path))
            {
                if (nonDefaultPath == "")
                {
                    Parse(Environment.CurrentDirectory);
                }
            }
            else
                parseDirectory(path);
        }

        private void parseDirectory(string directoryPath)
        {
            // Files in a directory are handled before its subdirectories are entered, depth first.
            parseFiles(Directory.GetFiles(directoryPath));
            Directory.GetDirectories(directoryPath).ForEach(dir => parseDirectory(dir));
        }


        private void parseFiles(IEnumerable<string> files)
        {
            // A directory with no files raises no event.
            if (files.Count() == 0)
                return;

            // ToList runs the query once, so ids are drawn once per new file in path order; paths
            // already in FoundFiles are skipped by FilePath. The event is still raised with an
            // empty list when every file was known or invalid.
            var newFiles = files.Where(path=>VASFileBase.IsValid(path)).Where(path => !FoundFiles.Contains(f=>f.FilePath == path)).Select(newFile => new VASFile(newFile, UniqueFileID)).ToList();
            FoundFiles.AddRange(newFiles);
            NewFilesEvent?.Invoke(this, new(newFiles));
        }
    }

    public class FileCreationObject
    {
        
        public void hello()
        {
            var f = new FileStream("", FileMode.Append);
        }
    }
}
