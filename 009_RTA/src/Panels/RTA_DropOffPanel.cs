/*
 * Lays out a drop-off view: a header strip with a read button and device selector above a tab
 * control that switches between a "No Config Loaded" page and the embedded settings panel. The
 * constructor builds the designer layout, wraps the header controls into the Connect context and
 * exposes ShowConfig as two actions that select a page through one tab virtualizer.
 */
using System.Drawing;
using System.Windows.Forms;
using DevUI.WinForms;
using DevUI.GUI_ControlTypes;

namespace RTA.Panels
{
	public partial class RTA_DropOffPanel : UserControl, IDropOffPanel
	{
		#region Constructor and fields

		public IDropOffPanel._connect Connect { get; }
		public IDropOffPanel._display ShowConfig { get; }
		public IDropOffSettingsPanel Settings => rta_settingspanel;

		public RTA_DropOffPanel()
		{
			// Must run first, because the following lines read designer fields that stay null
			// until it returns.
			InitializeComponent();

			//connect context
			Connect = new IDropOffPanel._connect(rta_deviceSelectRead, btn_Read.AsInterface());

			//display on config
			TabControlVirtualizer tabVirtualizer = tabControl_display.Virtualize(panTabControl);
			// The first action shows the no-config page and the second the settings page.
			ShowConfig = new IDropOffPanel._display(() => tabVirtualizer.SelectTab(onNoConfig), () => tabVirtualizer.SelectTab(tabOnConfig));

			//Color dressing
			pan_ConnectBorder.BackColor = AppColors.SynenexBlueDark;
			pan_Connect.BackColor = SystemColors.Window;
		}
		#endregion

		#region Dispose
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Design Fields

		private TableLayoutPanel tableLayoutPanel1;
		private Panel panTabControl;
		private TabControl tabControl_display;
		private TabPage onNoConfig;
		private TabPage tabOnConfig;
		private RTA_DropOffSettingsPanel rta_settingspanel;
		private Panel pan_NoConfig;
		private Label label1;
		private Panel pan_ConnectBorder;
		private Panel pan_Connect;
		private Button btn_Read;
		private DropOffSelectPanel rta_deviceSelectRead;
		#endregion
	}
}
