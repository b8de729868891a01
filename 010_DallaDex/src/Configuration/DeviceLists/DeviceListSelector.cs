/*
 * Live views over the global device list from ContentLibrary. Select keeps devices that match an
 * optional predicate and are of a given subtype; Where keeps devices that match a predicate;
 * Single holds one matching defined device. Each view subscribes to the source in its constructor
 * and recomputes its content on every emission. Select and Where tie their subscription to
 * themselves through DisposeWith.
 */
using LanmeDex;
using NorleRo.CleanUp;
using NorleRo.Linq;
using NorleRo.Reactive;
using NorleRo.Types;
namespace DallaDex.Configuration.DeviceLists;

internal static class DeviceListSelector
{
    static IDeviceList<DRANOVEXDevice> SourceList => ContentLibrary.DeviceList;


    public class Select<TOther>
        : DeviceList<TOther>
        where TOther : DRANOVEXDevice
    {
        public Select(Predicate<DRANOVEXDevice>? filter = null)
        {
            // A null filter becomes one that accepts every device.
            filter = filter ?? ((_) => true);

            SourceList
                .Subscribe((devices) =>
                {
                    var selection = devices
                        .WherePredicate(filter)
                        .SelectType<TOther>();

                    int _ = selection.Count();

                    // Replaces the list's contents with the current selection on each source
                    // update.
                    UpdateSource(selection);
                }, ".ctor")
                .DisposeWith(this);
        }
    }

    public class Where : DeviceList<DRANOVEXDevice>
    {
        public Where(Predicate<DRANOVEXDevice> clause)
        {
            SourceList
                .Subscribe((devices) =>
                {
                    var selection = devices.WherePredicate(clause);

                    UpdateSource(selection);
                }, ".ctor")
                .DisposeWith(this);
        }
    }

    public class Single<TOther> : Voidable<TOther>, IDisposable
        where TOther : DRANOVEXDevice
    {
        public Single(Predicate<DRANOVEXDevice>? filter = null)
        {
            filter = filter ?? ((_) => true);


            SourceList
                .Subscribe((devices) =>
                {
                    var selection = SourceList
                        .WherePredicate(filter)
                        .Where(dev => !dev.IsUndefined())
                        .SelectType<TOther>();

                    //NO VALID DATA AVAILABLE
                    if (selection.Empty())
                    {
                        Clear();
                        return;
                    }

                    if (HasValue)
                    {
                        selection.ContainsID(Value.Value, out TOther contained);
                    }

                    // The first match is set on every update, so the held device follows the
                    // source order.
                    Set(selection.First());

                }, ".ctor");
        }

        public void Dispose()
        {
        }

    }

}
