/*
 * A fixed snapshot of the window size, device panel width and display resolution.
 */
using System.Drawing;

namespace RTA.Behaviour;

public record AppWindowSize(Size WindowSize, int DevicePanelWidth, DevUI.Formating.Resolution Resolution);
