namespace DevUI.FormBuilders;

public static class WinformsConfig
{
	public static bool IsRunning { get; private set; }

	/// <summary>
	/// Configurate the WinForm environment once during first startup
	/// </summary>
	public static void Configurate()
	{
		// These calls must run before the first window is created, otherwise the text rendering
		// setting can throw.
		Application.EnableVisualStyles();
		Application.SetCompatibleTextRenderingDefault(false);
		Application.SetHighDpiMode(HighDpiMode.SystemAware);
		IsRunning = true;
	}
}
