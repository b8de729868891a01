/*
 * Keeps user settings in one binary file that holds named sections, each a string-to-string
 * dictionary. UserSettingsFile.Get returns a handle over one section, and the handle's save action
 * writes that section back and saves the whole file. Handles give out FileProperty objects for
 * single keys, which save through the handle. Handles also collect getters that are read when the
 * handle is disposed. The extensions store numbers, booleans, enums, int arrays and JSON in these
 * strings.
 */
using NorleRo.Classes;
using NorleRo.CleanUp;
using NorleRo.Extensions;
using NorleRo.Generics;
using NorleRo.FileSystem;
using NorleRo.JSON;
using NorleRo.Types;

namespace DallaDex.FileSystem;

/// <summary>
/// A string property that writes through the given save action. Once AltValue is set, saving writes
/// that function's result instead of Value.
/// </summary>
public class FileProperty(string value, Action<string> saveValue) : Property<string>(value), IDisposable
{
    internal Optional<Func<string>> AltValue {get;} =
            new(); 
    readonly Action<string> save = saveValue;

    public void Dispose() => Save();
    public void Save()
    {
        if (AltValue.HasValue)
        {
            save(AltValue.Value());
            return;
        }
        save(Value);
    }


}

public static class FilePropertyExtensions
{
    static JSONSerializer flatJson = new(options =>
    {
        options.IncludeFields = true;
        options.WriteIndented = false;
    });
    public static TJson Retrieve<TJson>(this FileProperty self, TJson defaultValue, Func<TJson> saveValue) where TJson : JsonFile
    {
        // Falls back to defaultValue when the stored text does not deserialize. In both cases a
        // later save writes the JSON of whatever saveValue returns at that time.
        var deserialized = flatJson.Deserialize<TJson>(self.Value, null);
        var defaultJson = deserialized.HasValue
                            ? deserialized.Value
                            : defaultValue;
        self.Retrieve(() => flatJson.Serialize(saveValue(), typeof(TJson)));
        return defaultJson;
    }
    public static string Retrieve(this FileProperty self, Func<string> getValue)
    {
        // Only the getter is recorded here; it runs when Save or Dispose is called.
        self.AltValue.Value = getValue;
        return self.Value;
    }
    public static bool TryGetEnum<TEnum>(this FileProperty self, out TEnum value)
           where TEnum : Enum
    {
        if (self.TryGetInt(out var number))
        {
            value = NorleRo.EnumHelpers.Enums.GetEmumValue<TEnum>(number);
            return true;
        }
        value = default;
        return false;
    }
    public static FileProperty Set<TEnum>(this FileProperty self, TEnum value) where TEnum : Enum
    {
        var number = NorleRo.EnumHelpers.Enums.GetValue(value);
        return self.Set(number);
    }
    public static FileProperty Set(this FileProperty self, string text)
    {
        self.Value = text;
        return self;
    }
    public static FileProperty Set(this FileProperty self, int number)
    {
        self.Value = $"{number}";
        return self;
    }
    public static bool TryGetInt(this FileProperty self, out int number)
    {
        var read = self.Value;
        number = 0;
        // Empty text fails without parsing, and number stays 0 on failure.
        return read != "" && int.TryParse(read, out number);
    }


    public static void Set(this FileProperty self, bool Value) => self.Set(Value ? 1 : 0);
    /// <summary>
    /// Booleans are stored as 1 or 0. Any positive number reads as true; missing or unparsable text
    /// reads as false.
    /// </summary>
    public static bool GetBool(this FileProperty self) => self.TryGetInt(out var result) ? result > 0 : false;

    public static FileProperty Set(this FileProperty self, IEnumerable<int> numbers)
    {
        var array = numbers.ToArray();
        // The numbers are joined with semicolons, so [1, 2, 3] becomes "1;2;3".
        var value = string.Join(";", array);
        self.Value = value;
        return self;
    }

    public static bool TryGetIntArray(this FileProperty self, out int[] numbers)
    {
        var read = self.Value;
        numbers = [];
        if (read != "")
        {
            var strings = read.Split(";");
            // Parts that are not integers become 0, so "1;x;3" reads as [1, 0, 3]. The method
            // returns true even for empty text.
            numbers = (from n in strings
                       select int.TryParse(n, out var value) ? value : 0).ToArray();
        }
        return true;
    }
}

public sealed class UserSettingsHandle : IDisposable
{
    Dictionary<string, string> content = [];

    readonly Action saveContent;

    /// <summary>
    /// Deferred writes from Save, run in Dispose before the section is saved.
    /// </summary>
    readonly List<Action> setters = [];

    internal UserSettingsHandle(Dictionary<string, string> fromMemory, Action saveToMemory)
    {
        content = fromMemory;
        this.saveContent = saveToMemory;
    }

    public FileProperty GetProperty(string key)
    {
        var defaultVal = content.TryGetValue(key, out var value) ? value : "";
        // Each save writes the key into the shared section, then calls the handle's action, which
        // saves the whole file.
        Action<string> saveVal = new(value =>
        {
            content.AddOrUpdate(key, value);
            saveContent();
        });
        return new(defaultVal, saveVal);
    }


    /// <summary>
    /// A stored value goes to set at once; get is read when the handle is disposed, and its value
    /// is saved under the key.
    /// </summary>
    public UserSettingsHandle Save(string key, Getter<string> get, Action<string> set)
    {
        if (content.TryGetValue(key, out var value))
            set(value);
        setters.Add(() => content.AddOrUpdate(key, get()));
        return this;
    }

    public void Dispose()
    {
        setters.ForEach(read => read());
        saveContent();
    }
}


public class UserSettingsFile : BinaryFileBase
{
    public UserSettingsFile(string name)
    {
        Name = name;
        if (this.TryRead(out _content read))
            content = read;
    }

    public override string Name { get; }

    public override AppExtension Extension => AppExtensions.UserSettings;

    public override Folder Folder => AppFolders.Config;

    [Serializable]
    public class _content : SerializableContent
    {
        public Dictionary<string, Dictionary<string, string>> Values = [];
    } 
    _content content = new();
    /// <summary>
    /// Uses the runtime type name as the section key, so all instances of one type share a section.
    /// </summary>
    public UserSettingsHandle Get(object keyName) => this.Get(keyName.GetType().Name);
    public UserSettingsHandle Get(string keyName)
    {
        // This dictionary is put back into Values on every save, so a new section joins the file
        // once anything is saved.
        var contentDictionary = content.Values.Return(keyName, () => []);
        Action saveToContent = () =>
        {
            content.Values.AddOrUpdate(keyName, contentDictionary);
            this.SaveToDisk(content);
        };

        return new(contentDictionary, saveToContent);
    }

    public override bool IsEmpty() => content.Values.Count == 0;
}

public static class UserSettingsFileExtensions
{
    public static FileProperty GetProperty(this UserSettingsFile self, object key, string propertyKey)
    {
        return self.Get(key).GetProperty(propertyKey);
    }

    public static UserSettingsHandle For(this UserSettingsFile self, IScope caller)
    {
        var res = self.Get(caller.GetType().Name);
        // The handle is registered with the caller's scope, so its getters run and it saves when
        // that scope disposes it.
        caller.AddDisposable(res);
        return res;
    }
}
