/*
 * Renders the instruction panel shown while the user must move a handheld between its normal and
 * update modes. BuildRenderTree picks one Slides instruction set from the Presentation parameter.
 * When ShowSpinner is true, it appends the waiting block built by modeSpinner, whose flag decides
 * which target mode the text names. The component keeps no state of its own, so each render
 * depends only on these two parameters.
 */
using static HandheldUpdateApp.Domain.AppHandles;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

using System;

#nullable enable
namespace HandheldUpdateApp.UI.Components;
public class DeviceModeSwitch: FrontEnd.Razor.Base.CascadingComponent
{
    /// <summary>
    /// Added as a valueless attribute to every element emitted here, including elements inside raw
    /// markup strings, so that style rules keyed to this attribute match the component's output.
    /// </summary>
    private const string Scope = "b-jo8l4isdfn";

    public enum mode { SwitchFirmware, SwitchBootloader };
    [Parameter]
    public mode Presentation { get; set; }

    [Parameter]
    public bool ShowSpinner { get; set; } = true;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "DeviceMode");
        builder.AddAttribute(2, Scope);
        // A Presentation value outside the two named members, such as a cast integer, renders only
        // the empty outer DeviceMode div.
        if (Presentation == mode.SwitchFirmware)
        {
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "spacing");
            builder.AddAttribute(5, Scope);
            builder.OpenComponent<Slides>(6);
            builder.AddComponentParameter(7, nameof(Slides.Presentation), Slides.mode.FirmwareInstruction);
            builder.CloseComponent();
            if (ShowSpinner)
                builder.AddContent(8, modeSpinner(false));
            builder.CloseElement();
        }
        else if (Presentation == mode.SwitchBootloader)
        {
            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "spacing");
            builder.AddAttribute(11, Scope);
            builder.OpenComponent<Slides>(12);
            builder.AddComponentParameter(13, nameof(Slides.Presentation), Slides.mode.BootloaderInstruction);
            builder.CloseComponent();
            if (ShowSpinner)
                builder.AddContent(14, modeSpinner(true));
            builder.CloseElement();
        }
        builder.CloseElement();
    }

    /// <summary>
    /// Returns a fragment that renders where the parent adds it. Its sequence numbers 15 to 31 are
    /// fixed literals that diffing relies on. The variable text pieces go in as escaped content,
    /// while the fixed spinner, header and hint lines go in as raw markup.
    /// </summary>
    private RenderFragment modeSpinner(bool requestBootloader = false) => builder =>
    {
        string target = requestBootloader ? "Firmware Update Mode" : "Firmware Mode";
        builder.OpenElement(15, "div");
        builder.AddAttribute(16, "class", "waitWrapper updateControl");
        builder.AddAttribute(17, Scope);
        builder.AddMarkupContent(18, $"<div class=\"spinner\" {Scope}></div>\r\n           ");
        builder.OpenElement(19, "div");
        builder.AddAttribute(20, "class", "block __wait");
        builder.AddAttribute(21, Scope);
        builder.AddMarkupContent(22, $"<header {Scope}><strong {Scope}>Idle</strong>\r\n                    <span {Scope}>User Action Required</span></header>\r\n               ");
        builder.OpenElement(23, "content");
        builder.AddAttribute(24, Scope);
        builder.OpenElement(25, "span");
        builder.AddAttribute(26, Scope);
        builder.AddContent(27, "The application is waiting for device to enter ");
        builder.AddContent(28, target);
        builder.AddContent(29, ".");
        builder.CloseElement();
        builder.AddMarkupContent(30, "\r\n                   ");
        builder.AddMarkupContent(31, $"<span {Scope}>Please follow above instructions</span>");
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    };
}
