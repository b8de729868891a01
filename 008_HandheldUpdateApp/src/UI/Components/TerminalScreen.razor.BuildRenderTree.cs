/*
 * Builds the terminal component's markup by hand. Presentation picks the screen group, and within
 * the multi-step groups the index field picks the step. The step fragments from the renderer part
 * are inserted as content, and their click handlers move index forward or back, which decides what
 * the next render draws. Rendering also changes state: several branches rewrite index from the
 * device flags in query.Main and main before drawing, so a device that is already in firmware mode
 * skips steps. Step 4 of the recovery flow starts the countdown through RunButtonTimer, and step 5
 * reads CanStartIn to decide when the restore button appears.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

using System;
using System.Threading.Tasks;

namespace HandheldUpdateApp.UI.Components
{
    public partial class TerminalScreen
    {
        /// <summary>
        /// Sequence numbers are fixed literals and unique across the whole method, so the
        /// renderer's diff can match each frame to its place in the code between renders. Any new
        /// frame added here needs its own unused literal and must not take a computed value.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (Presentation is Screen.EnterBootloader)
            {
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "tab");
                // With false, splash marks the Firmware Update label interactable and the Continue
                // label plain. The click handler is a no-op, so this screen only shows the device
                // state.
                builder.AddContent(2, splash(false, () => { }));
                builder.CloseElement();
            }
            else if (Presentation is Screen.EnterFirmware)
            {
                builder.OpenElement(3, "div");
                builder.AddAttribute(4, "class", "tab");
                // With true, splash marks the Continue label interactable instead.
                builder.AddContent(5, splash(true, () => { }));
                builder.CloseElement();
            }
            else if (Presentation is Screen.HintDeletion)
            {
                // Passing true dims the reboot label and adds noTouchies to the screen.
                // rightAfterUpdate replaces the null handler with a no-op.
                builder.AddContent(6, rightAfterUpdate(null, true));
            }
            else if (Presentation is Screen.FlashProcess)
            {
                builder.AddContent(7, flashProcess());
            }
            else if (Presentation is Screen.DO_NOT_PRESS_ANYTHING)
            {
                // Warning card shown while the device backs up: the deletion screen is drawn with
                // canDo false, so its OK label has no click handler.
                builder.OpenElement(8, "div");
                builder.AddAttribute(9, "class", "tab withSlides card --noTouchies");
                builder.AddMarkupContent(10,
                    "<header class=\"--flex__horizontal\"><div class=\" mdi mdi-alert\"></div>\n" +
                    "<h3>Please do not press any buttons on device</h3>\n" +
                    "<div class=\" mdi mdi-alert\"></div></header>\n");
                builder.OpenElement(11, "content");
                builder.AddAttribute(12, "class", "screenSlide");
                builder.AddContent(13, deletionScreen(false, null));
                builder.AddMarkupContent(14, "\n");
                builder.AddMarkupContent(15,
                    "<aside class=\"instruction\"><div class=\"--text\">\n" +
                    "Interacting with the Terminal at its current state will interrupt the current backup process.\n" +
                    "Please <em>avoid pressing any buttons</em> on the device until the backup process is complete.\n" +
                    "</div></aside>");
                builder.CloseElement();
                builder.CloseElement();
            }
            else if (Presentation is Screen.UpdateDone)
            {
                // index is rewritten during render. Once the device reports it is online in
                // firmware mode, steps 0 and 1 are skipped. For example, index 1 with the flag set
                // is drawn as step 3 of 3 in the same pass.
                if (index <= 1 && query.Main.onlineInFirmware)
                {
                    /* update completed */
                    index = 2;
                }

                builder.OpenElement(16, "div");
                builder.AddAttribute(17, "class", "tab withSlides card");
                // Steps are 0 reboot, 1 CRC check, and anything above 1 the final splash. A
                // negative index matches no branch and leaves the card empty.
                if (index is 0)
                {
                    builder.AddContent(18, tabHeader("Resolve Firmware Update", "Reboot Device", "1 of 3"));
                    builder.AddContent(19, reboot());
                }
                else if (index is 1)
                {
                    builder.AddContent(20, tabHeader("Resolve Firmware Update", "Wait for Process to Finish", "2 of 3"));
                    builder.AddContent(21, crc());
                }
                else if (index > 1)
                {
                    builder.AddContent(22, tabHeader("Resolve Firmware Update", "Verify Software Update", "3 of 3"));
                    builder.OpenElement(23, "content");
                    builder.AddAttribute(24, "class", "screenSlide");
                    // The click handler is a no-op because this step ends the flow; only the
                    // instruction text tells the user what to do next.
                    builder.AddContent(25, splash(true, () => { }));
                    builder.AddMarkupContent(26, "\n");
                    builder.AddMarkupContent(27, "<aside class=\"instruction top inline\"><p>You may unplug the device now or enter Firmware Mode to verify the current software version of the device</p></aside>");
                    builder.CloseElement();
                }
                builder.CloseElement();
            }
            else if (Presentation is Screen.RecoverBackup or Screen.EmergencyRecover)
            {
                // Recovery and emergency recovery share steps 0 to 5. A device already online in
                // firmware mode jumps from any earlier step straight to the memory-initialization
                // prompt at step 4.
                if (index < 4 && query.Main.onlineInFirmware)
                {
                    /* move onto the next process of backup */
                    index = 4;
                }

                builder.OpenElement(28, "div");
                builder.AddAttribute(29, "class", "tab withSlides card");
                if (index is 0)
                {
                    builder.AddContent(30, tabHeader("Resolve Firmware Update", "Reboot Device", "1 of 3"));
                    builder.AddContent(31, reboot());
                }
                else if (index is 1)
                {
                    builder.AddContent(32, tabHeader("Resolve Firmware Update", "Wait for Process to Finish", "2 of 3"));
                    builder.AddContent(33, crc());
                }
                else if (index is 2 or 3)
                {
                    builder.AddContent(34, tabHeader("Resolve Firmware Update", "Enter Firmware Mode", "3 of 3"));
                    builder.OpenElement(35, "content");
                    builder.AddAttribute(36, "class", "screenSlide");
                    builder.AddContent(37, splash(true, () => { }));
                    builder.AddMarkupContent(38, "\n");
                    builder.OpenElement(39, "aside");
                    builder.AddAttribute(40, "class", "instruction recoverSplash");
                    if (index is 2)
                    {
                        builder.OpenElement(41, "span");
                        builder.AddAttribute(42, "class", "interactable");
                        // Clicking the instruction text advances just like the Next button, so
                        // both move index from 2 to 3.
                        builder.AddAttribute(43, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { index++; }));
                        builder.AddContent(44, "Please press ");
                        builder.AddMarkupContent(45, "<em>[START]</em> on your device");
                        builder.CloseElement();
                        builder.AddMarkupContent(46, "\n");
                        builder.OpenElement(47, "nav");
                        builder.OpenElement(48, "button");
                        builder.AddAttribute(49, "class", "back");
                        // Back goes from 2 to 1, which shows the CRC step again.
                        builder.AddAttribute(50, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { index--; }));
                        builder.AddContent(51, "Back");
                        builder.CloseElement();
                        builder.AddMarkupContent(52, "\n");
                        builder.OpenElement(53, "button");
                        builder.AddAttribute(54, "class", "interactable");
                        builder.AddAttribute(55, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { index++; }));
                        builder.AddContent(56, "Next");
                        builder.CloseElement();
                        builder.CloseElement();
                    }
                    else if (query.Main.onlineInFirmware)
                    {
                        /* move onto deleting */
                        index = 4;
                        NotifyChanged();
                    }
                    else
                    {
                        // While the device is not in firmware mode at step 3, an idle spinner is
                        // shown. The Next button in the dimmed nav is plain markup with no
                        // handler, so Back and the device coming online are the only ways forward.
                        builder.AddMarkupContent(57,
                            "<div class=\"responseSpinner spinnerConfig --flex__horizontal\"><div class=\"spinningLoader\"></div>\n" +
                            "<header class=\"spinMessage --flex__horizontal\"><span class=\"idle\">Idle</span>\n" +
                            "<span>User action required</span></header>\n" +
                            "<content><span>Waiting for host to respond, please reboot device.</span></content></div>");
                        builder.OpenElement(58, "nav");
                        builder.AddAttribute(59, "class", "dimmed");
                        builder.OpenElement(60, "button");
                        builder.AddAttribute(61, "class", "back");
                        // Back sets index to 2 outright rather than decrementing it.
                        builder.AddAttribute(62, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { index = 2; }));
                        builder.AddContent(63, "Back");
                        builder.CloseElement();
                        builder.AddMarkupContent(64, "\n");
                        builder.AddMarkupContent(65, "<button class=\"next\">Next</button>");
                        builder.CloseElement();
                    }
                    builder.CloseElement();
                    builder.CloseElement();
                }
                else if (index is 4)
                {
                    builder.AddContent(66, tabHeader("Initialize Memory", "Confirm Prompt", "1 of 2"));
                    // The deletion screen's key label and the OK button both use this action. It
                    // resets the countdown to three, moves to step 5 and starts the timer;
                    // RunButtonTimer returns at once if a loop is already running, and that loop
                    // then counts down from the reset value.
                    var act = new Action(() =>
                    {
                        CanStartIn = 3;
                        index++;
                        RunButtonTimer();
                    });

                    builder.OpenElement(67, "content");
                    builder.AddAttribute(68, "class", "screenSlide");
                    builder.AddContent(69, deletionScreen(true, act));
                    builder.AddMarkupContent(70, "\n");
                    builder.OpenElement(71, "aside");
                    builder.AddAttribute(72, "class", "instruction recoverConfirmDel");
                    builder.OpenElement(73, "nav");
                    builder.OpenElement(74, "button");
                    builder.AddAttribute(75, "class", "interactable initMemory");
                    builder.AddAttribute(76, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, act));
                    builder.AddContent(77, "[F1] OK (Init Memory)");
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.AddMarkupContent(78, "\n");
                    builder.OpenElement(79, "content");
                    // EmergencyRecover confirms a finished backup, while RecoverBackup only says
                    // that a backup exists.
                    if (Presentation is Screen.EmergencyRecover)
                    {
                        builder.AddMarkupContent(80,
                            "<div class=\"block --emergency\"><header>Backup performed successfully</header>\n" +
                            "<span>You may now confirm the memory initialization prompt</span></div>");
                    }
                    else
                    {
                        builder.AddMarkupContent(81, "<span>A data backup has been detected and can be recovered upon completion</span>");
                    }
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();
                }
                else if (index is 5)
                {
                    builder.AddContent(82, tabHeader("Initialize Memory", "Wait for Process to finish", "2 of 2"));
                    builder.OpenElement(83, "content");
                    builder.AddAttribute(84, "class", "screenSlide");
                    builder.AddContent(85, deleteProgress());
                    builder.AddMarkupContent(86, "\n");
                    builder.OpenElement(87, "aside");
                    builder.AddAttribute(88, "class", "instruction recoverDeleting");
                    // RunButtonTimer counts CanStartIn down through 3, 2, 1 and 0, one tick per
                    // second, and leaves it at -1. This branch therefore shows for about three
                    // seconds, and the else branch takes over once the value is zero or below.
                    if (CanStartIn > 0)
                    {
                        builder.AddMarkupContent(89,
                            "<div class=\"block __waitingInstruction\"><header>Device memory is beeing initialized</header>\n" +
                            "<span class=\"__waitingInstruction\">Please continue only after shown screen disappears</span></div>");

                        // Formats the remaining seconds; for example, 2 becomes "2s".
                        var c = $"{CanStartIn}s";

                        builder.OpenElement(90, "div");
                        builder.AddAttribute(91, "class", "waiting --action");
                        builder.AddContent(92, "Continuation delayed for ");
                        builder.AddContent(93, c);
                        builder.CloseElement();
                    }
                    else
                    {
                        builder.AddMarkupContent(94, "<div class=\"block __waitingInstruction\"><span class=\"__waitingInstruction\">Please continue only after shown screen disappears</span></div>");
                        builder.OpenElement(95, "div");
                        builder.AddAttribute(96, "class", "__timerDone --action");
                        builder.AddMarkupContent(97, "<span class=\"__doneInstruction\">Has shown screen disappeared?</span>\n");
                        builder.OpenElement(98, "button");
                        // Wrapping the call in a Func<Task> lets the event callback await
                        // RestoreTerminal for the current Device.
                        builder.AddAttribute(99, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(() => backups.RestoreTerminal(Device))));
                        builder.AddAttribute(100, "class", "startRecovery primary --action");
                        builder.AddMarkupContent(101, "<em>Yes!</em>\n");
                        builder.AddMarkupContent(102, "<span>Recover Backup Now</span>");
                        builder.CloseElement();
                        builder.CloseElement();
                    }
                    builder.CloseElement();
                    builder.CloseElement();
                }
                builder.CloseElement();
            }
            else if (Presentation is Screen.EmergencyBackup)
            {
                // In the emergency backup flow, steps 0 to 2 guide the device into firmware mode,
                // step 3 is the delete screen while the backup runs, and step 4 shows the
                // initialization progress.
                builder.OpenElement(103, "div");
                builder.AddAttribute(104, "class", "tab withSlides card");
                // If the device is selected, not in bootloader and not offline, any step up to 3
                // is forced to 3 and the delete block is drawn. No step branch below matches 3, so
                // that block is then the card's only content.
                if (seeingDeleteScreen && index <= 3)
                {
                    /* if weve set index to 2 for whatever reason, we still need to jump to delete screen */
                    if (index != 3)
                        index = 3;

                    if (Presentation is Screen.RecoverBackup)
                    {
                        // Resets the countdown to three and moves to step 4, the initialization
                        // progress step drawn further down.
                        var act = new Action(() =>
                        {
                            CanStartIn = 3;
                            index = 4;
                            RunButtonTimer();
                        });

                        builder.AddMarkupContent(105, "<header>An memory initialization is immanent</header>");
                        builder.OpenElement(106, "content");
                        builder.AddAttribute(107, "class", "slide");
                        // The back arrow decrements index, and the forward arrow after the
                        // deletion screen increments it.
                        builder.AddContent(108, nav(false, null));
                        builder.AddMarkupContent(109, "\n");
                        builder.AddContent(110, deletionScreen(true, act));
                        builder.AddMarkupContent(111, "\n");
                        builder.AddContent(112, nav(true));
                        builder.CloseElement();
                        builder.AddMarkupContent(113, "<aside>\nYou may now press <em>[F1]</em> to start the recovery process\n</aside>");
                    }
                    else if (Presentation is Screen.EmergencyBackup)
                    {
                        if (index != 3)
                            index = 3;

                        builder.AddMarkupContent(114, "<header>A Backup of stored files is in progress</header>");
                        builder.OpenElement(115, "content");
                        builder.AddAttribute(116, "class", "slide");
                        // Only a back arrow is drawn; the empty nav after the deletion screen
                        // takes the forward arrow's place, so the slide offers no forward click
                        // while the backup runs.
                        builder.AddContent(117, nav(false));
                        builder.AddMarkupContent(118, "\n");
                        builder.AddContent(119, deletionScreen(false, null));
                        builder.AddMarkupContent(120, "\n<nav></nav>");
                        builder.CloseElement();
                        builder.AddMarkupContent(121, "<aside><strong>Please avoid pressing any buttons on device</strong></aside>");
                    }
                }
                else
                {
                    // If the device is back in bootloader while step 3 would show, index steps
                    // back to 2 during this render, and the firmware-mode prompt is drawn instead.
                    if (main.selectedInBootloader && index == 3)
                    {
                        Decrement();
                    }
                }

                if (index is 0)
                {
                    builder.AddContent(122, tabHeader("Backup of stored Terminal Data", "Resolve Firmware Update", "1 of 3"));
                    builder.AddContent(123, reboot());
                }
                else if (index is 1)
                {
                    // inpatient is cleared on every render of the CRC step.
                    inpatient = "";
                    builder.AddContent(124, tabHeader("Backup of stored Terminal Data", "Resolve Firmware Update", "2 of 3"));
                    builder.AddContent(125, crc());
                }
                else if (index is 2)
                {
                    builder.AddContent(126, tabHeader("Backup of stored Terminal Data", "Enter Firmware Mode", "3 of 3"));
                    builder.OpenElement(127, "content");
                    builder.AddAttribute(128, "class", "screenSlide");
                    builder.AddContent(129, splash(true, () => { }));
                    builder.AddMarkupContent(130, "\n");
                    builder.AddMarkupContent(131,
                        "<aside class=\"instruction --warning __backupHint\"><div class=\"spinnerConfig --flex__horizontal\"><div class=\"spinningLoader\"></div>\n" +
                        "<span class=\"interactable\">Press <em>[START]</em> on your device</span></div>\n" +
                        "<div class=\"card warningCard\"><header class=\"--horizontal\"><div class=\"mdi mdi-alert-circle-outline\"></div>\n" +
                        "<span>Backup starts immediately</span></header>\n" +
                        "<span class=\"text\">Do not press any further buttons on the Terminal</span></div></aside>");
                    builder.CloseElement();
                }
                else if (index is 4)
                {
                    // Step 4 draws the initialization progress screen between a back arrow and an
                    // empty nav, then the restore control below.
                    builder.AddMarkupContent(132, "<header>The initialization process is currently running</header>");
                    builder.OpenElement(133, "content");
                    builder.AddAttribute(134, "class", "slide");
                    builder.AddContent(135, nav(false));
                    builder.AddMarkupContent(136, "\n");
                    builder.AddContent(137, deleteProgress());
                    builder.AddMarkupContent(138, "\n<nav></nav>");
                    builder.CloseElement();
                    builder.AddMarkupContent(139, "<aside>\nPlease wait until above screen disappears.\n</aside>");
                    builder.OpenElement(140, "nav");
                    builder.AddAttribute(141, "class", "restore");
                    // While the countdown is above zero, the button is dimmed and shows the
                    // remaining seconds, e.g. "Wait for device (2)". At zero or below it becomes
                    // the restore button.
                    if (CanStartIn > 0)
                    {
                        builder.OpenElement(142, "button");
                        builder.AddAttribute(143, "class", "disabled dimmed");
                        builder.AddContent(144, "Wait for device (");
                        builder.AddContent(145, CanStartIn);
                        builder.AddContent(146, ")");
                        builder.CloseElement();
                    }
                    else
                    {
                        builder.OpenElement(147, "button");
                        builder.AddAttribute(148, "class", "start");
                        builder.AddAttribute(149, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(() => backups.RestoreTerminal(Device))));
                        builder.AddContent(150, "Device is now in firmware mode");
                        builder.CloseElement();
                    }
                    builder.CloseElement();
                }
                builder.CloseElement();
            }
        }
    }
}
