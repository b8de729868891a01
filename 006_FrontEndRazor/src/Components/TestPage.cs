/*
 * A layout wrapper that renders ChildContent in a div only while IsShown is true. The div's class
 * names its column and row counts in words.
 */
#pragma warning disable BL0007
using FrontEnd.Razor.Base;

namespace FrontEnd.Razor.Components;

public class TestPage : ComponentView {

    protected override void BuildRenderTree (RenderTreeBuilder __builder) {
        if (IsShown) {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", "TestPage layout " + calculateLayout());
            __builder.AddContent(3, ChildContent);
            __builder.CloseElement();
        }
    }

    [Parameter] public RenderFragment? ChildContent { get; set; }
    [Parameter] public bool IsShown { get; set; } = true;
    [Parameter] public int Columns { get; set; } = 1;
    [Parameter] public int Rows { get; set; } = 1;


    /// <summary>
    /// Only 1 to 3 map to words; any other count gives an empty word. For example, Columns 4 and
    /// Rows 2 yield "Cols twoRows".
    /// </summary>
    string number (int n) => n switch {
        1 => "one",
        2 => "two",
        3 => "three",
        _ => "",
    };

    string calculateLayout () => number(Columns) + "Cols " + number(Rows) + "Rows";

}
