/*
 * Builds a connection panel and its controller for a ConnectType. CreateConnectPanel selects one
 * private factory through a switch. Each factory creates the panel and the controller, then ties a
 * view to them that binds the two. The ALL variant combines USB, RF and BLE controllers in a
 * composite behind a single ConnectPanel.
 */
using DevUI.Controllers;
using DevUI.UserControls;
using DevUI.UserControls.ConnectedDevices;
using NorleRo.Classes;
using NorleRo.CleanUp;

namespace DevUI.GUI_Elements.ConnectivityPanels;

public class ConnectPanels
{
    /// <summary>
    /// The delegate lets the switch choose among method groups that share one signature.
    /// </summary>
    private delegate (Control, IConnectController) connectPanelFactory(ConnectPanelArguments arguments);

    public static (Control panel, IConnectController controller) CreateConnectPanel(
        ConnectPanelArguments arguments,
        ConnectType type)
    {
        var panels = new ConnectPanels();
        // HHT goes to the terminal panel. Any value without its own arm, as well as ALL, builds
        // the combined panel.
        connectPanelFactory fac = type switch
        {
            ConnectType.RF => panels.RFConnectPanel,
            ConnectType.BLE => panels.BLEConnectPanel,
            ConnectType.USB => panels.USBConnectPanel,
            ConnectType.ALL => panels.AllConnectPanel,
            ConnectType.HHT => panels.HTTConnectPanel,
            _ => panels.AllConnectPanel
        };

        return fac(arguments);
    }

    private (Control panel, IConnectController controller) USBConnectPanel(ConnectPanelArguments arguments)
    {
        // The USB factory ignores arguments, and so does the terminal factory.
        var comp = new USBConnectController();
        var conPan = new USBConnectPanel();
        // The view is registered on the controller, so it lives as long as the controller.
        comp.AddDisposable(new USBConnectPanelView(conPan, comp));
        return (conPan, comp);
    }

    private (Control panel, IConnectController controller) RFConnectPanel(ConnectPanelArguments arguments)
    {
        var conPan = new RFConnectPanel();
        var comp = new ConnectRFController(arguments.Comm);
        // Here the view lives as long as arguments.Scope, not the controller. The returned
        // reference is discarded because the view only needs to stay bound.
        _ = new RFConnectPanelView(conPan, comp).DisposeWith(arguments.Scope);

        return (conPan, comp);
    }

    private (Control panel, IConnectController controller) BLEConnectPanel(ConnectPanelArguments arguments)
    {
        var conPan = new BLEConnectPanel();
        var comp = new ConnectBluetoothController(arguments.Comm);
        comp.AddDisposable(new BLEConnectPanelView(conPan, comp));
        return (conPan, comp);
    }

    private (Control panel, IConnectController controller) HTTConnectPanel(ConnectPanelArguments arguments)
    {
        var conPan = new HTTConectPanel();
        var comp = new TerminalConnectController();
        comp.AddDisposable(new TerminalConnectPanelView(conPan, comp));
        return (conPan, comp);
    }

    private (Control panel, IConnectController controller) AllConnectPanel(ConnectPanelArguments arguments)
    {
        var conPan = new ConnectPanel();

        var usb = new USBConnectController();
        var rf = new ConnectRFController(arguments.Comm);
        var ble = new ConnectBluetoothController(arguments.Comm);
        var composite = new ConnectControllerComposite
        {
            usb,
            rf,
            ble
        };
        // The composite owns all four views. ConnectPanelView receives composite.SelectCommType as
        // its callback, so choices made in the panel reach the composite.
        composite.AddDisposables(
            new USBConnectPanelView(conPan.USB, usb),
            new RFConnectPanelView(conPan.RF, rf),
            new BLEConnectPanelView(conPan.BLE, ble),
            new ConnectPanelView(conPan, composite.SelectCommType)
        );

        return (conPan, composite);
    }
}
