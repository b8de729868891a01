/*
 * Holds the terminal component's state and helpers. The step index is read and written by both
 * render parts, the Presentation parameter picks the flow, and CanStartIn is the countdown that
 * RunButtonTimer lowers once a second before the restore button appears.
 */
using FrontEnd.Razor.Base;

using HandheldUpdateApp.Classes;
using HandheldUpdateApp.Domain;
using static HandheldUpdateApp.Domain.AppHandles;

using Microsoft.AspNetCore.Components;

using System;
using System.Threading.Tasks;

using NorleRo.Interfaces;

using static Microsoft.AspNetCore.Components.Web.RenderMode;


namespace HandheldUpdateApp.UI.Components
{
    public partial class TerminalScreen : TerminalAppView
    {
        [Inject] AppHandles.CollarBackup backups { get; set; }

        [Parameter] public Screen Presentation { get; set; } = Screen.RecoverBackup;
        /// <summary>
        /// Defaults to a no-op so RunButtonTimer can call it without a null check.
        /// </summary>
        [Parameter] public Action onTimerDone { get; set; } = () =>
        {
            return;
        };
        string inpatient = "";
        /// <summary>
        /// Seconds left before the restore button appears. Callers reset it to 3 right before
        /// calling RunButtonTimer.
        /// </summary>
        private int CanStartIn = 3;
        int index;
        AppQueries.main main => appstate.Query.Main;

        #region Delete Stuff

        /// <summary>
        /// True only when a device is selected, not in bootloader and not offline.
        /// </summary>
        private bool seeingDeleteScreen => main.DeviceSelected ? (!main.selectedInBootloader && !main.DeviceOffline) : false;

        private bool backupRunning => appstate.Query.Backups.IsBackup;

        #endregion

        protected override Task OnAfterRenderAsync(bool firstRender)
        {

            if (firstRender)
                SetState(appstate.Value);


            return base.OnAfterRenderAsync(firstRender);
        }


        /// <summary>
        /// With CanStartIn at 3, the loop redraws at 3, 2, 1 and 0 a second apart and calls
        /// onTimerDone on the 0 tick. It then exits with CanStartIn at -1 and clears running, so a
        /// later call can start a new loop.
        /// </summary>
        void RunButtonTimer()
        {
            if (running is not null)
                return; //already running


            running = Task.Run(async () =>
            {
                do
                {
                    if (CanStartIn is 0)
                        onTimerDone();

                    NotifyChanged();
                    await Task.Delay(1000);
                }
                while (CanStartIn-- > 0);

                running = null;
            });
        }
        Task running;

        /// <summary>
        /// Only HHTV7 and RTV7 count as new casing; every other PCB type gets the old-casing key
        /// labels.
        /// </summary>
        bool OldCasing(TerminalDevice dev) => dev.PCBType switch
        {
            TypePCB.HHTV7 or TypePCB.RTV7 => false,
            _ => true,
        };

        void Decrement() => index--;
        void Inrement()
        {
            // Hides a visible snack bar before moving to the next step.
            if (AppSnackBar.Visible) AppSnackBar.Hide();

            index++;
        }

        record SlideHeader(string Title, string Text, string Step);

        public enum Screen
        {
            RecoverBackup = 0,
            EmergencyBackup = 1,
            EmergencyRecover = 2,
            EnterBootloader = 3,
            UpdateDone = 4,
            EnterFirmware = 5,
            DO_NOT_PRESS_ANYTHING = 6,
            HintDeletion = 7,
            FlashProcess = 8,
        }
    }
}
