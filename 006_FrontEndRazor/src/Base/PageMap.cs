/*
 * Page that renders one TContent component and gives it to the modules named by IStateHandler
 * attributes on the page type. The handlers are read once in the constructor and then used on
 * every render.
 */
using System.Reflection;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using NorleRo.Classes;
using NorleRo.Linq;

namespace FrontEnd.Razor.Base;

public class PageMap<TContent> : ComponentBase
    where TContent : ComponentView, new()
{
    private void initStateHandlers()
    {
        // GetType returns the runtime type, so attributes on a derived page count; only those
        // implementing IStateHandler are kept.
        stateHandler = this.GetType()
                .GetCustomAttributes()
                .SelectType<IStateHandler>()
                .ToArray();
    }

    private IStateHandler[] stateHandler = [];

    public PageMap()
    {
        initStateHandlers();
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // For each TContent passed to this callback, every handler creates a new module and calls
        // OnComponentInitialized with that content.
        AliveCallbacks.Query<TContent>(content =>
        {
            foreach (var h in stateHandler)
                h.Instantiate().OnComponentInitialized(content);
        });

        base.BuildRenderTree(builder);

        // The page renders only this one component, so sequence number 0 is used for it.
        builder.OpenComponent(0, typeof(TContent));
        builder.CloseComponent();
    }

}
