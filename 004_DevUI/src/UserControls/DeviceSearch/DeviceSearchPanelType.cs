/*
 * Whether a device search panel has a static type or a selectable one.
 */
namespace DevUI.UserControls.DeviceSearch;

public enum DeviceSearchPanelType
{
    StaticType,
    TypeSelectable
}
