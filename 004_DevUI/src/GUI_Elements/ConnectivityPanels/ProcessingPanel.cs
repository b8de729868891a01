/*
 * A panel that stacks a marquee progress bar above a small message label. The constructor exposes
 * the bar and the label as interfaces. It also creates hiders and a colour changer that act on the
 * panels wrapping those controls, so hiding or recolouring affects the whole row rather than only
 * the inner control.
 */
#region

using System.ComponentModel;
using DevUI.WinForms;
using DevUI.Controls;
using DallaDex.Processing;

#endregion

namespace DevUI.GUI_Elements.ConnectivityPanels;

public class ProcessingPanel : UserControl, IProcessingPanelOld
{
    #region Constructors

    public ProcessingPanel()
    {
        InitializeComponent();
        MessageLabel = lab_Message.AsInterface();
        // The background changer and the message hider both act on pan_info, the parent of the
        // label. The same applies to the progress bar's hider, which acts on pan_progressbar.
        MessageBackGround = new ControlColorChanger(pan_info);
        HideMessageLabel = new ControlHider(pan_info);
        ProgressBar = progressBar.AsInterface();

        HideProgressBar = new ControlHider(pan_progressbar);
    }

    #endregion

    #region Public Properties

    public ILabel MessageLabel { get; }
    public ControlColorChanger MessageBackGround { get; }
    public ControlHider HideMessageLabel { get; }
    public IProgressBar ProgressBar { get; }

    public ControlHider HideProgressBar { get; }

    #endregion

    #region win Form generated code

    private IContainer components = null;

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null)) components.Dispose();
        base.Dispose(disposing);
    }

    private TableLayoutPanel tableLayoutPanel1;
    private Panel pan_progressbar;
    private Panel pan_info;
    private ProgressBar progressBar;
    private Label lab_Message;

    private void InitializeComponent()
    {
        tableLayoutPanel1 = new TableLayoutPanel();
        pan_progressbar = new Panel();
        progressBar = new ProgressBar();
        pan_info = new Panel();
        lab_Message = new Label();
        tableLayoutPanel1.SuspendLayout();
        pan_progressbar.SuspendLayout();
        pan_info.SuspendLayout();
        SuspendLayout();
        // 
        // tableLayoutPanel1
        // 
        tableLayoutPanel1.AutoSize = true;
        tableLayoutPanel1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        tableLayoutPanel1.ColumnCount = 1;
        tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
        tableLayoutPanel1.Controls.Add(pan_progressbar, 0, 0);
        tableLayoutPanel1.Controls.Add(pan_info, 0, 1);
        tableLayoutPanel1.Dock = DockStyle.Fill;
        tableLayoutPanel1.Location = new Point(0, 0);
        tableLayoutPanel1.Margin = new Padding(0);
        tableLayoutPanel1.Name = "tableLayoutPanel1";
        tableLayoutPanel1.RowCount = 2;
        tableLayoutPanel1.RowStyles.Add(new RowStyle());
        tableLayoutPanel1.RowStyles.Add(new RowStyle());
        tableLayoutPanel1.Size = new Size(986, 40);
        tableLayoutPanel1.TabIndex = 0;
        // 
        // pan_progressbar
        // 
        pan_progressbar.Controls.Add(progressBar);
        pan_progressbar.Dock = DockStyle.Top;
        pan_progressbar.Location = new Point(0, 0);
        pan_progressbar.Margin = new Padding(0);
        pan_progressbar.Name = "pan_progressbar";
        pan_progressbar.Size = new Size(986, 20);
        pan_progressbar.TabIndex = 0;
        // 
        // progressBar
        // 
        progressBar.Dock = DockStyle.Fill;
        progressBar.Location = new Point(0, 0);
        progressBar.MarqueeAnimationSpeed = 10;
        progressBar.Name = "progressBar";
        progressBar.Size = new Size(986, 20);
        progressBar.Step = 30;
        progressBar.Style = ProgressBarStyle.Marquee;
        progressBar.TabIndex = 0;
        // 
        // pan_info
        // 
        pan_info.Controls.Add(lab_Message);
        pan_info.Dock = DockStyle.Top;
        pan_info.Location = new Point(0, 20);
        pan_info.Margin = new Padding(0);
        pan_info.Name = "pan_info";
        pan_info.Size = new Size(986, 20);
        pan_info.TabIndex = 1;
        // 
        // lab_Message
        // 
        lab_Message.AutoSize = true;
        lab_Message.Dock = DockStyle.Fill;
        lab_Message.Font = new Font("Segoe UI", 8F, FontStyle.Regular, GraphicsUnit.Point);
        lab_Message.Location = new Point(0, 0);
        lab_Message.Margin = new Padding(0);
        lab_Message.Name = "lab_Message";
        lab_Message.Size = new Size(52, 21);
        lab_Message.TabIndex = 0;
        lab_Message.Text = "label1";
        // 
        // ProcessingPanel
        // 
        AutoScaleDimensions = new SizeF(10F, 25F);
        AutoScaleMode = AutoScaleMode.Font;
        AutoSize = true;
        AutoSizeMode = AutoSizeMode.GrowAndShrink;
        Controls.Add(tableLayoutPanel1);
        Margin = new Padding(0);
        Name = "ProcessingPanel";
        Size = new Size(986, 40);
        tableLayoutPanel1.ResumeLayout(false);
        pan_progressbar.ResumeLayout(false);
        pan_info.ResumeLayout(false);
        pan_info.PerformLayout();
        ResumeLayout(false);
        PerformLayout();
    }

    #endregion
}
