/*
 * Exercises three FrontEnd.Razor pieces without a browser. AliveCallbacks hands reported
 * components to queries registered for their type and to a shared stream. CascadingComponent
 * assigns its T1 to T3 arguments to its [CascadingParameter] properties by type. SoftwareUpdate is
 * rendered to HTML through HtmlRenderer, and its output is read again after each change to its
 * Binding.
 */
using FrontEnd.Razor.Base;
using FrontEnd.Razor.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging.Abstractions;

namespace FrontEndApps.Tests.FrontEnd;

public class FrontEndRazorTests
{
    class Page : ComponentView { }
    class DerivedPage : Page { }

    [Fact]
    public void AliveCallbacks_run_once_for_the_exact_type_and_the_stream_sees_every_report()
    {
        var hits = new List<Page>();
        var streamed = new List<IRazorComponent>();
        using var subscription = AliveCallbacks.Stream.Subscribe(streamed.Add);
        AliveCallbacks.Query<Page>(hits.Add);

        var derived = new DerivedPage();
        var first = new Page();
        AliveCallbacks.Report(derived);
        AliveCallbacks.Report(first);
        AliveCallbacks.Report(new Page());

        // The DerivedPage does not match the Page query, and only the first Page reaches it, so
        // the query fires once. The stream still receives all three reports.
        Assert.Equal([first], hits);
        Assert.Equal(3, streamed.Count);
    }

    public class Wrapped : CascadingComponent
    {
        [CascadingParameter] public SoftwareUpdate.Binding? Update { get; set; }
        [CascadingParameter] public ISnackbar? Bar { get; set; }
        public void Apply() => OnParametersSet();
    }

    [Fact]
    public void CascadingComponent_fills_each_cascading_property_from_the_first_argument_that_fits()
    {
        var first = new SoftwareUpdate.Binding();
        var bar = new Snackbar();
        // T1 fits only Bar; T2 and T3 both fit Update, and the earlier T2 is the one expected.
        var view = new Wrapped { T1 = bar, T2 = first, T3 = new SoftwareUpdate.Binding() };

        view.Apply();

        Assert.Same(first, view.Update);
        Assert.Same(bar, view.Bar);
    }

    [Fact]
    public async Task SoftwareUpdate_shows_the_dialog_only_while_its_binding_has_a_value()
    {
        await using var renderer = new HtmlRenderer(new ServiceCollection().BuildServiceProvider(), NullLoggerFactory.Instance);
        var binding = new SoftwareUpdate.Binding { Name = "App", CurrentVersion = "1.0", NewestVersion = "2.0" };
        // Rendering and every later ToHtmlString call run on the renderer's dispatcher.
        var root = await renderer.Dispatcher.InvokeAsync(() => renderer.RenderComponentAsync<SoftwareUpdate>(
            ParameterView.FromDictionary(new Dictionary<string, object?> { ["State"] = binding })));

        Assert.DoesNotContain("Newest Version", await renderer.Dispatcher.InvokeAsync(root.ToHtmlString));

        // Each change to the binding is followed by NotifyChanged before the HTML is read again.
        binding.HasValue = true;
        binding.NotifyChanged();
        var shown = await renderer.Dispatcher.InvokeAsync(root.ToHtmlString);
        Assert.Contains("Newest Version", shown);
        Assert.Contains("2.0", shown);

        // While a Spinner worker is set, its step text shows and the "Update Application" text is
        // gone.
        binding.Work = new SoftwareUpdate.Binding.Worker.Spinner { Step = "Downloading" };
        binding.NotifyChanged();
        var working = await renderer.Dispatcher.InvokeAsync(root.ToHtmlString);
        Assert.Contains("Downloading", working);
        Assert.DoesNotContain("Update Application", working);
    }
}
