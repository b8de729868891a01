/*
 * Lists the connection kinds RF, BLE, USB and HHT, plus ALL.
 */
namespace DevUI.GUI_Elements.ConnectivityPanels
{
    public enum ConnectType
    {
        RF, BLE, USB, HHT, ALL
    }
}
