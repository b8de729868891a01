using DevUI.Bindings;
using DevUI.Classes;
using DevUI.Formating;
using DevUI.GUI_Elements;
using DevUI.WinForms;
using System.Drawing;

namespace DevUI.UserControls.ReadData {
    public partial class DataBatchTreePanel {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel pan_Controls;
        private System.Windows.Forms.ToolTip tooltips;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.TextBox tb_Pivot;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lab_pivot;
        private System.Windows.Forms.Panel panel2;
        private Controls.BindableTreeView batchTreeView;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            components = new System.ComponentModel.Container();
            tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            pan_Controls = new System.Windows.Forms.Panel();
            tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            tb_Pivot = new System.Windows.Forms.TextBox();
            panel1 = new System.Windows.Forms.Panel();
            lab_pivot = new System.Windows.Forms.Label();
            panel2 = new System.Windows.Forms.Panel();
            batchTreeView = new Controls.BindableTreeView(components);
            tooltips = new System.Windows.Forms.ToolTip(components);
            tableLayoutPanel1.SuspendLayout();
            pan_Controls.SuspendLayout();
            tableLayoutPanel2.SuspendLayout();
            panel1.SuspendLayout();
            panel2.SuspendLayout();
            SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.ColumnCount = 1;
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanel1.Controls.Add(pan_Controls, 0, 1);
            tableLayoutPanel1.Controls.Add(panel2, 0, 0);
            tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 2;
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanel1.Size = new System.Drawing.Size(443, 761);
            tableLayoutPanel1.TabIndex = 0;
            // 
            // pan_Controls
            // 
            pan_Controls.Controls.Add(tableLayoutPanel2);
            pan_Controls.Dock = System.Windows.Forms.DockStyle.Bottom;
            pan_Controls.Location = new System.Drawing.Point(3, 712);
            pan_Controls.Name = "pan_Controls";
            pan_Controls.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            pan_Controls.Size = new System.Drawing.Size(437, 46);
            pan_Controls.TabIndex = 0;
            // 
            // tableLayoutPanel2
            // 
            tableLayoutPanel2.ColumnCount = 2;
            tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanel2.Controls.Add(tb_Pivot, 1, 0);
            tableLayoutPanel2.Controls.Add(panel1, 0, 0);
            tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            tableLayoutPanel2.Location = new System.Drawing.Point(0, 3);
            tableLayoutPanel2.Name = "tableLayoutPanel2";
            tableLayoutPanel2.RowCount = 1;
            tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanel2.Size = new System.Drawing.Size(437, 43);
            tableLayoutPanel2.TabIndex = 0;
            // 
            // tb_Pivot
            // 
            tb_Pivot.Dock = System.Windows.Forms.DockStyle.Fill;
            tb_Pivot.Font = new System.Drawing.Font("Segoe UI Semibold", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            tb_Pivot.Location = new System.Drawing.Point(126, 3);
            tb_Pivot.Name = "tb_Pivot";
            tb_Pivot.Size = new System.Drawing.Size(308, 34);
            tb_Pivot.TabIndex = 2;
            tb_Pivot.Text = "-5 10";
            tb_Pivot.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // panel1
            // 
            panel1.Controls.Add(lab_pivot);
            panel1.Dock = System.Windows.Forms.DockStyle.Left;
            panel1.Location = new System.Drawing.Point(3, 3);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(117, 37);
            panel1.TabIndex = 3;
            // 
            // lab_pivot
            // 
            lab_pivot.AutoSize = true;
            lab_pivot.Location = new System.Drawing.Point(9, 5);
            lab_pivot.Name = "lab_pivot";
            lab_pivot.Size = new System.Drawing.Size(88, 25);
            lab_pivot.TabIndex = 4;
            lab_pivot.Text = "Pivot Tree";
            // 
            // panel2
            // 
            panel2.Controls.Add(batchTreeView);
            panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            panel2.Location = new System.Drawing.Point(3, 3);
            panel2.Name = "panel2";
            panel2.Padding = new System.Windows.Forms.Padding(5);
            panel2.Size = new System.Drawing.Size(437, 703);
            panel2.TabIndex = 1;
            // 
            // batchTreeView
            // 
            batchTreeView.AutoRowHeight = true;
            batchTreeView.BackColor = System.Drawing.SystemColors.ControlLightLight;
            batchTreeView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            batchTreeView.DefaultToolTipProvider = null;
            batchTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            batchTreeView.DragDropMarkColor = System.Drawing.Color.Black;
            batchTreeView.FullRowSelect = true;
            batchTreeView.GridLineStyle = Aga.Controls.Tree.GridLineStyle.Horizontal;
            batchTreeView.HeaderHeight = 0;
            batchTreeView.HideSelection = true;
            batchTreeView.LineColor = System.Drawing.SystemColors.ControlDark;
            batchTreeView.Location = new System.Drawing.Point(5, 5);
            batchTreeView.MinimumSize = new System.Drawing.Size(0, 20);
            batchTreeView.Model = null;
            batchTreeView.Name = "batchTreeView";
            batchTreeView.SelectedNode = null;
            batchTreeView.Size = new System.Drawing.Size(427, 693);
            batchTreeView.TabIndex = 2;
            batchTreeView.Text = "bindableTreeView1";
            batchTreeView.UseColumns = true;
            // 
            // DataBatchTreePanel
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(10F, 25F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(tableLayoutPanel1);
            Name = "DataBatchTreePanel";
            Size = new System.Drawing.Size(443, 761);
            tableLayoutPanel1.ResumeLayout(false);
            pan_Controls.ResumeLayout(false);
            tableLayoutPanel2.ResumeLayout(false);
            tableLayoutPanel2.PerformLayout();
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            panel2.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion

    }
}
