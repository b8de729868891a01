/*
 * Hosts a dynamically chosen main component inside a full-viewport container, optionally topped by
 * a software-update banner. Embedded builds a parameter dictionary whose keys match this class's
 * MainComponent, Parameter and UpdateBinding properties, so a caller can pass it straight to the
 * renderer. BuildRenderTree emits the isolated stylesheet link, then the update component when a
 * binding is present, then ChildComponent, which forwards MainComponent and Parameter to a
 * DynamicComponent. OnParametersSet ties re-rendering to the binding's Changed notifications.
 */
using System.Reflection;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.DependencyInjection;

using NorleRo.Reactive;

namespace FrontEnd.Razor.Components;

public class AppHost : ComponentBase
{
    #region Binding
    [Parameter] public string ID { get; set; } = "App";
    [Parameter] public SoftwareUpdate.Binding UpdateBinding { get; set; }
    #endregion

    #region Booleans
    protected virtual bool StandAlone { get; set; } = true;
    #endregion

    protected override void OnParametersSet()
    {
        if (UpdateBinding is not null)
        {
            // Captured per subscription so the callback re-renders only when HasValue flips, e.g.
            // from false to true when an update appears, and not on every change.
            var lastHasValue = UpdateBinding.HasValue;

            UpdateBinding.Changed.Subscribe(() => 
            {
                if (lastHasValue != UpdateBinding.HasValue)
                {
                    lastHasValue = UpdateBinding.HasValue;
                    StateHasChanged();
                }
            });
        }
    }

    public static Dictionary<string, object?> Embedded<TComponent>(
        IServiceProvider services = null,
        Dictionary<string, object?> parameter = null
    ) where TComponent : IComponent
    {
        var componentParameters = new Dictionary<string, object?>();

        // Keys are the parameter property names, and Blazor assigns parameters by name, so
        // renaming a property needs the same change here.
        componentParameters.Add("MainComponent", typeof(TComponent));

        if (parameter == null)
            parameter = new();

           componentParameters.Add("Parameter", parameter);

        // With no service provider, or no registered ISoftwareUpdateBinding, the key is left out
        // and no update banner renders.
        if (services != null)
        {
            var updateBinding = services.GetService<ISoftwareUpdateBinding>();
            if (updateBinding != null)
                componentParameters.Add("UpdateBinding", updateBinding.Binding);
        }

        return componentParameters;
    }

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "link");
        __builder.AddAttribute(1, "href", isolatedStylesheets);
        __builder.AddAttribute(2, "rel", "stylesheet");
        __builder.CloseElement();
        __builder.AddMarkupContent(3, "\r\n\r\n\r\n");

        __builder.OpenElement(4, "div");
        __builder.AddAttribute(5, "class", "main-screen App");
        __builder.AddAttribute(6, "style", "overflow: hidden; height: 100dvh");

        if(UpdateBinding is not null)
        {
            __builder.OpenComponent<SoftwareUpdate>(7);
            __builder.AddComponentParameter(8, "State", UpdateBinding);
            __builder.CloseComponent();
        }

        __builder.AddContent(9, ChildComponent);
        __builder.CloseElement();
    }


    [Parameter] public Type MainComponent { get; set; }
    [Parameter] public IDictionary<string, object?> Parameter { get; set; }

    protected RenderFragment ChildComponent => __builder =>
    {
        __builder.OpenComponent<DynamicComponent>(10);
        __builder.AddComponentParameter(11, "Type", MainComponent);
        __builder.AddComponentParameter(12, "Parameters", Parameter);
        __builder.CloseComponent();
    };

    private string isolatedStylesheets
    {
        get
        {
            // For an entry assembly named Shop this gives Shop.styles.css, the scoped-CSS bundle
            // that ASP.NET Core CSS isolation names after the assembly.
            return $"{Assembly.GetEntryAssembly().GetName().Name}.styles.css";
        }
    }
}
