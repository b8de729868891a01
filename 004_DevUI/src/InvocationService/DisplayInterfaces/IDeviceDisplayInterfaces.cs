/*
 * Display contracts built on IDeviceDisplay, so each one can also clear its data: a device with a
 * configuration, a parameter preset, telemetry, or a device's data content.
 */
using DevUI.Formating;
using DevUI.Interfaces;
using DallaDex.Communication;
using DallaDex.Communication.Data;
using LanmeDex;
using LanmeDex.Data;

namespace DevUI.InvocationService.DisplayInterfaces;

public interface IDeviceDisplay<TConfig>: IDeviceDisplay
{
    void Display(DRANOVEXDevice device, TConfig Configuration);
}

public interface IPresetDisplay: IDeviceDisplay
{
    void DisplayPreset(ParameterPreset preset);
}

public interface ITelemetryDisplay: IDeviceDisplay
{
    void Display(DeviceTelemetry telemetry);
}

public interface IDataAmountDisplay: IDeviceDisplay
{
    void Display(DRANOVEXDevice device, DeviceDataContent content);
}
