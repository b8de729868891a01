/*
 * Shows one download task as one of three tab pages, for setup, progress and completion. The
 * constructor wraps the WinForms controls in interface objects, so outside code drives the
 * progress bar, labels, buttons and combo list through those. SwitchState stores the new state and
 * brings up the page named for it. Size changes reported by the tab wrapper are exposed to callers
 * and also applied to this control's own Size, and each progress change rewrites the percent
 * label.
 */
using DevUI.Controls;
using DevUI.GUI_ControlTypes;
using DevUI.WinForms;
using System.Drawing;

namespace DevUI.UserControls.DataDownload
{
    /// <summary>
    /// Undefined is the first member and so the default, which CurrentState holds until SwitchState
    /// is first called.
    /// </summary>
    public enum DownloadTaskState
    {
        Undefined,
        Setup,
        Progress,
        Completed
    }

    public class DataDownloadTaskPanel : UserControl, IDownloadTaskPanel, IStateMachine<DownloadTaskState>
    {
        #region controls

        private TabControlVirtualizer tabControl;
        private System.ComponentModel.IContainer components;
        private Panel pan_Controls;
        private TabControl tab_Modes;
        private TabPage onSetup;
        private TabPage onProgress;
        private Panel pan_Setup;
        private Label label1;
        private Button btn_X;
        private ComboBox cb_available;
        private TabPage onCompleted;
        private Panel panel2;
        private Label lab_Status;
        private Button btn_Abort;
        private TableLayoutPanel progressTableGrid;
        private Panel panel1;
        private Label lab_Progress;
        private ProgressBar progressBar;
        private Panel panel3;
        private Label lab_Percent;

        #endregion
        private void tab_Modes_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        public IProgressBar Progress { get; }
        public IButton DeleteButton { get; }
        public IObservable<Size> SizeHasChanged { get; }
        public ILabel ProgressLabel { get; }
        public ILabel StatusLabel { get; }
        public IButton ClearButton { get; }
        public IListBinding DataListBinding { get; }
        /// <summary>
        /// Only SwitchState sets this.
        /// </summary>
        public DownloadTaskState CurrentState { get; private set; }

        public DataDownloadTaskPanel()
        {
            InitializeComponent();
            // Must follow InitializeComponent, which creates tab_Modes and pan_Controls; before it
            // every control field is null.
            tabControl = tab_Modes.Virtualize(pan_Controls);
            DeleteButton = btn_X.AsInterface();
            Progress = progressBar.AsInterface();
            ProgressLabel = lab_Progress.AsInterface();
            StatusLabel = lab_Status.AsInterface();
            ClearButton = btn_Abort.AsInterface();
            DataListBinding = cb_available.AsInterface();
            SizeHasChanged = tabControl.SizeHasChanged;
            // The panel resizes itself to each size the wrapper reports.
            tabControl.SizeHasChanged.Subscribe(size=>Size = size);
            // A progress value of 42 sets the label to "42%".
            Progress.ProgressChanged.Subscribe(value => lab_Percent.Text=$"{value}%");
        }

        public void SwitchState(DownloadTaskState state)
        {
            CurrentState = state;
            // Undefined matches no case: the state is stored but the shown tab stays as it was.
            switch (state)
            {
                case DownloadTaskState.Setup:
                    // The string is the page's Name set in InitializeComponent; the two must stay
                    // equal.
                    tabControl.SelectTab("onSetup");
                    break;
                case DownloadTaskState.Progress:
                    tabControl.SelectTab("onProgress");
                    break;
                case DownloadTaskState.Completed:
                    tabControl.SelectTab("onCompleted");
                    break;
            }
        }

        private void DataDownloadTaskPanel_Load(object sender, EventArgs e)
        {

        }

        protected override void Dispose(bool disposing)
        {
            // components is never assigned here, so it stays null and only the base disposal runs.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            pan_Controls = new Panel();
            tab_Modes = new TabControl();
            onSetup = new TabPage();
            pan_Setup = new Panel();
            cb_available = new ComboBox();
            btn_X = new Button();
            label1 = new Label();
            onProgress = new TabPage();
            progressTableGrid = new TableLayoutPanel();
            panel1 = new Panel();
            lab_Progress = new Label();
            progressBar = new ProgressBar();
            panel3 = new Panel();
            lab_Percent = new Label();
            onCompleted = new TabPage();
            panel2 = new Panel();
            btn_Abort = new Button();
            lab_Status = new Label();
            pan_Controls.SuspendLayout();
            tab_Modes.SuspendLayout();
            onSetup.SuspendLayout();
            pan_Setup.SuspendLayout();
            onProgress.SuspendLayout();
            progressTableGrid.SuspendLayout();
            panel1.SuspendLayout();
            panel3.SuspendLayout();
            onCompleted.SuspendLayout();
            panel2.SuspendLayout();
            SuspendLayout();
            // 
            // pan_Controls
            // 
            pan_Controls.Controls.Add(tab_Modes);
            pan_Controls.Dock = DockStyle.Fill;
            pan_Controls.Location = new Point(0, 0);
            pan_Controls.Name = "pan_Controls";
            pan_Controls.Size = new Size(997, 120);
            pan_Controls.TabIndex = 0;
            // 
            // tab_Modes
            // 
            tab_Modes.Controls.Add(onSetup);
            tab_Modes.Controls.Add(onProgress);
            tab_Modes.Controls.Add(onCompleted);
            tab_Modes.Dock = DockStyle.Fill;
            tab_Modes.Location = new Point(0, 0);
            tab_Modes.Margin = new Padding(0);
            tab_Modes.Name = "tab_Modes";
            tab_Modes.SelectedIndex = 2;
            tab_Modes.Size = new Size(997, 120);
            tab_Modes.TabIndex = 0;
            tab_Modes.SelectedIndexChanged += tab_Modes_SelectedIndexChanged;
            // 
            // onSetup
            // 
            onSetup.Controls.Add(pan_Setup);
            onSetup.Location = new Point(4, 34);
            onSetup.Name = "onSetup";
            onSetup.Padding = new Padding(3);
            onSetup.Size = new Size(989, 82);
            onSetup.TabIndex = 0;
            onSetup.Text = "onSetup";
            onSetup.UseVisualStyleBackColor = true;
            // 
            // pan_Setup
            // 
            pan_Setup.Controls.Add(cb_available);
            pan_Setup.Controls.Add(btn_X);
            pan_Setup.Controls.Add(label1);
            pan_Setup.Dock = DockStyle.Top;
            pan_Setup.Location = new Point(3, 3);
            pan_Setup.Margin = new Padding(0);
            pan_Setup.Name = "pan_Setup";
            pan_Setup.Size = new Size(983, 47);
            pan_Setup.TabIndex = 0;
            // 
            // cb_available
            // 
            cb_available.DropDownStyle = ComboBoxStyle.DropDownList;
            cb_available.FormattingEnabled = true;
            cb_available.Location = new Point(109, 9);
            cb_available.Name = "cb_available";
            cb_available.Size = new Size(482, 33);
            cb_available.TabIndex = 3;
            // 
            // btn_X
            // 
            btn_X.Location = new Point(600, 9);
            btn_X.Margin = new Padding(3, 10, 3, 5);
            btn_X.Name = "btn_X";
            btn_X.Size = new Size(30, 33);
            btn_X.TabIndex = 2;
            btn_X.Text = "X";
            btn_X.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(9, 12);
            label1.Name = "label1";
            label1.Size = new Size(94, 25);
            label1.TabIndex = 1;
            label1.Text = "Download";
            // 
            // onProgress
            // 
            onProgress.Controls.Add(progressTableGrid);
            onProgress.Location = new Point(4, 34);
            onProgress.Name = "onProgress";
            onProgress.Padding = new Padding(3);
            onProgress.Size = new Size(989, 82);
            onProgress.TabIndex = 1;
            onProgress.Text = "onProgress";
            onProgress.UseVisualStyleBackColor = true;
            // 
            // progressTableGrid
            // 
            progressTableGrid.ColumnCount = 2;
            progressTableGrid.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            progressTableGrid.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 70F));
            progressTableGrid.Controls.Add(panel1, 0, 0);
            progressTableGrid.Controls.Add(panel3, 1, 0);
            progressTableGrid.Dock = DockStyle.Top;
            progressTableGrid.Location = new Point(3, 3);
            progressTableGrid.Name = "progressTableGrid";
            progressTableGrid.RowCount = 1;
            progressTableGrid.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            progressTableGrid.Size = new Size(983, 72);
            progressTableGrid.TabIndex = 1;
            // 
            // panel1
            // 
            panel1.Controls.Add(lab_Progress);
            panel1.Controls.Add(progressBar);
            panel1.Dock = DockStyle.Fill;
            panel1.Location = new Point(3, 3);
            panel1.Name = "panel1";
            panel1.Size = new Size(907, 66);
            panel1.TabIndex = 1;
            // 
            // lab_Progress
            // 
            lab_Progress.AutoSize = true;
            lab_Progress.Font = new Font("Segoe UI", 8F, FontStyle.Regular, GraphicsUnit.Point);
            lab_Progress.Location = new Point(0, 8);
            lab_Progress.Name = "lab_Progress";
            lab_Progress.Size = new Size(345, 21);
            lab_Progress.TabIndex = 2;
            lab_Progress.Text = "Currently Downloading: GPS Data (1430 Entries)";
            // 
            // progressBar
            // 
            progressBar.Dock = DockStyle.Bottom;
            progressBar.Location = new Point(0, 38);
            progressBar.Name = "progressBar";
            progressBar.Size = new Size(907, 28);
            progressBar.TabIndex = 0;
            // 
            // panel3
            // 
            panel3.Controls.Add(lab_Percent);
            panel3.Dock = DockStyle.Fill;
            panel3.Location = new Point(916, 3);
            panel3.Name = "panel3";
            panel3.Size = new Size(64, 66);
            panel3.TabIndex = 2;
            // 
            // lab_Percent
            // 
            lab_Percent.AutoSize = true;
            lab_Percent.Location = new Point(6, 40);
            lab_Percent.Name = "lab_Percent";
            lab_Percent.Size = new Size(42, 25);
            lab_Percent.TabIndex = 1;
            lab_Percent.Text = "0 %";
            // 
            // onCompleted
            // 
            onCompleted.Controls.Add(panel2);
            onCompleted.Location = new Point(4, 34);
            onCompleted.Name = "onCompleted";
            onCompleted.Padding = new Padding(3);
            onCompleted.Size = new Size(989, 82);
            onCompleted.TabIndex = 2;
            onCompleted.Text = "onCompleted";
            onCompleted.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            panel2.Controls.Add(btn_Abort);
            panel2.Controls.Add(lab_Status);
            panel2.Dock = DockStyle.Top;
            panel2.Location = new Point(3, 3);
            panel2.Name = "panel2";
            panel2.Size = new Size(983, 45);
            panel2.TabIndex = 0;
            // 
            // btn_Abort
            // 
            btn_Abort.Location = new Point(600, 9);
            btn_Abort.Name = "btn_Abort";
            btn_Abort.Size = new Size(30, 33);
            btn_Abort.TabIndex = 2;
            btn_Abort.Text = "X";
            btn_Abort.UseVisualStyleBackColor = true;
            // 
            // lab_Status
            // 
            lab_Status.AutoSize = true;
            lab_Status.Font = new Font("Segoe UI Semibold", 9F, FontStyle.Bold, GraphicsUnit.Point);
            lab_Status.Location = new Point(0, 12);
            lab_Status.Name = "lab_Status";
            lab_Status.Size = new Size(242, 25);
            lab_Status.TabIndex = 0;
            lab_Status.Text = "GPS : Download Completed";
            // 
            // DataDownloadTaskPanel
            // 
            AutoScaleDimensions = new SizeF(10F, 25F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(pan_Controls);
            Name = "DataDownloadTaskPanel";
            Size = new Size(997, 120);
            Load += DataDownloadTaskPanel_Load;
            pan_Controls.ResumeLayout(false);
            tab_Modes.ResumeLayout(false);
            onSetup.ResumeLayout(false);
            pan_Setup.ResumeLayout(false);
            pan_Setup.PerformLayout();
            onProgress.ResumeLayout(false);
            progressTableGrid.ResumeLayout(false);
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            panel3.ResumeLayout(false);
            panel3.PerformLayout();
            onCompleted.ResumeLayout(false);
            panel2.ResumeLayout(false);
            panel2.PerformLayout();
            ResumeLayout(false);
        }
    }
}
