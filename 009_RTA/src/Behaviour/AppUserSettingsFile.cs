/*
 * Saves the app's window size, device panel width and resolution to a binary settings file in the
 * app's user environment folder. The constructor loads any saved content and keeps the defaults if
 * the read fails. Each SaveWindowSize call updates that content and writes it to disk at once.
 */
using DallaDex.FileIO;

namespace RTA.Behaviour;

public class AppUserSettingsFile : BinaryFileBase
{
    private Subfolder _folder;

    private SerializableAppSettings content = new();

    public override string Name { get => "AppUserSettings"; }
    public override AppExtension Extension => AppExtensions.UserSettings;

    public override bool IsEmpty() => content.IsDefault;
    public override Subfolder Folder => _folder;

    public AppUserSettingsFile() 
    {  
        _folder = AppFolders.UserEnvironment(AppSignature.AppName);

        if (TryRead(out SerializableAppSettings result))
            content = result;
    }

    public AppWindowSize WindowSize => content.GetWindowSize();
    internal void SaveWindowSize(AppWindowSize size)
    {
        content.SetWindowSize(size);
        SaveToDisk(content);
    }
}
