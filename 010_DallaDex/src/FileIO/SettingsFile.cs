/*
 * Stores key/value settings per application inside a JSON settings file. Each App entry is matched
 * by the entry assembly's name and holds one global Config plus named scoped Configs. The
 * extension methods find or create the current app's entry and hand out FileProperty objects. Each
 * FileProperty has an update callback that writes back into those dictionaries, and its disposal
 * is tied to the ISettingsFile.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Security.Cryptography;
using DallaDex.FileSystem;
using LanmeDex.Types;
using NorleRo.CleanUp;
using NorleRo.Extensions;
using NorleRo.FileSystem;
using NorleRo.Interfaces;
using NorleRo.Linq;
using NorleRo.Reflexion;

namespace DallaDex.FileIO
{
    public class SettingsFileOld : JsonFile
    {
        public class App : Named
        {
            public Config Globals = [];
            public Dictionary<string, Config> Scoped = [];
        }
        public class Config : Dictionary<string, string>
        {
        }
        public List<App> Apps = [];
    }
    public static class SettingsFileExtensions
    {
        /// <summary>
        /// Read once from the entry assembly; with no entry assembly the first use of this class
        /// fails.
        /// </summary>
        static string appName = Assembly.GetEntryAssembly()!.GetName()!.Name!;
        public static SettingsFileOld.App GetSettings(this ISettingsFile self)
        {
            if (self.Settings.Apps.TryGet(a => a.Name == appName, out var settings))
            {
                return settings;
            }

            settings = new SettingsFileOld.App { Name = appName };
            // A missing entry is added to Apps straight away, so a later save stores it even if no
            // value was set.
            self.Settings.Apps.Add(settings);
            return settings;
        }

        static string returnOrSet(SettingsFileOld.App settings, string key, string propertyKey)
        {
            // Missing scopes and keys are created on first read, so an unknown property yields ""
            // and is recorded with that value.
            return settings.Scoped.ReturnOrSet(key, () => new()).ReturnOrSet(propertyKey, () => "");
        }
        public static void SetProperty(this ISettingsFile self, string propertyKey, Action<string> set, Func<string> get)
        {
            var prop = self.GetGlobalProperty(propertyKey);
            set(prop.Value);
            // The stored value is pushed into set at once, while get is read and saved only when
            // the settings file disposes.
            self.AddDisposable(() =>
            {
                prop.Value = get();
                prop.Save();
            });
        }
        public static FileProperty GetGlobalProperty(this ISettingsFile self, string propertyKey)
        {
            var settings = self.GetSettings();
            var value = settings.Globals.ReturnOrSet(propertyKey, () => "");
            // The update writes into this app's Globals dictionary, which persists only when the
            // settings file itself is saved.
            Action<string> update = (string value) => { settings.Globals[propertyKey] = value; };
            return new FileProperty(value, update).DisposeWith(self);
        }
        public static FileProperty GetProperty(this ISettingsFile self, object key, string propertyKey)
        {
            // A string key names the scope directly, and any other object uses its runtime type
            // name, so all instances of one type share a scope.
            string scope = key is string skey ? skey : key.GetType().Name;
            var settings = self.GetSettings();
            var value = returnOrSet(settings, scope, propertyKey);
            Action<string> update = (string value) => { settings.Scoped[scope][propertyKey] = value; };
            return new FileProperty(value, update).DisposeWith(self);
        }

    }

}
