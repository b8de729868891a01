/*
 * Adds typed save callbacks and JSON saving. Saving runs every registered save handler before
 * writing and creates the file first when the location isn't valid.
 */
namespace NorleRo.FileSystem
{
    public static class SettingsFileExtensions
    {
        public static void OnSave<TSettings>(this TSettings self, Action<TSettings> handler) where TSettings : SettingsFile
        {
            self.OnSave(() => handler(self));
        }

        public static void SaveAsJson(this SettingsFile self, FilePath location)
        {
            self.InvokeSaveHandlers();

            if (!location.IsValid)
                location.CreateFile();
            JsonFile.Save(location, self.GetType(), self);

        }
    }
}
