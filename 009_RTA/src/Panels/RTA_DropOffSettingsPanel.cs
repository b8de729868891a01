/*
 * Hosts drop-off settings in a tab control with configuration, info file and data grid pages, and
 * exposes the three child controls through interface properties. The constructor builds the
 * layout, steps the selection through every tab once, then removes the data tab while DropOffData
 * still returns its grid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevUI.GUI_Elements;
using Manina.Windows.Forms;
using ReleaseTransmitterApp.UseCases;
using ReleaseTransmitterApp.UseCases.DropOffContext.Panels;
using TabControl = Manina.Windows.Forms.TabControl;

namespace RTA.Panels
{
	public partial class RTA_DropOffSettingsPanel : UserControl, IDropOffSettingsPanel
	{
		#region Constructor and fields

		public IGridView DropOffData => grid_Data;
		public IDropOffConfigPanel Config => rta_configPanel;
		public IInfoFilePanel Info => infoFilePanel;

		public RTA_DropOffSettingsPanel()
		{
			InitializeComponent();

			// Runs while all three tabs still exist, so tabData is selected once before its
			// removal.
			FixHandleCreation(tabControl1);

			tabControl1.Tabs.Remove(tabData);
		}

		private void FixHandleCreation(TabControl tabs)
		{
			if (tabs.Tabs.Count <= 1)
				return;
			// Saved and restored around the loop; with three tabs and index 0, selection goes 0,
			// 1, 2, then back to 0.
			int selectedIndex = tabControl1.SelectedIndex;
			for (int i = 0; i < tabs.Tabs.Count; ++i)
				tabControl1.SelectedIndex = i;
			tabControl1.SelectedIndex = selectedIndex;
		}

		#endregion

		#region Dispose

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}

		#endregion

		#region Design Fields

		private TabControl tabControl1;
		private Tab tab_Config;
		private Tab tab_Info;
		private Tab tabData;
		private Panel pan_grid;
		private GridView grid_Data;
		private RTA_DropOffConfigurationPanel rta_configPanel;
        private InfoFilePanel infoFilePanel;
        #endregion

    }
}
