/*
 * Builds the reusable render fragments that BuildRenderTree combines into the terminal steps:
 * simulated device screens (splash, CRC check, reboot prompt, erase prompt, flashing and
 * initialization progress) plus step headers and navigation arrows. Each method returns a
 * RenderFragment closure whose sequence numbers start at 0 in its own region. Key labels, CSS
 * classes, captured index values and the flash page count are worked out when the method is
 * called, not when the fragment runs. Click handlers only change the shared index field or call
 * the Action they were given, so the parent render decides what the new step shows. OldCasing on
 * the current Device picks the key labels printed on the simulated screens.
 */
using HandheldUpdateApp.Classes;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;

using System;

namespace HandheldUpdateApp.UI.Components
{
    public partial class TerminalScreen
    {
        #region Begin Render

        /// <summary>
        /// Puts the title in an h3, then an aside with the step counter first and the description
        /// second. For example, ("Initialize Memory", "Confirm Prompt", "1 of 2") shows "1 of 2"
        /// before "Confirm Prompt".
        /// </summary>
        RenderFragment tabHeader(string Title, string Text, string step) => builder =>
        {
            builder.OpenElement(0, "header");
            builder.AddAttribute(1, "class", "tabHeader");
            builder.OpenElement(2, "h3");
            builder.AddContent(3, Title);
            builder.CloseElement();
            builder.AddMarkupContent(4, "\n");
            builder.OpenElement(5, "aside");
            builder.OpenElement(6, "span");
            builder.AddAttribute(7, "class", "step");
            builder.AddContent(8, step);
            builder.CloseElement();
            builder.AddMarkupContent(9, "\n");
            builder.OpenElement(10, "span");
            builder.AddContent(11, Text);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        };

        /// <summary>
        /// The forward button shows "&gt;&gt;" and increments index; the backward button shows
        /// "&lt;&lt;" and decrements it. A non-null altClick replaces either action, and only the
        /// forward button gets the interactable class.
        /// </summary>
        RenderFragment nav(bool isForward, Action altClick = null)
        {
            var act = isForward ? new Action(() => index++) : new Action(() => index--);
            var arr = isForward ? ">>" : "<<";

            if (altClick is not null) act = altClick;

            return builder =>
            {
                builder.OpenElement(0, "nav");
                builder.AddAttribute(1, "class", "arrows");
                if (isForward)
                {
                    builder.OpenElement(2, "button");
                    builder.AddAttribute(3, "class", "interactable");
                    builder.AddAttribute(4, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, act));
                    builder.AddContent(5, arr);
                    builder.CloseElement();
                }
                else
                {
                    builder.OpenElement(6, "button");
                    builder.AddAttribute(7, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, act));
                    builder.AddContent(8, arr);
                    builder.CloseElement();
                }
                builder.CloseElement();
            };
        }

        /// <summary>
        /// currentIndex is captured when the fragment is built, so the buttons set index to fixed
        /// values: nav(2) gives Back to 1 and Ok to 3. At 0 no Back button is drawn and the nav
        /// gets an empty class.
        /// </summary>
        RenderFragment nav(int currentIndex) => builder =>
        {
            builder.OpenElement(0, "nav");
            builder.AddAttribute(1, "class", currentIndex > 0 ? "back" : "");
            if (currentIndex > 0)
            {
                builder.OpenElement(2, "button");
                builder.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { index = currentIndex - 1; }));
                builder.AddContent(4, "Back");
                builder.CloseElement();
            }

            builder.OpenElement(5, "button");
            builder.AddAttribute(6, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { index = currentIndex + 1; }));
            builder.AddContent(7, "Ok");
            builder.CloseElement();
            builder.CloseElement();
        };

        RenderFragment deleteProgress() => builder =>
        {
            // Static markup with no handlers; the countdown and the restore button are drawn by
            // the caller next to it.
            builder.AddMarkupContent(0, "<div class=\"--deleteWrapper\"><div class=\"screen deleteProgress\"><content><span>Initializing SDCard..</span></content></div></div>");
        };

        /// <summary>
        /// Simulated erase prompt. With canDo false, the container gets noTouchies and the labels
        /// are dimmed with no click handler. With canDo true, a null onClick is replaced by a
        /// no-op, so the interactable label always has a delegate.
        /// </summary>
        RenderFragment deletionScreen(bool canDo, Action onClick)
        {
            if (canDo && onClick is null)
                onClick = () => { };

            var extraClass = canDo ? "" : "noTouchies";
            var clickableInit = "[F1]";

            // A non-null device with any PCB type other than HHTV7 and RTV7 shows [F9] instead of
            // [F1]; a null Device keeps [F1].
            if (Device is not null && OldCasing(Device))
                clickableInit = "[F9]";


            return builder =>
            {
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "screen delete " + extraClass);
                builder.AddMarkupContent(2,
                    "<content><span>Due to the last</span>\n" +
                    "<span>Firmware Update</span>\n" +
                    "<span>Terminal's memory has</span>\n" +
                    "<span>to be initialized.</span>\n" +
                    "<span>ALL STORED DATA WILL</span>\n" +
                    "<span>BE ERASED!</span></content>\n");
                builder.OpenElement(3, "aside");
                if (canDo)
                {
                    builder.AddMarkupContent(4, "<span class>START -> Reset</span>\n");
                    builder.OpenElement(5, "span");
                    builder.AddAttribute(6, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, onClick));
                    builder.AddAttribute(7, "class", "interactable");
                    builder.AddContent(8, clickableInit);
                    builder.AddContent(9, " OK(Init Memory)");
                    builder.CloseElement();
                }
                else
                {
                    builder.AddMarkupContent(10, "<span class=\"dimmed\">START -> Reset</span>\n");
                    builder.OpenElement(11, "span");
                    builder.AddAttribute(12, "class", "dimmed");
                    builder.AddContent(13, clickableInit);
                    builder.AddContent(14, " OK(Init Memory)");
                    builder.CloseElement();
                }
                builder.CloseElement();
                builder.CloseElement();
            };

        }

        /// <summary>
        /// State.Activity.Current is read once, when the method is called. A value of 0 is shown as
        /// 27 and any other value as it is, against a fixed total of 120 pages. The fragment does
        /// not read it again, so a new call is needed to show newer progress.
        /// </summary>
        RenderFragment flashProcess()
        {
            var curPage = State.Activity.Current;
            curPage = curPage == 0 ? 27 : curPage;

            return builder =>
            {
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "screen flashProcess");
                builder.OpenElement(2, "div");
                builder.AddAttribute(3, "class", "__text");
                builder.AddMarkupContent(4, "<span class=\"__wf __linehight\">Writing Firmware</span>\n");
                builder.OpenElement(5, "div");
                builder.AddAttribute(6, "class", "pages __linehight");
                builder.AddMarkupContent(7, "<section><span>Total pages:</span><span>120</span></section>\n");
                builder.OpenElement(8, "section");
                builder.AddMarkupContent(9, "<span>Written pages:</span>");
                builder.OpenElement(10, "span");
                builder.AddContent(11, curPage);
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            };
        }

        /// <summary>
        /// highlightFirmware true marks the Continue label interactable and the Firmware Update
        /// label plain, and false does the reverse. The initial values already cover the false
        /// case, which the if branch sets again.
        /// </summary>
        RenderFragment splash(bool highlightFirmware, Action onClick)
        {
            var preCLass = "";
            var firClass = "interactable";

            if (!highlightFirmware)
            {
                preCLass = "";
                firClass = "interactable";
            }
            else
            {
                preCLass = "interactable";
                firClass = "";
            }

            var preClickableInit = "[ENTER]";
            var firClickableInit = "[F1]";

            // Old-casing devices show [START] and [F10] instead of [ENTER] and [F1]; a null Device
            // keeps the defaults.
            if (Device is not null && OldCasing(Device))
            {
                preClickableInit = "[START]";
                firClickableInit = "[F10]";
            }

            return builder =>
            {
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "screen splash");
                builder.AddMarkupContent(2,
                    "<content><span>EXAMPLECORP</span>\n" +
                    "<span>Sample Devices Ltd</span>\n" +
                    "<span>Sample Street 1</span>\n" +
                    "<span>00000 Sampletown</span>\n" +
                    "<span>Exampleland</span></content>\n");
                builder.OpenElement(3, "aside");
                builder.OpenElement(4, "span");
                // Both labels share the same onClick and both carry the locked class next to the
                // chosen highlight class.
                builder.AddAttribute(5, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, onClick));
                builder.AddAttribute(6, "class", preCLass + " locked");
                builder.AddContent(7, preClickableInit);
                builder.AddContent(8, " Continue");
                builder.CloseElement();
                builder.AddMarkupContent(9, "\n");
                builder.OpenElement(10, "span");
                builder.AddAttribute(11, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, onClick));
                builder.AddAttribute(12, "class", firClass + " locked");
                builder.AddContent(13, firClickableInit);
                builder.AddContent(14, " Firmware Update");
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            };
        }

        /// <summary>
        /// The whole screen is one click target that calls onClick; crc passes an index increment.
        /// </summary>
        RenderFragment checkingCRC(Action onClick) => builder =>
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, onClick));
            builder.AddAttribute(2, "class", "screen checkingCRC");
            builder.AddMarkupContent(3, "<content class=\"center\"><span>Checking</span>\n<span>Firmware CRC</span></content>\n");
            builder.AddMarkupContent(4, "<span class=\"wait\">Please wait!</span>");
            builder.CloseElement();
        };

        /// <summary>
        /// doNot true dims the reboot label and adds noTouchies to the screen. A null onClick
        /// becomes a no-op so the event callback always has a delegate.
        /// </summary>
        RenderFragment rightAfterUpdate(Action onClick, bool doNot = false)
        {
            var doClass = doNot ? "dimmed" : "interactable";
            var doEextra = doNot ? "noTouchies" : "";

            if (onClick is null)
                onClick = () => { };


            return builder =>
            {
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "screen rightAfterUpdate " + doEextra);
                builder.AddMarkupContent(2, "<span class=\"center\">Firmware Update</span>\n");
                builder.AddMarkupContent(3, "<content><span>Waiting For Host</span>\n<span>Command</span></content>\n");
                builder.OpenElement(4, "aside");
                builder.OpenElement(5, "span");
                builder.AddAttribute(6, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, onClick));
                builder.AddAttribute(7, "class", doClass);
                builder.AddContent(8, "[START] Reboot");
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            };
        }

        /// <summary>
        /// Step 0 of the multi-step flows. Clicking the simulated [START] Reboot label increments
        /// index directly, while the instruction text and Next go through Inrement, which also
        /// hides a visible snack bar.
        /// </summary>
        RenderFragment reboot() => builder =>
        {
            builder.OpenElement(0, "content");
            builder.AddAttribute(1, "class", "screenSlide");
            builder.AddContent(2, rightAfterUpdate(() => index++, false));
            builder.AddMarkupContent(3, "\n");
            builder.OpenElement(4, "aside");
            builder.AddAttribute(5, "class", "instruction");
            builder.AddMarkupContent(6, "<span>You may reboot the Terminal now</span>\n");
            builder.OpenElement(7, "span");
            builder.AddAttribute(8, "class", "interactable");
            builder.AddAttribute(9, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Inrement));
            builder.AddContent(10, "Please press ");
            builder.AddMarkupContent(11, "<em>[Start]</em> on your device");
            builder.CloseElement();
            builder.AddMarkupContent(12, "\n");
            builder.OpenElement(13, "nav");
            builder.OpenElement(14, "button");
            builder.AddAttribute(15, "class", "interactable");
            builder.AddAttribute(16, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Inrement));
            builder.AddContent(17, "Next");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        };

        /// <summary>
        /// Step 1 of the flows. Clicking the CRC screen increments index directly, Device is Done
        /// and Next use Inrement, and Back uses Decrement, so from step 1 Back returns to the
        /// reboot step.
        /// </summary>
        RenderFragment crc() => builder =>
        {
            builder.OpenElement(0, "content");
            builder.AddAttribute(1, "class", "screenSlide");
            builder.AddContent(2, checkingCRC(() => index++));
            builder.AddMarkupContent(3, "\n");
            builder.OpenElement(4, "aside");
            builder.AddAttribute(5, "class", "instruction top inline");
            builder.AddMarkupContent(6, "<span>Terminal now performs validations</span>\n");
            builder.AddMarkupContent(7, "<span>This will take a few seconds. Please wait until</span>\n");
            builder.OpenElement(8, "span");
            builder.AddAttribute(9, "class", "interactable");
            builder.AddAttribute(10, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Inrement));
            builder.AddContent(11, "Device is Done");
            builder.CloseElement();
            builder.AddMarkupContent(12, "\n");
            builder.OpenElement(13, "nav");
            builder.OpenElement(14, "button");
            builder.AddAttribute(15, "class", "back");
            builder.AddAttribute(16, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Decrement));
            builder.AddContent(17, "Back");
            builder.CloseElement();
            builder.AddMarkupContent(18, "\n");
            builder.OpenElement(19, "button");
            builder.AddAttribute(20, "class", "interactable");
            builder.AddAttribute(21, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Inrement));
            builder.AddContent(22, "Next");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        };

        #endregion
    }
}
