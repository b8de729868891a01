/*
 * Queries WMI for Plug and Play entities and signed drivers, and maps each returned object onto a
 * plain object with string fields. The constructor builds both searchers once. SearchDevices and
 * SearchDrivers hand one of them to the lazy search iterator, which runs the query when
 * enumerated, skips objects the prefilter rejects, and calls set. set copies each WMI property
 * whose name matches a public field and whose value is a string. Property reads go through
 * ManagmentObjectExtensions, which turns missing or non-string values into null, so those fields
 * stay unset.
 */
using System.Management;
using NorleRo.Reflexion;

namespace IxdaVel.HelperTypes;

public class SystemManagementChangedEventFixer
{ 
}

public sealed class SystemManagement
{
    public class Item
    {

    }

    /// <summary>
    /// Field names must match WMI property names exactly, because set matches them by name.
    /// </summary>
    public class Device : Item
    {
        public string? Caption;
        public string? DeviceID;
        public string? HardwareID;
        public string? Manufacturer;
        public string? Description;
        public string? ClassGuid;
        public string? CreationClassName;
        public string? ErrorDescription ;
        public string? Name ;
        public string? PNPClass ;
        public string? PNPDeviceID ;
        public string? Service;
        public string? Status;
        public string? SystemCreationClassName ;
        public string? SystemName ;

        /// <summary>
        /// Null fields print as empty text, so a device with neither field set prints a single
        /// space.
        /// </summary>
        public override string? ToString()
        {
            return Caption + " " + DeviceID;
        }
    }

    public class Driver : Item
    {
        public string? Description;
        public string? CompatID;
        public string? DeviceName;
        public string? HardWareID;
        public string? InfName ;
        public string? DeviceClass ;
        public string? DeviceID ;
        public string? DevLoader ;
        public string? DriverDate ;
        public string? DriverName ;
        public string? DriverVersion ;
        public string? FriendlyName ;
        public string? InstallDate ;
        public string? IsSigned ;
        public string? Location ;
        public string? Manufacturer ;
        public string? Name ;
        public string? PDO ;
        public string? DriverProviderName ;
        public string? Signer ;
        public string? Started ;
        public string? StartMode ;
        public string? Status ;
        public string? SystemCreationClassName ;
        public string? SystemName ;
        public string? ClassGuid ;

        public override string ToString()
        {
            return $"{FriendlyName} {HardWareID} {InfName}";
        }

    }

    /// <summary>
    /// Both stay null when the platform throws PlatformNotSupportedException, and search then ends
    /// at once.
    /// </summary>
    private readonly ManagementObjectSearcher? pnpSearcher, driverSearcher;

    /// <summary>
    /// Where WMI cannot be had (no .NET Framework WMI helper, as under Wine), both searchers stay
    /// null and the searches find nothing.
    /// </summary>
    public SystemManagement()
    {
        // Only failures whose base exception is PlatformNotSupportedException are swallowed here;
        // any other exception leaves the constructor.
        try
        {
            pnpSearcher = new ManagementObjectSearcher("SELECT * FROM Win32_PnPEntity");
            driverSearcher = new ManagementObjectSearcher("Root\\CIMv2", "SELECT * FROM Win32_PnPSignedDriver");
        }
        catch (Exception e) when (e.GetBaseException() is PlatformNotSupportedException) { }
    }

    public IEnumerable<Device> SearchDevices(Predicate<ManagementBaseObject>? prefilter = null) => search<Device>(pnpSearcher, prefilter);
    public IEnumerable<Driver> SearchDrivers(Predicate<ManagementBaseObject>? prefilter = null) => search<Driver>(driverSearcher, prefilter);

    /// <summary>
    /// This is an iterator, so the query runs only when the result is enumerated, and it runs again
    /// on each new enumeration.
    /// </summary>
    private IEnumerable<TItem> search<TItem>(ManagementObjectSearcher? searcher, Predicate<ManagementBaseObject>? prefilter = null) where TItem : Item, new()
    {
        if (searcher is null) yield break;
        prefilter ??= (_)=>true;
        ManagementObjectCollection items;
        // An InvalidCastException from the query ends the search with no results instead of
        // throwing.
        try { items = searcher.Get();
        }
        catch(InvalidCastException) { yield break; }


        foreach (var item in items)
        {
            if(prefilter(item))
            yield return set<TItem>(item);
        }
    }

    /// <summary>
    /// Each field starts null and gets a value only when the object has a matching string property.
    /// </summary>
    private TEntity set<TEntity>(ManagementBaseObject mbo) where TEntity : Item, new()
    {
        var item = new TEntity();
        foreach (var prop in item.GetType().GetPublicFields())
        {
            if (mbo.HasKey(prop.Name, out var res))
            {
                prop.SetValue(item, res);
            }
        }
        return item;
    }

}
internal static class ManagmentObjectExtensions
{
    /// <summary>
    /// The indexer throws for a property the object lacks. The catch turns that into null.
    /// </summary>
    public static string? ReadKey(this ManagementBaseObject item, string key)
    {
        try
        {
            var value = item[key];

            // Non-string values, such as numbers or arrays, also come back as null.
            return value is string str ? str : null;
        }
        catch { return null; }
    }
    public static bool HasKey(this ManagementBaseObject item, string key, out string? value)
    {
        value = item.ReadKey(key);
        return value != null;
    }
}
