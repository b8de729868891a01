/*
 * Connects the software update module to the terminal updater's state under the package name
 * terminal_update_app. Until a TerminalUpdater initializes it, the binding returns a new Binding
 * and ignores writes.
 */
using static FrontEnd.Razor.Components.SoftwareUpdate;
using FrontEnd.Razor.Base;
using Microsoft.Extensions.DependencyInjection;
using HandheldUpdateApp.Modules;
using HandheldUpdateApp.UI;
using NorleRo.Classes;
using NorleRo.Interfaces;
using NorleRo.Reactive;
using File = System.IO.File;
using static Fronend.Modules.AppModule<HandheldUpdateApp.UI.TerminalUpdater>;

namespace HandheldUpdateApp.Domain
{
    public class TerminalSoftwareUpdater : SoftwareUpdateModule
    {
        protected override Property<Binding> Frontend => _binding;

        public override void OnComponentInitialized(IRazorComponent component)
        {
            if(component is TerminalUpdater term)
            {
                _binding = new Property<Binding>(getter: () => term.State.SoftwareUpdate, setter: val => term.State.SoftwareUpdate = val);
                // Base initialization runs only for TerminalUpdater components, after the binding
                // points at term.State.SoftwareUpdate.
                base.OnComponentInitialized(component);
            }
        }

        public override string PackageName { get; } = "terminal_update_app";
        private Property<Binding> _binding = new Property<Binding>(getter: () => new Binding(), setter: _ => { });
    }
}
