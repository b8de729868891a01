/*
 * Wraps plain ID-bearing items as binding entries, and stores a binding's selection in user
 * settings.
 */
using DallaDex.FileIO;
using NorleRo.Classes;
using NorleRo.Interfaces;
using NorleRo.Linq;

namespace DevUI.Bindings;

public static class BindingProviderExtensions {

    static IEntry<TType> cast<TType>(TType item, Func<TType, string> stringProvider) where TType : IHasID
        => new Entry<TType>(item.ID, stringProvider(item), item);

    public static void UpdateSource<TType>(this BindingProviderSource<TType> self, IEnumerable<TType> items, Func<TType, string>? stringProvider = null) where TType : IHasID {
        // Without a text provider, each entry is labeled with the item's ToString.
        stringProvider ??= (TType t) => t.ToString();
        self.UpdateSource(items.Select(item => BindingProviderExtensions.cast(item, stringProvider)));
    }

    public static UserSettingsHandle Save<TValue>(this UserSettingsHandle self, string key, IBindingProvider<TValue> binding) {
        // Saves the selected entry's string form; on restore, the setter below looks that text up
        // against each entry's Name.
        Getter<string> getter = () => $"{binding.Selected.Value}";
        // If no entry has that name, the current selection is left unchanged.
        Action<string> setter = (string name) => { if (binding.Binding.TryGet(vals => vals.Name == name, out var res)) binding.Select(res); };

        return self.Save(key, getter, setter);
    }
}
