/*
 * A serializable settings record with the window size, the device panel width and the resolution,
 * stored as an int. The defaults are 850×870, 464 and 1. IsDefault ignores Resolution, so a
 * settings file that differs only in resolution still counts as empty.
 */
using DallaDex.FileIO;

using DevUI.Formating;

namespace RTA.Behaviour;

[Serializable]
public class SerializableAppSettings : SerializableContent
{
	public (int width, int height) WindowSize = (850, 870);
	public int PanelWidth = 464;
	public int Resolution = 1;

	public bool IsDefault => WindowSize is (850, 870) && PanelWidth == 464;

	public AppWindowSize GetWindowSize() =>
		new AppWindowSize
		(
			new( WindowSize.width, WindowSize.height ),
            PanelWidth,
			(DevUI.Formating.Resolution)Resolution
		);

	public void SetWindowSize(AppWindowSize window)
	{
        WindowSize.width = window.WindowSize.Width;
        WindowSize.height = window.WindowSize.Height;
        PanelWidth = window.DevicePanelWidth;
		Resolution = (int)window.Resolution;
    }
}
