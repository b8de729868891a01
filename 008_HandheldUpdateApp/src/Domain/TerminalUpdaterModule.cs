/*
 * Base for modules attached to the TerminalUpdater component. It caches the component's State
 * binding when the module is initialized, so NotifyChanged only works after OnModuleInitialized.
 */
using Fronend.Modules;
using HandheldUpdateApp.UI;
using Microsoft.AspNetCore.Components;
using NorleRo.Reactive;

namespace HandheldUpdateApp.Domain
{
    public class TerminalUpdaterModule
        : AppModule<TerminalUpdater>
    {
        protected TerminalUpdater.Binding State { get; private set; }

        public override void OnModuleInitialized(TerminalUpdater component)
        {
            base.OnModuleInitialized(component);
            this.State = component.State;
        }
        protected void NotifyChanged()
            => State.NotifyChanged();

    }
}
