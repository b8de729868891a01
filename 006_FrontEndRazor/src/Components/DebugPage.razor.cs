/*
 * Shows a debug page inside AppLayout with up to three caller-supplied tab pages plus a built-in
 * Hardware view that lists connected devices and log lines from State. TAB_INDEX holds the
 * selection: values from 0 up pick a caller tab, and -1 picks the Hardware view. Clicking a tab
 * entry only writes TAB_INDEX; the event callback then re-renders, and BuildRenderTree shows
 * either the device and log markup or the fragment from selectedTab. QueryState decides for each
 * device whether it gets an active card with an access message or an inactive card.
 */
using FrontEnd.Razor.Base;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

using NorleRo.Interfaces;
using NorleRo.Types;

namespace FrontEnd.Razor.Components;
public class DebugPage : Base.ComponentView
{
    #region State
    public DebugPageBinding State { get; set; } = new();
    QueryState Query { get; set; } = new();

    /// <summary>
    /// Accessing treats a device as being accessed whenever its AccessInfo is non-null, and hands
    /// that text out as the message.
    /// </summary>
    public class QueryState : Query<DebugPageBinding> 
    {
        public bool Accessing(DebugPageBinding.device device, out string msg)
        {
            msg = device.AccessInfo;
            return device.AccessInfo != null;
        }
    }
    #endregion

    #region Parameters

    /// <summary>
    /// Starts at 0, so the first caller tab is selected initially; -1 means the Hardware view.
    /// </summary>
    private int TAB_INDEX;

    [Parameter] public RenderFragment Tab1 {  get; set; }
    [Parameter] public RenderFragment Tab2 {  get; set; }
    [Parameter] public RenderFragment Tab3 {  get; set; }

    /// <summary>
    /// Position i in this array lines up with the i-th non-null page among Tab1, Tab2 and Tab3,
    /// because selectedTab counts only those pages.
    /// </summary>
    [Parameter] public string[] Tabs { get; set; } = Array.Empty<string>();
    #endregion

    public DebugPage() : base("")
    {
    }

    #region Functions
    /// <summary>
    /// Yields the pages in order and skips nulls, so leaving Tab2 unset makes Tab3 the second page.
    /// </summary>
    private IEnumerable<RenderFragment> TabPages() 
    {
        if (Tab1 != null) yield return Tab1;
        if (Tab2 != null) yield return Tab2;
        if (Tab3 != null) yield return Tab3;
    }


    /// <summary>
    /// Returns label when condition holds and an empty string otherwise, for optional CSS classes.
    /// </summary>
    private string when(bool condition, string label)
    {
        if(!condition)
            return "";
        
        return label;
    }

    /// <summary>
    /// Linear search: a duplicated name maps to its first position, and an unknown name falls back
    /// to 0.
    /// </summary>
    private int getTabIndex(string name)
    {
        for (int i = 0; i < Tabs.Length; i++)
            if (Tabs[i].Equals(name))
                return i;

        return 0;
    }
    #endregion

    #region Computed
    /// <summary>
    /// With no tab names no nav is drawn and TAB_INDEX stays 0, so selectedTab returns the empty
    /// fragment and the Hardware view cannot be selected.
    /// </summary>
    bool tabbedLayout => Tabs.Length > 0;
    bool devicesTabbed => true;
    #endregion

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<AppLayout>(0);
        __builder.AddAttribute(1, "ChildContent", (RenderFragment)(__builder2 =>
        {
            __builder2.OpenElement(2, "div");
            __builder2.AddAttribute(3, "class", "DebugPage");

            if (tabbedLayout)
            {
                __builder2.OpenElement(5, "nav");
                __builder2.AddAttribute(6, "class", "tabs");

                foreach (var name in Tabs)
                {
                    // The index comes from the name, and each loop iteration gets its own i, so
                    // every click handler sets the index of its own entry.
                    int i = getTabIndex(name);

                    string selectionClass = when(i == TAB_INDEX, "--selected");

                    __builder2.OpenElement(8, "div");
                    __builder2.AddAttribute(9, "class", $"{selectionClass}");
                    // An EventCallback created with this as receiver makes the component re-render
                    // after the click, which shows the new selection.
                    __builder2.AddAttribute(10, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _ => { TAB_INDEX = i; }));
                    __builder2.AddContent(12, $"{name}");
                    __builder2.CloseElement();
                }


                __builder2.OpenElement(13, "div");
                __builder2.AddAttribute(14, "class", $"{when(TAB_INDEX == -1, "--selected")}");
                // The fixed Hardware entry after the named tabs selects -1, the device and log
                // view.
                __builder2.AddAttribute(15, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _ => { TAB_INDEX = -1; }));
                __builder2.AddMarkupContent(17, "\r\n                    Hardware\r\n                ");
                __builder2.CloseElement();


                __builder2.CloseElement();
            }
            if (TAB_INDEX == -1)
            {
                __builder2.OpenElement(18, "div");
                __builder2.AddAttribute(19, "class", "deviceTab");
                {
                    __builder2.OpenElement(21, "div");
                    __builder2.AddAttribute(22, "class", "--devices");
                    foreach (var dev in State.Connected)
                    {
                        // Devices with AccessInfo get an active card that shows that text in an
                        // aside, with --offline added when IsAvailable is false; the rest get an
                        // inactive card with only the name and comm identifier.
                        if (Query.Accessing(dev, out string msg))
                        {
                            __builder2.OpenElement(24, "div");
                            __builder2.AddAttribute(25, "class", $"deviceCard active {when(!dev.IsAvailable, "--offline")}");
                            __builder2.AddMarkupContent(27, "<svg>ICO</svg>\r\n                                    ");
                            __builder2.OpenElement(28, "header");

                            __builder2.OpenElement(30, "div");
                            __builder2.AddContent(32, $"{dev.Name}");
                            __builder2.CloseElement();

                            __builder2.AddMarkupContent(33, "\r\n                                        ");

                            __builder2.OpenElement(34, "div");
                            __builder2.AddAttribute(35, "class", "comm");
                            __builder2.AddContent(37, $"{dev.Hardware.CommIdentifier}");
                            __builder2.CloseElement();

                            __builder2.CloseElement();

                            __builder2.AddMarkupContent(38, "\r\n                                \r\n                                    ");
                            __builder2.OpenElement(39, "aside");
                            __builder2.AddContent(41, $"{msg}");
                            __builder2.CloseElement();
                            __builder2.CloseElement();
                        }
                        else
                        {
                            __builder2.OpenElement(42, "div");
                            __builder2.AddAttribute(43, "class", "deviceCard inactive visibility");
                            __builder2.AddMarkupContent(45, "<svg class=\"placeholder\"></svg>\r\n                                ");
                            __builder2.OpenElement(46, "header");

                            __builder2.OpenElement(48, "div");
                            __builder2.AddContent(50, $"{dev.Name}");
                            __builder2.CloseElement();

                            __builder2.AddMarkupContent(51, "\r\n                                    ");
                            
                            __builder2.OpenElement(52, "div");
                            __builder2.AddAttribute(53, "class", "comm");
                            __builder2.AddContent(55, $"{dev.Hardware.CommIdentifier}");
                            __builder2.CloseElement();

                            __builder2.CloseElement();
                            __builder2.CloseElement();
                        }
                    }
                    __builder2.CloseElement();

                    __builder2.AddMarkupContent(56, "\r\n                \r\n                ");
                    __builder2.OpenElement(57, "div");
                    __builder2.AddAttribute(58, "class", "--logs logger");
                    foreach (var i in State.Logs)
                    {
                        __builder2.OpenElement(60, "p");
                        __builder2.AddContent(62, $"{i}");
                        __builder2.CloseElement();
                    }
                    __builder2.CloseElement();
                }
                __builder2.CloseElement();
            }
            else
            {
                __builder2.AddContent(63, selectedTab());
            }
            __builder2.CloseElement();
        }));
        __builder.CloseComponent();
    }

    /// <summary>
    /// Walks TabPages counting from 0 and returns the page whose count equals TAB_INDEX; an index
    /// past the last page, or an empty Tabs, yields a fragment that renders nothing.
    /// </summary>
    private RenderFragment selectedTab()
    {
        if (Tabs.Any())
        {
            var i = 0;

            foreach (var page in TabPages())
            {
                if (i++ == TAB_INDEX)
                    return page;
            }
        }

        return __builder =>{ };
    }
}
