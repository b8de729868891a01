/*
 * Bundles a form with streams of its pressed modifiers and keys. It also lets a HotKey subscribe
 * to a key stream, so the HotKey's Callback receives each key its Listen accepts.
 */
using DevUI.Forms;
using NorleRo.Reactive;

namespace DevUI.Controls;

public sealed class ParentInfo
{
    public Form ParentForm { get; }
    public FormDimensions Dimensions { get; }
    public ICanChange<KeyModifier[]> ModifiersPressed { get; }
    public IObservable<Keys> KeysPressed { get; }

    public ParentInfo(Form form)
    {
        ParentForm = form;
        ModifiersPressed = new FormModifierPresses(form);
        KeysPressed = new FormKeyPresses(form);
    }
}

public static class ParentInfoExtensions
{
    public static IDisposable Subscribe(this IObservable<Keys> self, HotKey hotkey)
    {
        return self.WherePredicate(hotkey.Listen)
            .Subscribe(hotkey.Callback);
    }
}
