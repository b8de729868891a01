using DevUI.Formating;
using DevUI.WinForms;
using System.Reactive.Subjects;
using NorleRo.CleanUp;
using NorleRo.Classes;
using NorleRo.Reactive;

namespace DevUI.Bindings
{
    /// <remarks>
    /// Dies ist eine Klasse um die Logik beim Editieren eines <see cref="ParameterAccessControl"/> zu vereinheitlichen.
    /// </remarks>
    public class ParameterEditField : Scope, IEditField
    {
        /// <summary>
        /// Defaults to an empty input and a control stream, so an instance made without
        /// initializers still has both.
        /// </summary>
        public IDynamicProperty<FormatedString> Input { get; init; } = new Changeable<FormatedString>("");
        /// <summary>
        /// why not parameter ? So we have a Clickable, but thats redundant with ByClick
        /// </summary>
        public IObservable<InputAction> Control { get; init; } = new Subject<InputAction>();
    }
}
