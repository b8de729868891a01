/*
 * Renders a three-step progress strip whose titles, status texts and bar colors are worked out
 * from the app's current query state at render time. BuildRenderTree chooses between two step
 * orders: regularSteps runs backup, update, then recover, and emergencySteps puts the update first
 * with backup and recover after it. The chosen method is handed to steps, which calls it while the
 * fragment renders and emits one stepField per entry. Each step's color string becomes a CSS class
 * on its bar, such as "done", "current", "error" or "next".
 */
using System;
using FrontEnd.Razor.Base;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using static HandheldUpdateApp.UI.TerminalUpdater;

namespace HandheldUpdateApp.UI.Components;

public class ActivitySteps : TerminalAppView
{
    [Parameter] public mode Presentation { get; set; }

    private const string BACKUP_NAME = "Device Backup";
    private const string UPDATE_NAME = "Firmware Update";
    private const string RECOVER_NAME = "Recover Backup";

    public enum mode
    {
        none = 0,
    }

    /// <summary>
    /// Every step is a title, a status text and a color class; the implicit tuple conversion lets
    /// the arrays and locals below be written as plain tuple literals.
    /// </summary>
    private record step(string title, string text, string color)
    {
        public static implicit operator step((string title, string text, string color) item)
            => new step(item.title, item.text, item.color);
    }

    /// <summary>
    /// The first matching flag picks the branch, checked as IsUpdating, then IsBackup, then
    /// IsRestore, so the update phase wins if several flags hold.
    /// </summary>
    private step[] regularSteps()
    {
        // Only the step in progress uses this value, so an activity error turns that step's bar to
        // "error" while the finished and pending steps keep their colors.
        string current = query.DeviceActivity.HasError ? "error" : "current";
        bool success = query.DeviceActivity.IsSuccess;

        // Reaching the update phase implies the backup is finished, so the backup step is always
        // shown as completed here.
        if (query.Main.IsUpdating)
        {
            step completeBak = (BACKUP_NAME, "Completed", "done");
            
            // A successful update moves the highlight to the recover step, which waits rather than
            // running.
            if (query.DeviceActivity.IsSuccess)
            {
                return 
                [
                    completeBak,
                    (UPDATE_NAME, "Completed", "done"),
                    (RECOVER_NAME, "Waiting", "current")                   
                ];
            }
            else
            {
                step restoreinactive = (RECOVER_NAME, "", "next");
                
                // Until the selected device reports it is in the bootloader, the update step tells
                // the user it is waiting for it.
                string updatingText = State.Selected.IsInBootloader ? "In Progress" : "Waiting for Bootloader";

                return 
                [
                    completeBak,
                    (UPDATE_NAME, updatingText, current),
                    restoreinactive
                ];
            }
        }
        else if (query.Backups.IsBackup)
        {
            step nextRestore = (RECOVER_NAME, "", "next");
            
            // After a successful backup the update step becomes current with "Waiting", and
            // recover stays pending.
            if (query.DeviceActivity.IsSuccess)
            {
                return 
                [
                    (BACKUP_NAME, "Completed", "done"),
                    (UPDATE_NAME, "Waiting", "current"),
                    nextRestore
                ];
            }
            else
            {
                // If the device is already in the bootloader during a backup, the user is asked to
                // enter firmware mode, because the backup step shows "Enter Firmware Mode" rather
                // than "In Progress".
                string backupText = State.Selected.IsInBootloader ? "Enter Firmware Mode" : "In Progress";
                
                return 
                [
                    (BACKUP_NAME, backupText, current),
                    (UPDATE_NAME, "", "next"),
                    (RECOVER_NAME, "", "next")
                ];
            }
        }
        else if (query.Backups.IsRestore)
        {
            // this is actually already the update finishing. the restore mode is somewhat wrong, but
            // it only exists from the ui because it doesnt have the same states as update, done, resume.
            string restorestate = "In Progress";
            string restoreresult = "current";
            // The result is only decided once the activity is done; for example, IsDone true with
            // IsSuccess false gives "Failed" with "error", while not done keeps "In Progress" with
            // "current".
            if (query.DeviceActivity.IsDone)
            {
                if (!query.DeviceActivity.IsSuccess)
                {
                    restorestate = "Failed";
                    restoreresult = "error";
                }
                else
                {
                    restorestate = "Completed";
                    restoreresult = "done";
                }
            }

            return
            [
                (BACKUP_NAME, "Completed", "done"),
                (UPDATE_NAME, "Completed", "done"),
                (RECOVER_NAME, restorestate, restoreresult)
            ];
        }
        else
        {
            // unreached.
            return
            [
                (BACKUP_NAME, "", ""),
                ("Flash Firmware", "", ""),
                ("", "", "")
            ];
        }
    }

    /// <summary>
    /// In this order the update comes first, and backup and recover stay marked "optional" until
    /// DeviceState reports the update completed.
    /// </summary>
    private step[] emergencySteps()
    {
        string current = query.DeviceActivity.HasError ? "error" : "current";

        // All branches share this first step: it shows "done" once the update is completed,
        // otherwise it is in progress and takes the error-aware color.
        step completeUpdate = query.DeviceState.UpdateCompleted ? (UPDATE_NAME, "Completed", "done") : (UPDATE_NAME, "", current);

        // An incomplete update takes precedence over every mode flag, so none of the later
        // branches runs until UpdateCompleted is true.
        if (!query.DeviceState.UpdateCompleted)
        {
            step nextBak = ("Backup", "optional", "next");
            step nextRestore = (RECOVER_NAME, "optional", "next");

            return
            [
                completeUpdate,
                nextBak,
                nextRestore
            ];
        }
        else if (query.Main.IsUpdating)
        {
            // After the update has completed while the mode is still updating, the backup step is
            // highlighted as waiting for the user.
            step nextBak = ("Backup", "Waiting for User", "current");
            step nextRestore = (RECOVER_NAME, "optional", "next");
        
            return
            [
                completeUpdate,
                nextBak,
                nextRestore
            ];
        }
        else if (query.Backups.IsBackup)
        {
            step nextBak;
            
            // Once a backup exists, the highlight moves to recover with a fixed "current" color;
            // unlike the branch below, it does not turn red on an activity error.
            if (query.DeviceState.HasBackup)
            {
                nextBak = ("Backup", "Completed", "done");
                step curRestore = (RECOVER_NAME, "In Progress", "current");
                
                return
                [
                    completeUpdate,
                    nextBak,
                    curRestore
                ];
            }
            else
            {
                nextBak = ("Backup", "In Progress", current);
                step nextRestore = (RECOVER_NAME, "", "next");

                return
                [
                    completeUpdate,
                    nextBak,
                    nextRestore
                ];
            }
        }
        else if (query.Backups.IsRestore)
        {
            // this is actually already the update finishing. the restore mode is somewhat wrong, but
            // it only exists from the ui because it doesnt have the same states as update, done, resume.
            
            step completBak = ("Backup", "Completed", "done");
            step curRestore = (RECOVER_NAME, "In Progress", current);
                
            return
            [
                completeUpdate,
                completBak,
                curRestore
            ];
        }
        else
        {
            // unreached.
            return
            [
                ("Backup", "", ""),
                ("Flash Firmware", "", ""),
                (RECOVER_NAME, "", "")
            ];
        }
    }

    
    /// <summary>
    /// The step method is invoked inside the fragment, so the state is read when it renders;
    /// indices 0 to 2 are read directly, so every branch must return at least three steps, and each
    /// one does.
    /// </summary>
    private RenderFragment steps(Func<step[]> func) => __builder =>
    {
        step[] steps = func.Invoke();
        
        __builder.OpenElement(6, "div");
        __builder.AddAttribute(7, "class", "progressSteps");
        __builder.AddAttribute(8, "b-u5ukn1y4ny");
        __builder.AddContent(9, stepField("1. " + steps[0].title, steps[0].text, steps[0].color));
        __builder.AddMarkupContent(10, "\r\n            ");
        __builder.AddContent(11, stepField("2. " + steps[1].title, steps[1].text, steps[1].color));
        __builder.AddMarkupContent(12, "\r\n            ");
        __builder.AddContent(13, stepField("3. " + steps[2].title, steps[2].text, steps[2].color));
        __builder.CloseElement();
    };
    
    /// <summary>
    /// The bar's class is "bar " plus the color, for example "bar done"; an empty color from the
    /// fallback branches leaves only "bar ".
    /// </summary>
    private RenderFragment stepField(string header, string text, string color) => __builder =>
    {
        __builder.OpenElement(14, "div");
        __builder.AddAttribute(15, "class", "step");
        __builder.AddAttribute(16, "b-u5ukn1y4ny");

        __builder.OpenElement(17, "header");
        __builder.AddAttribute(18, "class", "title");
        __builder.AddAttribute(19, "b-u5ukn1y4ny");
        __builder.AddContent(20, header);
        __builder.CloseElement();
        __builder.AddMarkupContent(21, "\r\n            ");

        __builder.OpenElement(22, "div");
        __builder.AddAttribute(23, "class", "bar " + color);
        __builder.AddAttribute(24, "b-u5ukn1y4ny");
        __builder.CloseElement();
        __builder.AddMarkupContent(25, "\r\n            ");

        __builder.OpenElement(26, "aside");
        __builder.AddAttribute(27, "b-u5ukn1y4ny");
        __builder.AddContent(28, text);
        __builder.CloseElement();

        __builder.CloseElement();
    };
    
    /// <summary>
    /// The outer div's class comes from the component's Name; restore mode goes through
    /// regularSteps even when the activity mode is not regular, and every other case falls back to
    /// emergencySteps.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "class", Name);
        __builder.AddAttribute(2, "b-u5ukn1y4ny");

        if (query.ActivityMode.RegularActivity)
        {
            __builder.AddContent(3, steps(regularSteps));
        }
        else if (query.Backups.IsRestore)
        {
            __builder.AddContent(4, steps(regularSteps));
        }
        else
        {
            __builder.AddContent(5, steps(emergencySteps));
        }

        __builder.CloseElement();
    }
}
