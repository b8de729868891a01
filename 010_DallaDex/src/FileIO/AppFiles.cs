/*
 * Loads and saves settings files that are declared as static properties. Each static
 * SettingsFileOld property marked with FileNameAttribute maps to a JSON file, placed by folder,
 * name and extension under Root. Enable reads each existing file into its property, or keeps the
 * current instance when the file is missing or unreadable. It returns one composite disposable
 * whose disposal writes every such file back. Root falls back to the current working directory
 * when it is not valid.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using NorleRo.CleanUp;
using NorleRo.FileSystem;
using NorleRo.Interfaces;
using NorleRo.Reflexion;

namespace DallaDex.FileIO
{
    public class FileNameAttribute(string filename) : Attribute
    {
        public string FileName { get; set; } = filename;
        public string FileExtension { get; set; } = ".json";
        public FolderRelative Folder { get; set; } = new FolderRelative("");

        /// <summary>
        /// The path names the folder relative to Root, while the one-argument form leaves it empty.
        /// </summary>
        public FileNameAttribute(string path, string fileName) : this(fileName)
        {
            Folder = new FolderRelative(path);
        }
    }

    public class AppFiles
    {
        public virtual Folder Root { get; set; } = "";
        protected bool WriteEnable => Root.IsValid;

        [FileName("Files/", "appConfig")]
        public static SettingsFileOld AppSettings { get; set; } = new SettingsFileOld();

        /// <summary>
        /// Loads with the default root; the caller must dispose the returned object to have the
        /// files saved.
        /// </summary>
        public static IDisposable CreateDefaults() => new AppFiles().Enable();
        public IDisposable Enable()
        {
            if (!WriteEnable)
            {
                Root = Defaults.Current;
            }

            IEnumerable<PropertyInfo> properties = GetType().GetStaticProperties<SettingsFileOld>();
            DisposableComposite save = new();
            foreach (var file in properties)
            {
                if (file.TryGetAttribute(out FileNameAttribute attribute))
                {
                    // For example, FileName "appConfig" with the default extension under "Files/"
                    // gives Files/appConfig.json inside Root.
                    string filename = $"{attribute.FileName}{attribute.FileExtension}";
                    var path = attribute.Folder.GetFolder(Root).CreatePath(filename);

                    if (path.Exists() && JsonFile.TryRead(path, file.PropertyType, out var value))
                    {
                        file.SetValue(null, value);
                    }
                    else
                    {
                        // When the file is missing or the read fails, the current static instance
                        // is kept and saved at disposal, which creates the file.
                        value = (JsonFile)file.GetValue(null);
                    }

                    // Each save is deferred into the composite, so nothing is written until the
                    // returned object is disposed.
                    if (value is SettingsFileOld settingsFile)
                        save.Add(Disposables.Do(() => JsonFile.Save(path, file.PropertyType, value)));
                }
            }

            return save;
        }


        /// <summary>
        /// Device files: the scopes the connect panels saved.
        /// </summary>
        public static class Devices
        {
            public static DeviceScopeFileIO SavedDeviceScopes { get; } = new("SavedDeviceScopes");
        }

        public static class Defaults
        {
            /// <summary>
            /// Both locations resolve to the working directory at the time the class is first used.
            /// </summary>
            public static Folder Current { get; } = Directory.GetCurrentDirectory();
            public static Folder AppData { get; } = Directory.GetCurrentDirectory();
        }
    }
}
