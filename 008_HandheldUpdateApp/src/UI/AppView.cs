/*
 * Shows the About page, which has the software name and version and a fixed contact block;
 * clicking the title runs the CloseClick callback. TerminalAppView is the base for the UI pages
 * and gives them shortcuts to the injected app state's binding, its selected device and its
 * queries. The nested Module takes the name and version from a change log when it is built. It
 * then registers itself as the IVersion singleton, so the page's injected Software is that same
 * instance.
 */
using Fronend.Modules;
using FrontEnd.Razor.Components;
using HandheldUpdateApp.Classes;
using HandheldUpdateApp.Domain;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.DependencyInjection;
using NorleRo.Interfaces;

namespace HandheldUpdateApp.UI;

/// <summary>
/// Each shortcut reads appstate again on every access and caches nothing, so a derived page always
/// sees the binding and queries appstate currently holds.
/// </summary>
public class TerminalAppView : PresentationPage {
    protected AppQueries query => appstate.Query;
   
   [Inject] protected AppHandles.AppState appstate {get;set;}

	/// <summary>
	/// Null when no device is selected; AppQueries.Main.DeviceSelected tests exactly this.
	/// </summary>
	protected TerminalDevice Device => State.Selected; 
    /// <summary>
    /// Read from the injected AppState, an IHasValue of the binding, on each access.
    /// </summary>
    protected TerminalUpdater.Binding State => appstate.Value;
}

public class AboutPageUI : TerminalAppView {

    public interface IVersion {
        string Name {get;}
        string Version {get;}
    }

    /// <summary>
    /// Name and Version are copied from the change log once, in the constructor, and do not change
    /// afterwards.
    /// </summary>
    public sealed class Module : AppModule, IVersion {
        public Module(NorleRo.Classes.ChangeLog Log){
            Name = Log.Name;
            Version = Log.CurrentVersion;
        }

        public string Name {get;}
        public string Version {get;}

        public override void OnServiceInitialized(IServiceCollection services){
            base.OnServiceInitialized(services);
            // Registers this instance, not a new one, so every IVersion consumer shares the values
            // taken from the change log.
            services.AddSingleton<IVersion>(this);
        }
    }

    [Inject] public IVersion Software { get; set; }
    /// <summary>
    /// Defaults to a no-op, so a page that does not pass CloseClick can still be clicked safely.
    /// </summary>
    [Parameter] public Action CloseClick { get; set; } = () => { };

    /// <summary>
    /// Builds an outer div holding the clickable title (name, a space, then the version in bold)
    /// and a fixed contact-info block; the numeric arguments are per-position sequence numbers the
    /// renderer uses for diffing.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder __builder){
        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "class", "AboutPageUI layout");
        __builder.AddAttribute(2, "b-mjqq7yuq9b");
        __builder.OpenElement(3, "div");
        __builder.AddAttribute(4, "class", "title");
        __builder.AddAttribute(5, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<MouseEventArgs>(this, CloseClick));
        __builder.AddAttribute(6, "b-mjqq7yuq9b");
        __builder.AddContent(7, Software.Name);
        __builder.AddContent(8, " ");
        __builder.OpenElement(9, "strong");
        __builder.AddAttribute(10, "b-mjqq7yuq9b");
        __builder.AddContent(11, Software.Version);
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.AddMarkupContent(12, "\r\n\r\n\r\n    ");
        __builder.AddMarkupContent(13, "<div class=\"contact-info\" b-mjqq7yuq9b><strong b-mjqq7yuq9b>Contact Information</strong>\r\n        <p b-mjqq7yuq9b>\r\n            Example Devices Ltd<br b-mjqq7yuq9b>\r\n            Sample Road 1<br b-mjqq7yuq9b>\r\n            00000 Sampletown<br b-mjqq7yuq9b>\r\n            Exampleland\r\n        </p>\r\n\r\n        <strong b-mjqq7yuq9b>Contact:</strong><br b-mjqq7yuq9b>\r\n        <p b-mjqq7yuq9b>\r\n           \r\n            Tel: +00 00 0000 0000<br b-mjqq7yuq9b>\r\n            Fax: +00 00 0000 0001\r\n        </p></div>");
        __builder.CloseElement();
    }
}
