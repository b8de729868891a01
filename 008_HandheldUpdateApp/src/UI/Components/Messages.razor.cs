/*
 * Renders the status and alert panels shown around a device firmware update, backup and restore,
 * and picks one layout from the Presentation parameter on each render. Every branch reads device
 * and activity state through appstate at render time, so the markup follows whatever state holds
 * when a re-render happens. Buttons hand work either to the injected CollarBackup service or to an
 * ActivityResolver built from appstate.Value. The two success alerts close either through the
 * parent's Dismiss callback or through a local dismissed flag. backupOptions is shared by the
 * FinalResult and BackupOptions layouts and chooses its prompt by a fixed priority of device
 * flags.
 */
using HandheldUpdateApp.Domain;
using static HandheldUpdateApp.Domain.AppHandles;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using static HandheldUpdateApp.UI.AppQueries;

namespace HandheldUpdateApp.UI.Components;
public class Messages : TerminalAppView
{
    /// <summary>
    /// Added as a bare attribute to every built element and repeated inside each literal markup
    /// string, so component-scoped styles match both kinds of markup; changing it means changing
    /// every string below as well.
    /// </summary>
    const string scope = "b-8hpxj0ozow";

    /// <summary>
    /// Filled by dependency injection; only the backup and restore buttons inside backupOptions
    /// call it.
    /// </summary>
    [Inject]
    CollarBackup Backup { get; set; }
    /// <summary>
    /// Both properties go through appstate on every access instead of caching a value, so each
    /// render and each click handler sees the state current at that moment.
    /// </summary>
    device deviceQuery => appstate.Query.DeviceState;
    AppQueries query => appstate.Query;

    bool clickedEmergencyBackup;

    /// <summary>
    /// Chooses which branch of BuildRenderTree runs; the parent sets it, and it is read again on
    /// every render.
    /// </summary>
    [Parameter]
    public mode Presentation { get; set; }

    /// <summary>
    /// Shared by the UpdateCompleted and BackupCompleted alerts: if one instance switches from one
    /// of those modes to the other after a local dismiss, the second alert starts hidden too.
    /// </summary>
    bool dismissed = false;

    /// <summary>
    /// Wraps the current appstate.Value in a new resolver on each call; UpdateResult creates one
    /// per render, and its button handlers capture that instance.
    /// </summary>
    ActivityResolver getResolver() => new ActivityResolver(appstate.Value);

    /// <summary>
    /// Opens one wrapper div carrying the base class Name, fills it from the branch that matches
    /// Presentation, and closes it at the end; a mode with no branch below leaves the wrapper
    /// empty. Each integer passed to the builder is a sequence number the renderer uses to diff
    /// trees, so each must stay unique and fixed for its source position.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "class", Name);
        __builder.AddAttribute(2, scope);
        // Branches compare Presentation by equality in order, so at most one layout renders per
        // pass.
        if (Presentation == mode.FinalResult)
        {
            __builder.OpenElement(3, "section");
            __builder.AddAttribute(4, "class", "message");
            __builder.AddAttribute(5, scope);
            // Update and restore results are tested independently, so both lines can show
            // together; a completed restore suppresses the recovery offer.
            if (deviceQuery.UpdateCompleted)
            {
                __builder.AddMarkupContent(6, "<div class=\"result good\" b-8hpxj0ozow><span class=\"mdi mdi-check-outline\" b-8hpxj0ozow></span><content class=\"good\" b-8hpxj0ozow>Firmware Update Completed</content></div>");
            }
            if (deviceQuery.HasRestored)
            {
                __builder.AddMarkupContent(7, "<div class=\"result good\" b-8hpxj0ozow><span class=\"mdi mdi-check-outline\" b-8hpxj0ozow></span><content class=\"good\" b-8hpxj0ozow>Data backup has been recovered</content></div>");
            }
            else if (deviceQuery.CanRecover)
            {
                // Reached only while nothing has been restored; backupOptions still tests
                // MustBackup first, so a pending required backup is offered in place of the
                // restore.
                __builder.AddContent(8, backupOptions());
            }
            __builder.CloseElement();
        }
        else if (Presentation == mode.UpdateCompleted)
        {
            // dismissed hides the alert locally with display:none and leaves it in the tree.
            // Nothing shown here resets it, so once hidden it stays hidden while the component
            // instance lives.
            var display = dismissed ? "none" : "grid";
            // A parent-supplied Dismiss takes precedence and leaves the local flag untouched, so
            // the parent decides whether the alert goes away; only without it is the alert hidden
            // here and a re-render requested.
            Action dismiss = () =>
            {
                if (Dismiss != null)
                {
                    Dismiss();
                    return;
                }
                dismissed = true;
                NotifyChanged();
            };
            __builder.OpenElement(9, "div");
            __builder.AddAttribute(10, "class", "alert success");
            __builder.AddAttribute(11, "style", "display: " + display);
            __builder.AddAttribute(12, scope);
            __builder.AddMarkupContent(13, "<div class=\"icon mdi mdi-check-circle-outline\" b-8hpxj0ozow></div>");
            __builder.OpenElement(14, "header");
            __builder.AddAttribute(15, scope);
            __builder.AddMarkupContent(16, "<div class=\"text\" b-8hpxj0ozow>Software Update completed successfully</div>");
            __builder.OpenElement(17, "div");
            __builder.AddAttribute(18, "class", "dismiss mdi mdi-window-close");
            __builder.AddAttribute(19, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, dismiss));
            __builder.AddAttribute(20, scope);
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.OpenElement(21, "content");
            __builder.AddAttribute(22, scope);
            __builder.OpenElement(23, "div");
            __builder.AddAttribute(24, scope);
            __builder.OpenElement(25, "strong");
            __builder.AddAttribute(26, scope);
            // Device is written as text inside the bold element, ahead of the fixed sentence.
            __builder.AddContent(27, Device);
            __builder.CloseElement();
            __builder.AddMarkupContent(28, " firmware has been updated succesfully.");
            __builder.CloseElement();
            // Same flag as deviceQuery.HasBackup; the recovery hint appears only when a backup
            // exists.
            if (query.DeviceState.HasBackup)
            {
                __builder.AddMarkupContent(29, "<div b-8hpxj0ozow>You may continue recover the device backup now.</div>");
            }
            __builder.CloseElement();
            __builder.CloseElement();
        }
        else if (Presentation == mode.BackupCompleted)
        {
            var display = dismissed ? "none" : "grid";
            // Same precedence as the UpdateCompleted alert: the parent callback first, otherwise
            // the shared dismissed flag.
            Action dismiss = () =>
            {
                if (Dismiss != null)
                {
                    Dismiss();
                    return;
                }
                dismissed = true;
                NotifyChanged();
            };
            __builder.OpenElement(30, "div");
            __builder.AddAttribute(31, "class", "alert success");
            __builder.AddAttribute(32, "style", "display: " + display);
            __builder.AddAttribute(33, scope);
            __builder.AddMarkupContent(34, "<div class=\"icon mdi mdi-check-circle\" b-8hpxj0ozow></div>");
            __builder.OpenElement(35, "header");
            __builder.AddAttribute(36, scope);
            __builder.AddMarkupContent(37, "<div class=\"text\" b-8hpxj0ozow>Device Backup completed successfully</div>");
            __builder.OpenElement(38, "div");
            __builder.AddAttribute(39, "class", "dismiss mdi mdi-window-close");
            __builder.AddAttribute(40, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, dismiss));
            __builder.AddAttribute(41, scope);
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.OpenElement(42, "content");
            __builder.AddAttribute(43, scope);
            __builder.AddMarkupContent(44, "A firmware update for ");
            __builder.AddContent(45, Device);
            __builder.AddMarkupContent(46, " can now be initiated.");
            __builder.CloseElement();
            __builder.CloseElement();
        }
        else if (Presentation == mode.UpdateResult)
        {
            // Built before the branch so both outcome buttons use this render's resolver; the
            // failure button passes false to Dismiss and the success button passes true.
            var resolver = getResolver();
            if (query.DeviceActivity.HasFailed)
            {
                // While the activity reports a retry, a failure renders nothing inside the
                // wrapper; the panel appears only once retrying stops.
                if (!query.DeviceActivity.IsRetrying)
                {
                    __builder.OpenElement(47, "div");
                    __builder.AddAttribute(48, "class", "failure");
                    __builder.AddAttribute(49, scope);
                    __builder.OpenElement(50, "section");
                    __builder.AddAttribute(51, "class", "error");
                    __builder.AddAttribute(52, scope);
                    __builder.OpenElement(53, "header");
                    __builder.AddAttribute(54, scope);
                    __builder.AddMarkupContent(55, "<p b-8hpxj0ozow>Update Failed</p>");
                    __builder.OpenElement(56, "em");
                    __builder.AddAttribute(57, scope);
                    // The error is added as content, so the renderer encodes it as text instead of
                    // treating it as markup.
                    __builder.AddContent(58, appstate.Value.Activity.Error);
                    __builder.CloseElement();
                    __builder.CloseElement();
                    __builder.AddMarkupContent(59, "<span b-8hpxj0ozow>This is bad.. you need to click this away -></span>");
                    __builder.OpenElement(60, "button");
                    __builder.AddAttribute(61, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => resolver.Dismiss(false)));
                    __builder.AddAttribute(62, scope);
                    __builder.AddContent(63, "OK :(");
                    __builder.CloseElement();
                    __builder.CloseElement();
                    __builder.CloseElement();
                }
            }
            else
            {
                __builder.OpenElement(64, "div");
                __builder.AddAttribute(65, "class", "success");
                __builder.AddAttribute(66, scope);
                __builder.AddMarkupContent(67, "<div class=\"icon\" b-8hpxj0ozow></div>");
                __builder.OpenElement(68, "em");
                __builder.AddAttribute(69, "class", "good");
                __builder.AddAttribute(70, scope);
                __builder.AddContent(71, Device);
                __builder.AddContent(72, " has been updated successfully");
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.OpenElement(73, "section");
                __builder.AddAttribute(74, scope);
                __builder.OpenElement(75, "button");
                __builder.AddAttribute(76, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => resolver.Dismiss(true)));
                __builder.AddAttribute(77, scope);
                __builder.AddContent(78, "Nice One");
                __builder.CloseElement();
                __builder.CloseElement();
            }
        }
        else if (Presentation == mode.BackupOptions)
        {
            // Wraps the shared backupOptions prompt; when no device flag matches, this div stays
            // empty.
            __builder.OpenElement(79, "div");
            __builder.AddAttribute(80, "class", "backupMessages");
            __builder.AddAttribute(81, scope);
            __builder.AddContent(82, backupOptions());
            __builder.CloseElement();
        }
        else if (Presentation == mode.UpdatingMessage)
        {
            __builder.OpenElement(83, "div");
            __builder.AddAttribute(84, "class", "message block --full");
            __builder.AddAttribute(85, scope);
            // With a backup present the text also promises recovery after completion; otherwise
            // only the warning not to disconnect is shown.
            if (deviceQuery.HasBackup)
            {
                __builder.AddMarkupContent(86, "<header class=\"--dense\" b-8hpxj0ozow>Please do not disconnect device nor press buttons on the terminal</header>");
                __builder.AddMarkupContent(87, "<content class=\"--block\" b-8hpxj0ozow><span b-8hpxj0ozow>Created data backups can be recovered upon completion</span></content>");
            }
            else
            {
                __builder.AddMarkupContent(88, "<header class=\"--dense\" b-8hpxj0ozow>The device is currently updating</header>");
                __builder.AddMarkupContent(89, "<content b-8hpxj0ozow><span b-8hpxj0ozow>Please do not disconnect device nor press buttons on the terminal.</span></content>");
            }
            __builder.CloseElement();
        }
        else if (Presentation == mode.BackingUpMessage)
        {
            // Constant markup with no dependency on device state, so it is emitted as one block.
            __builder.AddMarkupContent(90, "<div class=\"message block card --full\" b-8hpxj0ozow><header class=\"--dense\" b-8hpxj0ozow>The device is performing a data backup.</header><content b-8hpxj0ozow>Please do not disconnect device. Do not press any buttons on the terminal.</content></div>");
        }
        else if (Presentation == mode.RestoringMessage)
        {
            // Same card layout as the backing-up message, differing only in the header text.
            __builder.AddMarkupContent(91, "<div class=\"message block card --full\" b-8hpxj0ozow><header class=\"--dense\" b-8hpxj0ozow>The device is restoring a backup file.</header><content b-8hpxj0ozow>Please do not disconnect device. Do not press any buttons on the terminal.</content></div>");
        }
        __builder.CloseElement();
    }

    [Parameter]
    public RenderFragment ChildContent { get; set; }
    /// <summary>
    /// When set, both success alerts call it in place of hiding themselves.
    /// </summary>
    [Parameter]
    public Action Dismiss { get; set; }

    RenderFragment error(string msg, Action retry = null)
    {
        return (__builder) => { };
    }

    RenderFragment offlineError(string msg, Action retry = null) => (__builder) =>
    {

    };

    /// <summary>
    /// Calls the message factory once per render of the fragment; a null result leaves out the
    /// extra content, so only the icon and heading show.
    /// </summary>
    RenderFragment updateSuccessful(Func<RenderFragment> message) => (__builder) =>
    {
        var mess = message();
        __builder.OpenElement(0, "section");
        __builder.AddAttribute(1, "class", "iconMessage good dimmed");
        __builder.AddAttribute(2, scope);
        __builder.AddMarkupContent(3, "<div class=\"icon mdi mdi-check-bold\" b-8hpxj0ozow></div>");
        __builder.AddMarkupContent(4, "<h3 b-8hpxj0ozow>Software Update completed successfully</h3>");
        if (mess != null)
        {
            __builder.AddContent(5, mess);
        }
        __builder.CloseElement();
    };

    /// <summary>
    /// Chooses at most one prompt by priority: a required backup (retry wording if hasBackupError),
    /// then a restore offer when CanRecover, then the recovered notice, then a saved backup while
    /// the update is not yet complete. Sequence numbers restart at 0 because the fragment builds
    /// its own frames. Example: MustBackup, CanRecover and HasRestored false, HasBackup true,
    /// UpdateCompleted false and hasFirmwareBug true give the "Backup File saved" note with no
    /// button.
    /// </summary>
    RenderFragment backupOptions() => (__builder) =>
    {
        if (deviceQuery.MustBackup)
        {
            if (deviceQuery.hasBackupError)
            {
                __builder.OpenElement(0, "section");
                __builder.AddAttribute(1, "class", "block mustBackup");
                __builder.AddAttribute(2, scope);
                __builder.AddMarkupContent(3, "<header b-8hpxj0ozow>Backup of stored collar data has failed</header>");
                __builder.OpenElement(4, "content");
                __builder.AddAttribute(5, scope);
                __builder.OpenElement(6, "aside");
                __builder.AddAttribute(7, "class", "toolButton");
                __builder.AddAttribute(8, scope);
                __builder.AddMarkupContent(9, "<span b-8hpxj0ozow>A previous attempt to backup stored collar data has failed and can be continued</span>");
                __builder.OpenElement(10, "button");
                // The retry and the first-time prompt both call BackupTerminal with the same
                // Device; only the wording differs.
                __builder.AddAttribute(11, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _ => Backup.BackupTerminal(Device)));
                __builder.AddAttribute(12, scope);
                __builder.AddContent(13, "Retry Backup");
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
            }
            else
            {
                __builder.OpenElement(14, "section");
                __builder.AddAttribute(15, "class", "block mustBackup");
                __builder.AddAttribute(16, scope);
                __builder.AddMarkupContent(17, "<header b-8hpxj0ozow>Backup of stored collars is neccessary</header>");
                __builder.OpenElement(18, "content");
                __builder.AddAttribute(19, scope);
                __builder.OpenElement(20, "aside");
                __builder.AddAttribute(21, "class", "toolButton");
                __builder.AddAttribute(22, scope);
                __builder.AddMarkupContent(23, "<span b-8hpxj0ozow>Due to changes in the data management a backup of stored collar data is neccessary</span>");
                __builder.OpenElement(24, "button");
                __builder.AddAttribute(25, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _ => Backup.BackupTerminal(Device)));
                __builder.AddAttribute(26, scope);
                __builder.AddContent(27, "Perform Backup now");
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
            }
        }
        else if (deviceQuery.CanRecover)
        {
            __builder.OpenElement(28, "section");
            __builder.AddAttribute(29, "class", "--tool toolButton");
            __builder.AddAttribute(30, scope);
            __builder.AddMarkupContent(31, "<span class=\"title\" b-8hpxj0ozow>A backup file has been detected</span>");
            __builder.OpenElement(32, "button");
            // The same RestoreTerminal call appears again below, for a backup found while the
            // update is not yet complete.
            __builder.AddAttribute(33, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _ => Backup.RestoreTerminal(Device)));
            __builder.AddAttribute(34, scope);
            __builder.AddContent(35, "Restore Backup now");
            __builder.CloseElement();
            __builder.CloseElement();
        }
        else if (deviceQuery.HasRestored)
        {
            __builder.AddMarkupContent(36, "<div class=\"result good\" b-8hpxj0ozow><span class=\"icon mdi mdi-check-outline\" b-8hpxj0ozow></span><header class=\"title good\" b-8hpxj0ozow>Data backup has been recovered</header></div>");
        }
        else if (deviceQuery.HasBackup && !deviceQuery.UpdateCompleted)
        {
            // With hasFirmwareBug the backup is only announced: no restore button is rendered, and
            // the text tells the user to update first.
            if (deviceQuery.hasFirmwareBug)
            {
                __builder.AddMarkupContent(37, "<section class=\"result good\" b-8hpxj0ozow><span class=\"icon mdi mdi-content-save-outline\" b-8hpxj0ozow></span><header class=\"title\" b-8hpxj0ozow>Backup File saved</header><content b-8hpxj0ozow><span b-8hpxj0ozow>The backup file can be recovered after the device <br b-8hpxj0ozow> is updated to a newer software version</span></content></section>");
            }
            else
            {
                __builder.OpenElement(38, "section");
                __builder.AddAttribute(39, "class", "--tool toolButton");
                __builder.AddAttribute(40, scope);
                __builder.AddMarkupContent(41, "<span class=\"message\" b-8hpxj0ozow>A backup file has been detected</span>");
                __builder.OpenElement(42, "button");
                __builder.AddAttribute(43, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _ => Backup.RestoreTerminal(Device)));
                __builder.AddAttribute(44, scope);
                __builder.AddContent(45, "Restore Backup Now");
                __builder.CloseElement();
                __builder.CloseElement();
            }
        }
    };

    /// <summary>
    /// Values for the Presentation parameter; BuildRenderTree matches them by equality, so their
    /// order here does not change what renders.
    /// </summary>
    public enum mode
    {
        FinalResult,
        UpdateResult,
        UpdateCompleted,
        UpdateAndRecoveryCompleted,
        RestorationCompleted,
        BackupCompleted,
        UpdateResultBackup,
        BackupOptions,
        OfflineRetry,
        UpdatingMessage,
        BackingUpMessage,
        RestoringMessage,
    }
}
