using Manina.Windows.Forms;

namespace RTA.Panels
{
    partial class RTA_DropOffSettingsPanel
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tabControl1 = new Manina.Windows.Forms.TabControl();
            this.tab_Config = new Manina.Windows.Forms.Tab();
            this.tab_Info = new Manina.Windows.Forms.Tab();
            this.tabData = new Manina.Windows.Forms.Tab();
            this.pan_grid = new System.Windows.Forms.Panel();
            this.grid_Data = new DevUI.GUI_Elements.GridView(this.components);
            this.rta_configPanel = new RTA_DropOffConfigurationPanel();
            this.infoFilePanel = new ReleaseTransmitterApp.UseCases.InfoFilePanel();
            this.tabControl1.SuspendLayout();
            this.tab_Config.SuspendLayout();
            this.tab_Info.SuspendLayout();
            this.tabData.SuspendLayout();
            this.pan_grid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grid_Data)).BeginInit();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tab_Config);
            this.tabControl1.Controls.Add(this.tab_Info);
            this.tabControl1.Controls.Add(this.tabData);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Font = new System.Drawing.Font("Segoe UI Light", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(911, 1021);
            this.tabControl1.TabIndex = 0;
            this.tabControl1.TabPadding = new System.Windows.Forms.Padding(15, 4, 15, 4);
            this.tabControl1.Tabs.Add(this.tab_Config);
            this.tabControl1.Tabs.Add(this.tab_Info);
            this.tabControl1.Tabs.Add(this.tabData);
            // 
            // tab_Config
            // 
            this.tab_Config.Controls.Add(this.rta_configPanel);
            this.tab_Config.Location = new System.Drawing.Point(1, 33);
            this.tab_Config.Name = "tab_Config";
            this.tab_Config.Size = new System.Drawing.Size(909, 987);
            this.tab_Config.Text = "Configuration";
            // 
            // tab_Info
            // 
            this.tab_Info.Controls.Add(this.infoFilePanel);
            this.tab_Info.Location = new System.Drawing.Point(1, 33);
            this.tab_Info.Name = "tab_Info";
            this.tab_Info.Size = new System.Drawing.Size(909, 987);
            this.tab_Info.Text = "Info File";
            // 
            // tabData
            // 
            this.tabData.Controls.Add(this.pan_grid);
            this.tabData.Location = new System.Drawing.Point(0, 0);
            this.tabData.Name = "tabData";
            this.tabData.Size = new System.Drawing.Size(0, 0);
            this.tabData.Text = "Drop Off Fire Log";
            // 
            // pan_grid
            // 
            this.pan_grid.Controls.Add(this.grid_Data);
            this.pan_grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pan_grid.Location = new System.Drawing.Point(0, 0);
            this.pan_grid.Name = "pan_grid";
            this.pan_grid.Size = new System.Drawing.Size(0, 0);
            this.pan_grid.TabIndex = 0;
            // 
            // grid_Data
            // 
            this.grid_Data.BackgroundColor = System.Drawing.SystemColors.Window;
            this.grid_Data.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grid_Data.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grid_Data.Location = new System.Drawing.Point(0, 0);
            this.grid_Data.Name = "grid_Data";
            this.grid_Data.RowHeadersVisible = false;
            this.grid_Data.RowHeadersWidth = 62;
            this.grid_Data.RowTemplate.Height = 33;
            this.grid_Data.Size = new System.Drawing.Size(0, 0);
            this.grid_Data.TabIndex = 0;
            // 
            // rta_configPanel
            // 
            this.rta_configPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rta_configPanel.Location = new System.Drawing.Point(0, 0);
            this.rta_configPanel.Margin = new System.Windows.Forms.Padding(0);
            this.rta_configPanel.Name = "rta_configPanel";
            this.rta_configPanel.Padding = new System.Windows.Forms.Padding(5, 10, 10, 10);
            this.rta_configPanel.Size = new System.Drawing.Size(909, 987);
            this.rta_configPanel.TabIndex = 0;
            // 
            // infoFilePanel
            // 
            this.infoFilePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.infoFilePanel.Location = new System.Drawing.Point(0, 0);
            this.infoFilePanel.Name = "infoFilePanel";
            this.infoFilePanel.Size = new System.Drawing.Size(909, 987);
            this.infoFilePanel.TabIndex = 0;
            // 
            // RTA_DropOffSettingsPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControl1);
            this.Name = "RTA_DropOffSettingsPanel";
            this.Size = new System.Drawing.Size(911, 1021);
            this.tabControl1.ResumeLayout(false);
            this.tab_Config.ResumeLayout(false);
            this.tab_Info.ResumeLayout(false);
            this.tabData.ResumeLayout(false);
            this.pan_grid.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grid_Data)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
