using IxdaVel.Driver.CommDispatcher;
using NorleRo;
using NorleRo.Types;
using IxdaVel.Driver.Externals;

namespace IxdaVel.Driver;

internal static class Dispatchers
{
    private static ICommDispatcher USBDispatcher = new ParallelDispatcher(new LibUSBDotNetAdapter());
    // HINT: Bluetooth is very slow on FTDI. Baud always on max and then low on android.
    private static ICommDispatcher FTDIDispatcher_RF = new ParallelDispatcher(new FTDIAdapter { BAUDRATE = 115200 });
    private static ICommDispatcher FTDIDispatcher_BLE = new ParallelDispatcher(new FTDIAdapter { BAUDRATE = 750000 });
    private static ICommDispatcher SerialDispatcher = new ParallelDispatcher(new SerialPortAdapter());

    public static ICommDispatcher GetDispatcher(HardwareIdentifier id)
    {
        // A device of comm type RF whose comm identifier is USB goes to the USB dispatcher, before
        // any of the checks below.
        if (id.CommIdentifier.CommType == CommType.USB && id.CommType == CommType.UHF)
            return USBDispatcher;

        if (id.CommType == CommType.FTDI)
        {
            if (id.DeviceType == DRANOVEXDeviceType.Bluetooth_Stick)     return FTDIDispatcher_BLE;
            if (id.DeviceType == DRANOVEXDeviceType.RF_ADAPTER) return FTDIDispatcher_RF;
            // FTDI devices must be either BLE or RFMagnet. Any other device type throws instead of
            // returning a Failable.
            throw new System.NotSupportedException($"{id.DeviceType}: not a valid FTDI Handle");
        }

        return id.CommType switch {
            CommType.USB        => USBDispatcher,
            CommType.UHF         => RF_Dispatcher,           // FTDI port for RF Anh/DG2.
            CommType.BLE        => BLE_Dispatcher,          // FTDI port for Android.
            CommType.SerialPort     => SerialDispatcher,        // Internal UART
            _                   => USBDispatcher
        };
    }

    // Unify the interface so that a Dispatcher can be used.
    private static ICommDispatcher BLE_Dispatcher = new BluetoothDispatcher(FTDIDispatcher_BLE);
    private static ICommDispatcher RF_Dispatcher  = new RFMagnetDispatcher(FTDIDispatcher_RF);
}
