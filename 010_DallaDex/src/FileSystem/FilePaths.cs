/*
 * Defines the application's folder locations: a Files folder under the working directory and its
 * named subfolders, per-application folders under local application data, and an upward search for
 * a project folder.
 */
using System;
using System.IO;
using System.Linq;
using NorleRo.FileSystem;
using NorleRo.Generics;
using NorleRo.Interfaces;
using NorleRo.Reflexion;

namespace DallaDex.FileSystem;



public static class AppFolders
{
	/// <summary>
	/// Resolved once during type initialization from the working directory at that moment. Later
	/// changes to the working directory do not move it.
	/// </summary>
	public static Folder Root { get; } = (Directory.GetCurrentDirectory()+ "\\Files");
	public static Folder Config { get; } = Subfolder("User Config");
	public static Folder ParameterPresets { get; } = Subfolder("Parameter Presets");


	public static Folder UserEnvironment(string appName)
    {
        try
        {
			return appData.Subfolder(appName);
        }
        catch
        {
            throw;
        }
    }

	static Folder appData { get; } = new Folder(Environment.SpecialFolder.LocalApplicationData.AsFolder().Subfolder("Synenex Aerospace"));

	static Folder Subfolder(string name) => Root.Subfolder(name);

	/// <summary>
	/// The search starts at the parent of the working directory, so a .csproj in the working
	/// directory itself is never matched. The working directory is returned when no ancestor holds
	/// a .csproj.
	/// </summary>
	public static Folder SolutionFolder()
	{
		var folder = new Folder(Directory.GetCurrentDirectory());

		while (folder.IsValid)
		{
			var parent = folder.ParentFolder;
			if (!parent.HasValue)
				break;
			folder = parent.Value;
			if (folder.Files.Where(f => f.GetExtension() == ".csproj").Any())
				return folder;
		}
		return new Folder(Directory.GetCurrentDirectory());
	}
}
public static class EnvironmentFolders
{
	public static string GetPath(this Environment.SpecialFolder self) => Environment.GetFolderPath(self);
	public static Folder AsFolder(this Environment.SpecialFolder self) => GetPath(self);
}
