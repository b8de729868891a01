using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevUI.UserControls.DeviceSearch
{
    partial class DeviceSearchComboPanel
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;


        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            label5 = new Label();
            lab_foundScope = new Label();
            btn_Search = new Button();
            cb_DoDeviceSearch = new CheckBox();
            label4 = new Label();
            comboDeviceType = new ComboBox();
            SuspendLayout();
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Font = new Font("Segoe UI Semibold", 10F, FontStyle.Bold, GraphicsUnit.Point);
            label5.Location = new Point(16, 87);
            label5.Name = "label5";
            label5.Size = new Size(100, 28);
            label5.TabIndex = 29;
            label5.Text = "Selected: ";
            // 
            // lab_foundScope
            // 
            lab_foundScope.AutoSize = true;
            lab_foundScope.Font = new Font("Segoe UI", 10F, FontStyle.Regular, GraphicsUnit.Point);
            lab_foundScope.Location = new Point(133, 88);
            lab_foundScope.Name = "lab_foundScope";
            lab_foundScope.Size = new Size(249, 28);
            lab_foundScope.TabIndex = 28;
            lab_foundScope.Text = "Write ID [Preset] to [Scope]";
            // 
            // btn_Search
            // 
            btn_Search.Location = new Point(493, 80);
            btn_Search.Name = "btn_Search";
            btn_Search.Size = new Size(176, 44);
            btn_Search.TabIndex = 25;
            btn_Search.Text = "Device Search";
            btn_Search.UseVisualStyleBackColor = true;
            // 
            // cb_DoDeviceSearch
            // 
            cb_DoDeviceSearch.AutoSize = true;
            cb_DoDeviceSearch.Checked = true;
            cb_DoDeviceSearch.CheckState = CheckState.Checked;
            cb_DoDeviceSearch.Location = new Point(138, 49);
            cb_DoDeviceSearch.Name = "cb_DoDeviceSearch";
            cb_DoDeviceSearch.Size = new Size(205, 29);
            cb_DoDeviceSearch.TabIndex = 27;
            cb_DoDeviceSearch.Text = "Only Specific Devices";
            cb_DoDeviceSearch.UseVisualStyleBackColor = true;
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new Point(16, 13);
            label4.Name = "label4";
            label4.Size = new Size(106, 25);
            label4.TabIndex = 26;
            label4.Text = "Device Type";
            // 
            // comboDeviceType
            // 
            comboDeviceType.DropDownStyle = ComboBoxStyle.DropDownList;
            comboDeviceType.FormattingEnabled = true;
            comboDeviceType.Location = new Point(138, 10);
            comboDeviceType.Name = "comboDeviceType";
            comboDeviceType.Size = new Size(260, 33);
            comboDeviceType.TabIndex = 24;
            // 
            // DeviceSearchComboPanel
            // 
            AutoScaleDimensions = new SizeF(10F, 25F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(label5);
            Controls.Add(lab_foundScope);
            Controls.Add(btn_Search);
            Controls.Add(cb_DoDeviceSearch);
            Controls.Add(label4);
            Controls.Add(comboDeviceType);
            Name = "DeviceSearchComboPanel";
            Size = new Size(689, 131);
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        private Label label5;
        private Label lab_foundScope;
        private Button btn_Search;
        private CheckBox cb_DoDeviceSearch;
        private Label label4;
        private ComboBox comboDeviceType;
    }
}
