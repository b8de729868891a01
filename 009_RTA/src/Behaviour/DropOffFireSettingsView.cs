/*
 * Drives a panel for editing when a drop-off fires, either at an absolute date and time or after a
 * relative period of weeks, days and hh:mm:ss. The constructor ties the mode selector and input
 * fields to validation that runs as the user types. applyValidation turns each validation result
 * into the write button's state, the info caption and whether the clear-changes button shows.
 * readSettings turns the field text into a DropOffUserSettings, and displaySettings does the
 * reverse while also recording the baseline used to detect changes. Unwritten edits are kept per
 * drop-off in userEdited through the currentEdit disposable, which is flushed when DisplayDropOff
 * is called.
 */
using DevUI.Forms;
using DevUI.Formating;
using DevUI.GUI_ControlTypes;
using DevUI.UserControls;
using DevUI.WinForms;
using RTA.Panels;
using DallaDex.Configuration.Devices;
using NorleRo.Classes;
using NorleRo.CleanUp;
using NorleRo.EnumHelpers;
using NorleRo.Extensions;
using NorleRo.Formatters;
using NorleRo.Formating;
using NorleRo.Generics;
using NorleRo.Logging;
using NorleRo.Reactive;

namespace RTA.Behaviour;

public class DropOffFireSettingsView : BaseView
{
    /// <summary>
    /// Mirrors the selector: reading it gives the selected mode, and setting it moves the selector.
    /// </summary>
    private IProperty<DropOffUserSettings.mode> currentMode;

    #region dependencies
    private readonly IDropFireSettingsPanel panel;
    #endregion

    private IDropOffFireConfiguration settings => panel.Settings;
    private IButton      writeButton => panel.WriteButton;
    private ILabel InfoLabel    => panel.WriteInfo;
    

    /// <summary>
    /// Holds the drop-off on display; it is empty until DisplayDropOff is first called.
    /// </summary>
    private Optional<DRANOVEXDropOff> maybeDropOff = new();

    /// <summary>
    /// Unwritten edits, keyed by the integer each drop-off converts to, so switching away and back
    /// brings them back.
    /// </summary>
    private Dictionary<int, DropOffUserSettings> userEdited = new();
    /// <summary>
    /// Disposing this stores the fields into userEdited when they differ from originalSettings. It
    /// starts as a no-op because nothing is on display yet.
    /// </summary>
    private IDisposable currentEdit = Disposables.DoNothing;
    /// <summary>
    /// Baseline for change detection, replaced on every displaySettings call, including the one
    /// made by the clear-changes button.
    /// </summary>
    private DropOffUserSettings originalSettings = new();


    public DropOffFireSettingsView(IDropFireSettingsPanel panel, out IProperty<DropOffUserSettings> settings)
    {
        this.panel = panel;

        InfoLabel.Caption = "";
        // "Off" is not offered in the selector. It is handled further down only as a fallback.
        var allModes = NorleRo.EnumHelpers.Enums.GetValues<DropOffUserSettings.mode>().Where(mode => mode != DropOffUserSettings.mode.Off).ToArray();
        var modeSelector = this.settings.FireMode.CreateBinding(out var modeSelection, out var modeSelect, allModes);
        currentMode = new VirtualProperty<DropOffUserSettings.mode>(() => modeSelection.Value, mode => modeSelect(mode));

        // The out property lets the caller read the fields as settings or push settings into them,
        // and pushing also resets the change baseline.
        settings = new VirtualProperty<DropOffUserSettings>(() => readSettings(), displaySettings);

        // Reverts the fields to the baseline, and hides the button because the fields now equal
        // it.
        panel.Settings.ClearChanges.OnClick(() =>
        {
            displaySettings(originalSettings);
            panel.Settings.ClearChanges.IsVisible = false;
        });

        setToolTips(panel);

        var settingsMonitor = modeSelection.Subscribe(mode =>
            {
                // Any mode other than Absolute shows the relative inputs.
                var toPanel = mode switch
                {
                    DropOffUserSettings.mode.Absolute => this.settings.DisplayState.ShowAbsolute,
                    DropOffUserSettings.mode.Relative => this.settings.DisplayState.ShowRelative,
                    _ => this.settings.DisplayState.ShowRelative
                };
                toPanel();
            }, callOnCreation: true);

        // A field edit is validated only in its own mode and only once stillTyping finds no
        // partial input, so a half-typed date such as "12." does not show an error.
        var inPutMonitor = Disposables.Collect(
            (this.settings.OnRelative.Hours, this.settings.OnRelative.Weeks, this.settings.OnRelative.Days).OnChanged(
                () => { if (!stillTyping() && currentMode.Value == DropOffUserSettings.mode.Relative) applyValidation(validateRelative); }),

            (this.settings.OnAbsolute.Date, this.settings.OnAbsolute.Time).OnChanged(
                () => { if (!stillTyping() && currentMode.Value == DropOffUserSettings.mode.Absolute) applyValidation(validateAbsolute); }),

            modeSelection.Subscribe(mode => {
                if (mode == DropOffUserSettings.mode.Relative)
                    applyValidation(validateRelative);

                else if (mode == DropOffUserSettings.mode.Absolute)
                    applyValidation(validateAbsolute);

                else
                {
                    // No fields apply to the remaining mode, so writing is allowed without
                    // validation.
                    writeButton.IsEnabled = true;
                    InfoLabel.Caption = "";
                }

            }, callOnCreation: true)
        );

        // All subscriptions are released together with the view.
        Disposables.Collect(modeSelector, settingsMonitor, inPutMonitor)
            .DisposeWith(this);
    }

    void setToolTips(IDropFireSettingsPanel panel)
    {
        var explainFire = new MultiLineText(
                        "Change Time Mode for Drop Off", "",
                        "Absolute Mode:\t Drop Off fires at the date and time specified",
                        "Relative Mode:\t Drop Off fires after magnet has been applied"
                    );

         panel.Settings.FireMode.SetTooltip(() => explainFire);
         panel.Settings.ClearChanges.SetTooltip(() => MultiLineText.Create("Reset changes to current value"));
    }


    void tryWriteSettings()
    {
        // Without a drop-off on display, nothing is checked.
        if (maybeDropOff.HasValue)
        {
            var newSettings = readSettings();

            var dateNow = DateTime.Now.ToUniversalTime();
            var question = "";

            if (newSettings.Mode == DropOffUserSettings.mode.Relative)
            {
                // A period of exactly one day also asks for confirmation, because the test is <=
                // 1.0.
                if (newSettings.RelativeTime!.Value.TotalDays <= 1.0)
                    question = MultiLineText.Create("Relative time period is set to less than 24 hours.");
            }
            else if (newSettings.Mode == DropOffUserSettings.mode.Absolute)
            {
                // The entered time is compared with the current UTC time; for example, an entry
                // twelve hours ahead of it falls into the under-24-hours branch.
                var atDateTimeUTC = newSettings.AbsoluteTime!.Value;
                if (atDateTimeUTC < dateNow)
                    question = MultiLineText.Create("The specified time is less than the current time.",
                                                      "Drop Off may not be fired", "",
                                                      $"Current Time UTC: {dateNow:dd.MM.yyyy, HH:mm}");

                else if((atDateTimeUTC - dateNow).TotalDays < 1.0)
                    question = MultiLineText.Create("Firing of Drop Off is specified to less than 24 hours.", "",
                                                      $"Current Time UTC: {dateNow:dd.MM.yyyy, HH:mm}");
            }

            if(question != "")
            {
                // Any result other than OK stops here.
                if(DialogForms.ShowWarning("Confirmation required", question) != DialogResult.OK)
                    return;
            }
        }
    }

    private delegate  (bool valid, string message) validation(IDropOffFireConfiguration panel);

    /// <summary>
    /// Invalid input counts as changed, so the write button stays visible but disabled and the
    /// error text shows. Valid input that matches originalSettings hides both the button and
    /// clear-changes and shows "(current configuration)". Valid input that differs enables writing
    /// and shows the validator's preview.
    /// </summary>
    void applyValidation(validation validate)
    {
        var (isValid, message) = validate(settings);
        var hasChanged = !isValid;

        if(isValid)
        {
            (hasChanged, _) = readAndCompareSettings();

            if(!hasChanged)
                message = "(current configuration)";
        }

        writeButton.IsEnabled = isValid & hasChanged;
        writeButton.IsVisible = hasChanged;

        InfoLabel.Caption = message;
        panel.Settings.ClearChanges.IsVisible = hasChanged;
    }


    bool stillTyping()
    {
        if(currentMode.Value== DropOffUserSettings.mode.Absolute)
        {
            var text = settings.OnAbsolute.Date.Text();
            var timeText = settings.OnAbsolute.Time.Text();

            // A date that parses as a plain integer such as "12", a date ending in '.' such as
            // "12.05.", or a time ending in ':' counts as still being typed.
            return int.TryParse(text, out var value) || (text != "" && text.EndsWith('.')) || 
                   (timeText != "" && timeText.EndsWith(':'));
        }

        // In relative mode only the hh:mm:ss field is checked, because weeks and days are whole
        // numbers with no partial form.
        var time = settings.OnRelative.Hours.Text();
        return time != "" && time.EndsWith(':');
    }

    /// <summary>
    /// Compares with the drop-off's stored settings rather than originalSettings, and gives false
    /// when no drop-off is held.
    /// </summary>
    bool HasChanged(DropOffUserSettings newSettings) => maybeDropOff.HasValue ? !maybeDropOff.Value.UserSettings.IsEqual(newSettings) : false;

    (bool valid, string message) validateAbsolute(IDropOffFireConfiguration panel)
    {
        var dateInput = panel.OnAbsolute.Date.Text();
        var timeInput = panel.OnAbsolute.Time.Text();

        var missingDate  = dateInput == "";
        var dateInvalid  = dateInput.ParseAsDate() is null;
        var timeInvalid  = timeInput != "" && timeInput.ParseAsTimeSpan() is null;

        // The checks run in order, so only the first problem is reported. An empty time is allowed
        // and adds no time of day to the date.
        if (missingDate) return (false, "'Date' must have a value");
        else if (dateInvalid) return (false, "'Date' value not recognized");
        else if (timeInvalid) return (false, "'Time' value not recognized");

        var settings = readSettings();
        if (settings.AbsoluteTime is null) return (false, "Configuration cannot be Zero");

        return (true, MultiLineText.Create(">> " + settings.AbsoluteTime!.Value.ToString("dd.MM.yyyy, HH:mm:ss") + " UTC"));
    }

    
    (bool valid, string message) validateRelative(IDropOffFireConfiguration panel)
    {
        var nowInvalid   = (string what) => (false, $"'{what}' value not recognized");
        var hourInput   = panel.OnRelative.Hours.Text();
        var weeksInput  = panel.OnRelative.Weeks.Text(); 
        var daysInput   = panel.OnRelative.Days.Text();

        // Empty fields count as zero, and a non-empty field must parse or its name is reported.
        if (hourInput != "" && hourInput.ParseAsTimeSpan() is null) return nowInvalid("hh:mm:ss");
        if (weeksInput != "" && !int.TryParse(weeksInput, out _)) return nowInvalid("Weeks");
        if (daysInput != "" && !int.TryParse(daysInput, out _)) return nowInvalid("Days");

        var settings = readSettings();

        // All fields empty or zero give a null period; for example, "0" weeks and "" days.
        if (settings.RelativeTime is null) return (false, "Relative Time cannot be Zero");

        var (weeks, days, hours) = settings.RelativeTime.Value.Split();

        var segments = new List<string>();

        // Weeks and days are listed when non-zero, and the hour, minute and second parts only when
        // positive; the parts are then joined with "and".
        if(weeks != 0) segments.Add($"{weeks}w");
        if(days != 0) segments.Add($"{days}d");

        if(hours is not null)
        {
            var time = hours.Value;

            void addSegment(int value, string suffix)
            {
                if (value > 0) segments.Add($"{value}{suffix}");
            }

            addSegment(time.Hours, "h");
            addSegment(time.Minutes, "m");
            addSegment(time.Seconds, "s");
        }

        return (true, MultiLineText.Create(">> " + segments.FriendlyEnum("and")));
    }


    /// <summary>
    /// Re-displays the held drop-off, which first flushes the pending edit through currentEdit and
    /// then reloads any stored edit for it.
    /// </summary>
    public async void FlashSucces()
    {
        if (maybeDropOff)
            DisplayDropOff(maybeDropOff);
    }


    public void DisplayDropOff(DRANOVEXDropOff dropOff) => displayDropOff(dropOff, true);

    private void displayDropOff(DRANOVEXDropOff dropOff, bool saveCurrentEdits)
    {
        // The previous drop-off's edit must be stored before maybeDropOff and currentEdit are
        // replaced, because the pending action captured that drop-off.
        if (saveCurrentEdits)
            currentEdit.Dispose();

        maybeDropOff.Value = dropOff;
        var hasSettings = userEdited.TryGetValue(dropOff, out var settings);
        
        // A stored edit takes precedence over the drop-off's own settings and also becomes the new
        // baseline, so it then reads as the current configuration.
        if (!hasSettings) settings = dropOff.UserSettings;

        currentEdit = displaySettings(settings!, dropOff);
    }

    private DropOffUserSettings readSettings()
    {
        var context = settings.OnRelative;
        // Text that is not a whole number counts as zero.
        Func<ITextBox, int> toInt = (tb) => int.TryParse(tb.Caption, out var value) && value != 0 ? value : 0;
       
        var weeks = toInt(context.Weeks);
        var days  = toInt(context.Days);
        var hours = context.Hours.ParseAsTimeSpan();
        // For example, 1 week, 2 days and "03:00:00" give 9 days and 3 hours.
        var time  = TimeSpan.FromDays((weeks * 7) + days) + (hours ?? TimeSpan.Zero);

        // A total of zero or less gives null, which validateRelative reports as zero.
        TimeSpan? relative = (time.TotalSeconds > 0) ? (TimeSpan.FromDays((weeks * 7) + days) + (hours ?? TimeSpan.Zero)) : null;

        // Both times are read whatever the mode. Without a parsable date the time field is ignored
        // and AbsoluteTime stays null.
        DateTime? absolute = settings.OnAbsolute.Date.ParseAsDate();
        if (absolute is not null)
        {
            var timeOfDay = settings.OnAbsolute.Time.ParseAsTimeSpan();
            if (timeOfDay is not null) absolute = absolute.Value.AddTicks(timeOfDay.Value.Ticks);
        }

        return new DropOffUserSettings
        {
            Mode = currentMode.Value,
            AbsoluteTime = absolute,
            RelativeTime = relative
        };
    }

    (bool hasChanged, DropOffUserSettings settings) readAndCompareSettings()
    {
        var settings = readSettings();
        var hasChanged = !settings.IsEqual(originalSettings);
        return (hasChanged, settings);
    }

    private void displaySettings(DropOffUserSettings settings)
    {
        // The baseline is set before the fields change, so validation raised by those changes
        // compares against the new settings.
        originalSettings = settings;

        this.settings.OnAbsolute.Date.Caption = settings.AbsoluteTime?.ToString("dd.MM.yyyy");
        this.settings.OnAbsolute.Time.Caption = settings.AbsoluteTime?.ToString("HH:mm:ss");

        // Zero weeks or days show as empty fields, which readSettings reads back as zero.
        var (weeks, days, hours) = settings.RelativeTime.Split();
        this.settings.OnRelative.Weeks.Caption = weeks != 0 ? $"{weeks}" : "";
        this.settings.OnRelative.Days.Caption  = days != 0  ? $"{days}"  : "";
        this.settings.OnRelative.Hours.Caption = hours?.ToString(@"hh\:mm\:ss") ?? ""; 

        // The mode is set last, so validation raised by a mode change sees the filled fields.
        currentMode.Value = settings.Mode;
    }

    private IDisposable displaySettings(DropOffUserSettings settings, DRANOVEXDropOff dropOff)
    {
        displaySettings(settings);

        // The returned action captures dropOff, so whenever it is disposed the edit is stored
        // under this drop-off.
        return Disposables.Do(() =>
        {
            var(isChanged, newSettings) = readAndCompareSettings();

            if(isChanged)
                userEdited.AddOrReplace(dropOff, newSettings);
        });
    }

    private void infoRestore(IFlowPanel controls, DRANOVEXDropOff dropOff)
    {
        controls.AddText("Changes have been made.")
            .AddLinkLabel("Clear inputs", () =>
            {
                userEdited.Remove(dropOff);
                // Edits are not stored first, otherwise the entry just removed would be written
                // back before the reload.
                displayDropOff(dropOff, saveCurrentEdits: false);
            });
    }
}
