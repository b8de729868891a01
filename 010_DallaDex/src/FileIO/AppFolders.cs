/*
 * Sets the folder layout: a Files folder under the current working directory with config and
 * preset subfolders, plus a per-application folder under the user's local application data.
 */
using System;
using System.IO;
using static System.Environment;

namespace DallaDex.FileIO
{
  public static class AppFolders
  {
    public static Subfolder Root { get; } = new Subfolder(Directory.GetCurrentDirectory(), "Files");
    public static Subfolder Config { get; } = Root.Create("User Config");
    public static Subfolder ParameterPresets { get; } = Root.Create("Parameter Presets");
    static Subfolder appData { get; } = SpecialFolder.LocalApplicationData.AsFolder().Create("Synenex Aerospace");
    public static Subfolder UserEnvironment(string appName) => appData.Create(appName);
  }
}
