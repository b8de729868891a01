/*
 * Two file-backed settings modules. The abstract SettingsModule resolves a folder and builds a
 * file path during registration. It then lets the subclass load the file and register services,
 * and only after that self-registers. When a form's scope is disposed, it disposes itself and
 * hands the same path back to the subclass. UserSettingsModule uses a fixed userSettings.json. It
 * loads SettingsFileOld from that file when the file exists and can be read, registers itself as
 * ISettingsFile, and saves the settings back when the form's scope is disposed.
 */
using Microsoft.Extensions.DependencyInjection;
using NorleRo.CleanUp;
using NorleRo.FileSystem;
using NorleRo.Frontend;

namespace Fronend.Modules;

/// <summary>
/// In both modules shown, each of these values resolves to the process's current directory.
/// </summary>
public enum SettingsPath 
{ 
    CurrentDirectory, 
    UserFolder 
}

public abstract class SettingsModule : AppModule
{
    public SettingsPath SettingsPath { get; init; }
    public Folder SettingsLocation { get; init; } = "";
    public string FileName { get; init; } = "";

    /// <summary>
    /// Stays null when registration is skipped, so disposeFile only ever receives a path that
    /// initFile was given.
    /// </summary>
    FilePath? createdPath;

    protected override bool UseDependencyInjection => true;
    protected abstract void initFile(IServiceCollection services,FilePath file);
    protected abstract void disposeFile(FilePath file);

    /// <summary>
    /// A non-empty SettingsLocation takes precedence over the enum. For example, with
    /// SettingsLocation "" and UserFolder, the result is the current directory.
    /// </summary>
    private Folder? getDirectory()
        => SettingsLocation != "" ? SettingsLocation
            : SettingsPath switch
            {
                SettingsPath.CurrentDirectory => Directory.GetCurrentDirectory(),
                SettingsPath.UserFolder => Directory.GetCurrentDirectory(),
                _ => null
            };

    public override void OnServiceInitialized(IServiceCollection services) 
    { 
        // Registration is skipped when FileName is null; the default empty name does not skip it.
        if(FileName is null)
            return;

        var folder = getDirectory();
        if (folder is null)
            return;
        
        // initFile runs before base, so the subclass's registrations are added ahead of the
        // module's self-registration.
        createdPath = folder.CreatePath(FileName);
        initFile(services,createdPath);
        base.OnServiceInitialized(services);
    }

    public override void OnFormStarted(IWebForm form)
    {
        // Cleanup is deferred until the form's scope is disposed. Dispose runs first, then
        // disposeFile with the path built during registration.
        form.Scope.OnDisposal(() =>
        {
            Dispose();
            if (createdPath is not null)
                disposeFile(createdPath);
        });

        base.OnFormStarted(form);
    }
}

public class UserSettingsModule : AppModule, DallaDex.FileIO.ISettingsFile
{
    const string FILENAME = "userSettings.json";

    public Folder Directory { get; init; } = "";
    public DallaDex.FileIO.SettingsFileOld Settings { get; private set; } = new();

    /// <summary>
    /// Object-initializer values are applied after the constructor, so an explicit Directory in the
    /// initializer replaces the one chosen here.
    /// </summary>
    public UserSettingsModule(SettingsPath path = SettingsPath.CurrentDirectory) 
    {
        var dir = path switch
        {
            SettingsPath.CurrentDirectory => System.IO.Directory.GetCurrentDirectory(),
            SettingsPath.UserFolder => System.IO.Directory.GetCurrentDirectory(),
            _ => null
        };
        
        if(dir is not null)
            Directory = dir; 
    }

    public override void OnServiceInitialized(IServiceCollection services)
    {

        var path = Directory.CreatePath(FILENAME);
        // When the file is missing or cannot be parsed, Settings keeps its default new instance.
        if (path.Exists() && JsonFile.TryRead<DallaDex.FileIO.SettingsFileOld>(path, out var settings))
            Settings = settings;

        services.AddSingleton<DallaDex.FileIO.ISettingsFile>(this);
    }

    public override void OnFormStarted(IWebForm form)
    {
        form.Scope.OnDisposal(() =>
        {
            Dispose(); // writes all property back to settings file

            // The path is rebuilt from Directory when the scope is disposed, and nothing is saved
            // unless Directory is valid.
            if (Directory.IsValid)
            {
                var path = Directory.CreatePath(FILENAME); 
                JsonFile.Save(path, Settings);
            }
        });
    }
}
