/*
 * Collects what a form asks for while it is being built. FormCreationOptions records hotkeys into
 * a shared FormCreationResults and hands out a logger delegate and a device-search value through
 * out parameters. HotKey pairs a key predicate with a callback, with overloads that accept a
 * callback that ignores the key. DeviceSearchResult describes a search either for any device of a
 * type or for one specific device.
 */
using LanmeDex;
using NorleRo.Logging;
using NorleRo.Reactive;
using NorleRo.Types;

namespace DevUI.Forms.FormBaseConstructors;

public class FormCreationResults
{
    internal List<HotKey> Hotkeys = new List<HotKey>();
}

public static class FormCreationOptionExtensions
{
    public static void AddHotkey(this FormCreationOptions self, Predicate<Keys> listener, Action callBack)
      => self.AddHotkey(listener, _ => callBack.Invoke());
}

public class FormCreationOptions
{
    /// <summary>
    /// The results object passed in receives every hotkey added here, so the caller holding it sees
    /// them.
    /// </summary>
    private readonly FormCreationResults results;

    public FormCreationOptions(FormCreationResults results)
    {
        this.results = results;
    }
    #region User Input Methods

    public void AddHotkey(Predicate<Keys> listener, Action<Keys> callBack)
    {
        results.Hotkeys.Add(new HotKey(listener, callBack));
    }

    #endregion User Input Methods

    /// <summary>
    /// This method allows the logging of mission specific or current events.
    /// </summary>
    /// <param name="logger">A delegate that can be treated as an item that listens for events</param>

    public void LoggedProcessing(out Action<LogItem> logger)
    {
        EventLogger logDisplay = new EventLogger();
        logger = logDisplay.LogEvent;
        var compositeLogger = new EventLoggerComposite
                {
            logDisplay
        };
    }

    public void PopUpProcessing()
    {

    }

    public void DeviceSearch(out ICanChange<DeviceSearchResult> results)
    {
        // Starts as a non-specific search for an undefined identifier, which IsValid accepts.
        results = new Changable<DeviceSearchResult>(new DeviceSearchResult(false, DeviceIdentifier.UNDEFINED));
    }
}

public record PredicateCallBack<TValue>(Predicate<TValue> Predicate, Action<TValue> Callback)
{
    public PredicateCallBack(Predicate<TValue> predicate, Action callback) : this(predicate, _ => callback.Invoke()) { }
}

public record HotKey : PredicateCallBack<Keys>
{
    public HotKey(Predicate<Keys> Predicate, Action<Keys> Callback) : base(Predicate, Callback) { }
    public HotKey(Predicate<Keys> predicate, Action callback) : base(predicate, callback) { }
}



public class DeviceSearchResult
{
    private readonly bool isSpecific;

    /// <summary>
    /// A non-specific search is always valid; a specific one only once the identifier is a concrete
    /// DRANOVEXDevice.
    /// </summary>
    public bool IsValid => !isSpecific || (isSpecific && Device is DRANOVEXDevice);
    public IDeviceIdentifier Device { get; }

    public DeviceSearchResult(bool isSpecific, IDeviceIdentifier identifier)
    {
        this.isSpecific = isSpecific;
        Device = identifier;
    }

    public void Clear()
    {

    }

    /// <summary>
    /// A non-specific search names the device type. A specific one shows the device ID and PCB once
    /// it holds a concrete device, and otherwise prompts for that type.
    /// </summary>
    public override string ToString()
    {
        if(!isSpecific)
            return $"Any {Device.DeviceType.FriendlyName()} Device";

        if(Device is DRANOVEXDevice device)
            return $"[{device.DeviceID}] {device.SoftwareID.PCB}";

        return "Search a " + Device.DeviceType.FriendlyName();
    }
}
