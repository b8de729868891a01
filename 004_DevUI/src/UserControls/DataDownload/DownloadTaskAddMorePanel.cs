/*
 * Holds an Add button and an Add All button and exposes them as IButton wrappers, so callers react
 * to them without handling WinForms buttons.
 */
using DevUI.WinForms;
using static DevUI.WinForms.ControlBehaviourFactory;
namespace DevUI.UserControls.DataDownload
{
    public class DownloadTaskAddMorePanel : UserControl
    {
        private System.ComponentModel.IContainer components;
        private Button btn_add;
        private Button btn_AddAll;

        public IButton AddOneButton { get; }
        public IButton AddAllButton { get; }
        public DownloadTaskAddMorePanel()
        {
            InitializeComponent();
            // Wrapped after InitializeComponent, which creates both buttons.
            AddOneButton = btn_add.AsInterface();
            AddAllButton = btn_AddAll.AsInterface();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            btn_add = new Button();
            btn_AddAll = new Button();
            SuspendLayout();
            // 
            // btn_add
            // 
            btn_add.Location = new Point(3, 3);
            btn_add.Name = "btn_add";
            btn_add.Size = new Size(117, 35);
            btn_add.TabIndex = 0;
            btn_add.Text = "Add";
            btn_add.UseVisualStyleBackColor = true;
            // 
            // btn_AddAll
            // 
            btn_AddAll.Location = new Point(126, 3);
            btn_AddAll.Name = "btn_AddAll";
            btn_AddAll.Size = new Size(117, 35);
            btn_AddAll.TabIndex = 0;
            btn_AddAll.Text = "Add All";
            btn_AddAll.UseVisualStyleBackColor = true;
            // 
            // DownloadTaskAddMorePanel
            // 
            AutoScaleDimensions = new SizeF(10F, 25F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(btn_AddAll);
            Controls.Add(btn_add);
            Name = "DownloadTaskAddMorePanel";
            Size = new Size(250, 43);
            ResumeLayout(false);
        }
    }
}
