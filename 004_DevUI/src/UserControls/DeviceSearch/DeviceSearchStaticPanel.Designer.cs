using System.ComponentModel;
using System.Windows.Forms;

namespace DevUI.UserControls.DeviceSearch
{
    partial class DeviceSearchStaticPanel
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
            panel2 = new Panel();
            lab_foundScope = new Label();
            btn_Search = new Button();
            lab_SearchTitle = new Label();
            panel2.SuspendLayout();
            SuspendLayout();
            // 
            // panel2
            // 
            panel2.Controls.Add(lab_foundScope);
            panel2.Controls.Add(btn_Search);
            panel2.Controls.Add(lab_SearchTitle);
            panel2.Dock = DockStyle.Fill;
            panel2.Location = new System.Drawing.Point(0, 0);
            panel2.Name = "panel2";
            panel2.Size = new System.Drawing.Size(766, 101);
            panel2.TabIndex = 4;
            // 
            // lab_foundScope
            // 
            lab_foundScope.AutoSize = true;
            lab_foundScope.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            lab_foundScope.Location = new System.Drawing.Point(169, 16);
            lab_foundScope.Name = "lab_foundScope";
            lab_foundScope.Size = new System.Drawing.Size(211, 28);
            lab_foundScope.TabIndex = 22;
            lab_foundScope.Text = "<< Some Run Cam >>";
            // 
            // btn_Search
            // 
            btn_Search.Location = new System.Drawing.Point(538, 13);
            btn_Search.Name = "btn_Search";
            btn_Search.Size = new System.Drawing.Size(216, 44);
            btn_Search.TabIndex = 20;
            btn_Search.Text = "Device Search";
            btn_Search.UseVisualStyleBackColor = true;
            // 
            // lab_SearchTitle
            // 
            lab_SearchTitle.AutoSize = true;
            lab_SearchTitle.Font = new System.Drawing.Font("Segoe UI Semibold", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            lab_SearchTitle.Location = new System.Drawing.Point(9, 13);
            lab_SearchTitle.Name = "lab_SearchTitle";
            lab_SearchTitle.Size = new System.Drawing.Size(103, 32);
            lab_SearchTitle.TabIndex = 18;
            lab_SearchTitle.Text = "Target : ";
            // 
            // DeviceSearchStaticPanel
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(10F, 25F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(panel2);
            Name = "DeviceSearchStaticPanel";
            Size = new System.Drawing.Size(766, 101);
            panel2.ResumeLayout(false);
            panel2.PerformLayout();
            ResumeLayout(false);
        }

        #endregion
        private Panel panel2;
        private Label lab_foundScope;
        private Button btn_Search;
        private Label lab_SearchTitle;
    }
}
