/*
 * A base settings object keeps a list of callbacks run before saving; its generic variant also
 * holds a typed value and its file path.
 */
using NorleRo.Interfaces;

namespace NorleRo.FileSystem;

public class SettingsFile<TFile> : SettingsFile, IHasValue<TFile>
{
    public required TFile Value { get; set; }
    public FilePath Path { get; set; }
}

public class SettingsFile : Named
{
    public void OnSave(Action handler)
    {
        this.saveHandlers.Add(handler);
    }

    public void InvokeSaveHandlers()
    {
        // Handlers run in registration order.
        saveHandlers.ForEach(handler => handler());
    }

    private List<Action> saveHandlers = new();
}
