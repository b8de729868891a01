/*
 * Turns a special system folder into its path string, or into a Subfolder with a trailing
 * backslash.
 */
using System;
using NorleRo;
using static System.Environment;

namespace DallaDex.FileIO
{
  public static class EnvironmentFolders
  {
    public static string GetPath(this SpecialFolder self) => Environment.GetFolderPath(self);
    public static Subfolder AsFolder(this SpecialFolder self) => self.GetPath();
  }
}
