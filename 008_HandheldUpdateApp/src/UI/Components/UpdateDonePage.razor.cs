/*
 * Renders the page shown after an update by building the render tree by hand. The Presentation
 * mode picks one branch: done screen, recovery slides with a snackbar, recovery options, recovery
 * summary or update summary. Every element carries the scoped CSS attribute. Two local flags drive
 * re-renders. userInteracted switches a view to its next step after a click. resetStarted makes
 * the "clicking here" redo link reset the device state only once.
 */
using HandheldUpdateApp.Classes;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System;
using LanmeDex.Types;
using NorleRo;
using NorleRo.Classes;
using NorleRo.Extensions;
using NorleRo.Reactive;
using NorleRo.Types;

namespace HandheldUpdateApp.UI.Components
{
    public class UpdateDonePage : TerminalAppView
    {
        /// <summary>
        /// Each value maps to exactly one branch in BuildRenderTree.
        /// </summary>
        public enum mode
        {
            UpdateSucess,
            SkippedRecover,
            StartRecover,
            Summary,
            RecoverSummary,
        }

        /// <summary>
        /// Added to every element and raw markup string so the component's scoped CSS rules match.
        /// </summary>
        const string cssScope = "b-ik6draqnwa";

        /// <summary>
        /// Set once and never cleared here, so the redo link acts once per component instance.
        /// </summary>
        bool resetStarted = false;
        /// <summary>
        /// Only the SkippedRecover click handler sets this, and it stays true, which also affects
        /// Summary mode on the same instance.
        /// </summary>
        bool userInteracted = false;

        [Parameter]
        public mode Presentation { get; set; }
        


        /// <summary>
        /// A new resolver over the current State on each call.
        /// </summary>
        private ActivityResolver getResolver()
           => new(State);
        /// <summary>
        /// Bound as the redo link's click callback. It replaces the activity, awaits the config
        /// refresh, clears the Dismissed and HasUpdated flags, hides the snackbar and then notifies
        /// state listeners.
        /// </summary>
        private async void resetDevice()
        {
            if (resetStarted) { return; }
            resetStarted = true;

            State.Activity = new();
            await TerminalDevice.Builder.UpdateConfig(Device);

            // Cleared only after UpdateConfig has completed, so listeners see the flags drop
            // together with the refreshed config.
            Device.State.Dismissed = false;
            Device.State.HasUpdated = false;
            AppSnackBar.Hide();
            State.NotifyChanged();
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", Name);
            builder.AddAttribute(2, cssScope);

            if (Presentation == mode.UpdateSucess)
            {
                // When the device is already back online in firmware, this mode dismisses through
                // the resolver during rendering and leaves the wrapper div empty.
                if (query.Main.onlineInFirmware)
                { getResolver().Dismiss(true); }
                else
                {
                    builder.OpenComponent<TerminalScreen>(3);
                    builder.AddComponentParameter(4, "Presentation", TerminalScreen.Screen.UpdateDone);
                    builder.CloseComponent();
                }
            }
            else if (Presentation == mode.StartRecover)
            {
                builder.OpenComponent<Slides>(5);
                builder.AddComponentParameter(6, "Presentation", Slides.mode.RecoverSlides);
                builder.CloseComponent();

                // The snackbar keyed "updateDone" hosts the update-completed message. Its Dismiss
                // action is AppSnackBar.Hide.
                builder.OpenComponent<AppSnackBar>(7);
                builder.AddComponentParameter(8, "Key", "updateDone");
                builder.AddAttribute(9, "ChildContent", (RenderFragment)(snack =>
                {
                    snack.OpenComponent<Messages>(10);
                    snack.AddComponentParameter(11, "Presentation", Messages.mode.UpdateCompleted);
                    snack.AddComponentParameter(12, "Dismiss", (Action)AppSnackBar.Hide);
                    snack.CloseComponent();
                }));
                builder.CloseComponent();
            }
            else if (Presentation == mode.SkippedRecover)
            {
                // On the first render the recovery options are shown with a click handler. The
                // click sets userInteracted and re-renders, which then shows the recovery slides.
                if (userInteracted)
                {
                    builder.OpenComponent<Slides>(13);
                    builder.AddComponentParameter(14, "Presentation", Slides.mode.RecoverSlides);
                    builder.CloseComponent();
                }
                else
                {
                    Action onClick = () =>
                    {
                        userInteracted = true;
                        NotifyChanged();
                    };
                    builder.OpenComponent<Slides>(15);
                    builder.AddComponentParameter(16, "Presentation", Slides.mode.RecoverOptions);
                    builder.AddComponentParameter(17, "ClickHandler", onClick);
                    builder.CloseComponent();
                }
            }
            else if (Presentation == mode.RecoverSummary)
            {
                builder.OpenElement(18, "div");
                builder.AddAttribute(19, "class", "Summary recover card");
                builder.AddAttribute(20, cssScope);

                // The restore confirmation appears only when the device state reports a completed
                // restore.
                if (query.DeviceState.HasRestored)
                {
                    builder.OpenElement(21, "div");
                    builder.AddAttribute(22, "class", "--block");
                    builder.AddAttribute(23, cssScope);
                    builder.AddMarkupContent(24, $"<h3 {cssScope}>Backup Recovery Successful</h3>");
                    builder.OpenElement(25, "p");
                    builder.AddAttribute(26, cssScope);
                    builder.AddContent(27, Device);
                    builder.AddContent(28, " updated sucessfully and previously loaded collar data has been restored to the device.");
                    builder.CloseElement();
                    builder.CloseElement();
                }

                // Ends the redo sentence with an empty string, while Summary mode passes "."
                // instead.
                summaryBlock(builder,
                    "The device may now be unplugged.",
                    "In case a wrong firmware version was updated mistakenly, please revisit the update page by ",
                    "");
                builder.CloseElement();
            }
            else if (Presentation == mode.Summary)
            {
                // The FirmwareCard shows only if userInteracted was set earlier on this instance.
                // Otherwise the summary card is rendered.
                if (userInteracted)
                {
                    builder.OpenComponent<FirmwareCard>(29);
                    builder.AddComponentParameter(30, "Presentation", FirmwareCard.mode.Default);
                    builder.CloseComponent();
                }
                else
                {
                    builder.OpenElement(31, "div");
                    builder.AddAttribute(32, "class", "Summary card");
                    builder.AddAttribute(33, cssScope);
                    summaryBlock(builder,
                        "The device can now be safely unplugged.",
                        "If an incorrect firmware version was installed, please revisit the update page by ",
                        ".");
                    builder.CloseElement();
                }
            }
            else
            {
                builder.OpenElement(34, "h1");
                builder.AddAttribute(35, cssScope);
                builder.AddContent(36, $"Unimplemented {GetType().Name} page: {Presentation}");
                builder.CloseElement();
            }

            builder.CloseElement();
        }

        /// <summary>
        /// Uses its own sequence numbers, 100 and up, so they never collide with those in
        /// BuildRenderTree.
        /// </summary>
        private void summaryBlock(RenderTreeBuilder builder, string message, string redoText, string redoEnd)
        {
            builder.OpenElement(100, "div");
            builder.AddAttribute(101, "class", "--block");
            builder.AddAttribute(102, cssScope);

            // With update info, shows "from" PreviousFirmware "to" CurrentFirmware. Without it,
            // only the success title appears.
            if (query.DeviceState.HasUpdateInfo)
            {
                builder.OpenElement(103, "div");
                builder.AddAttribute(104, "class", "versionTable");
                builder.AddAttribute(105, cssScope);
                builder.OpenElement(106, "h3");
                builder.AddAttribute(107, "class", "title");
                builder.AddAttribute(108, cssScope);
                builder.AddContent(109, Device);
                builder.AddContent(110, " has been sucessfully updated");
                builder.CloseElement();
                builder.AddMarkupContent(111, $" <span {cssScope}>from Version </span>");
                builder.OpenElement(112, "strong");
                builder.AddAttribute(113, cssScope);
                builder.AddContent(114, Device.State.Update.PreviousFirmware);
                builder.CloseElement();
                builder.AddMarkupContent(115, $" <span {cssScope}>to Version </span>");
                builder.OpenElement(116, "strong");
                builder.AddAttribute(117, "class", "currentVersion");
                builder.AddAttribute(118, cssScope);
                builder.AddContent(119, Device.State.Update.CurrentFirmware);
                builder.CloseElement();
                builder.CloseElement();
            }
            else
            {
                builder.OpenElement(120, "h3");
                builder.AddAttribute(121, "class", "title");
                builder.AddAttribute(122, cssScope);
                builder.AddContent(123, Device);
                builder.AddContent(124, " has been sucessfully updated");
                builder.CloseElement();
            }

            builder.AddMarkupContent(125, $"<message {cssScope}>{message}</message>");

            // Produces redoText, then the clickable "clicking here", then redoEnd, for example
            // "...please revisit the update page by clicking here."
            builder.OpenElement(126, "redo");
            builder.AddAttribute(127, cssScope);
            builder.AddContent(128, redoText);
            builder.OpenElement(129, "em");
            // The "clicking here" link starts resetDevice, which is guarded by resetStarted.
            builder.AddAttribute(130, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, resetDevice));
            builder.AddAttribute(131, "class", "redoUpdate");
            builder.AddAttribute(132, cssScope);
            builder.AddContent(133, "clicking here");
            builder.CloseElement();
            builder.AddContent(134, redoEnd);
            builder.CloseElement();

            builder.CloseElement();
        }
    }



}
