/*
 * Appends text lines to a read-only log box and keeps the view at the bottom while auto-scrolling
 * is on. Each write goes through InvokeOrCallOrWhatever, and a right-click switches scrolling off
 * or on.
 */
using DevUI.Controls;
using DevUI.WinForms;
using DallaDex.FileSystem;

namespace DevUI.Logging;

public partial class LogPanel : UserControl
{
	private System.ComponentModel.IContainer components;
	private ScrollingRichTextBox rtb_Log;

	public RichTextBox RichTextBox => rtb_Log;

	/// <summary>
	/// Starts true, so new lines scroll into view until the first right-click.
	/// </summary>
	private bool doScroll = true;
	public LogPanel()
	{
		InitializeComponent();

		// A right-button release anywhere in the log box switches auto-scrolling off or back on.
		rtb_Log.MouseUp += (ss, ee) =>
		{
			if (ee.Button == MouseButtons.Right)
			{
				toogleScroll();
			}
		};
	}

	private void toogleScroll()
	{
		doScroll = !doScroll;
	}

	public void WriteLine(string line)
	{
		TryInvoke(() =>
		{
			rtb_Log.AppendText(line + "\n");
			try
			{
				// Any exception from scrolling is swallowed, so the text already appended stays
				// and the write still completes.
				if (doScroll) { rtb_Log.ScrollToBottom(); }
			}
			catch { }
		});
	}

	private void TryInvoke(Action action) => this.InvokeOrCallOrWhatever(action);

	protected override void Dispose(bool disposing)
	{
		if (disposing && (components != null))
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		this.rtb_Log = new ScrollingRichTextBox();
		this.SuspendLayout();
		// 
		// rtb_Log
		// 
		this.rtb_Log.BorderStyle = BorderStyle.FixedSingle;
		this.rtb_Log.Dock = DockStyle.Fill;
		this.rtb_Log.Location = new Point(0, 0);
		this.rtb_Log.Margin = new Padding(4);
		this.rtb_Log.Name = "rtb_Log";
		this.rtb_Log.ReadOnly = true;
		this.rtb_Log.Size = new Size(959, 902);
		this.rtb_Log.TabIndex = 0;
		this.rtb_Log.Text = "";
		// 
		// LogPanel
		// 
		this.AutoScaleDimensions = new SizeF(9F, 19F);
		this.AutoScaleMode = AutoScaleMode.Font;
		this.Controls.Add(this.rtb_Log);
		this.Font = new Font("Consolas", 8F, FontStyle.Regular, GraphicsUnit.Point);
		this.Name = "LogPanel";
		this.Size = new Size(959, 902);
		this.ResumeLayout(false);
	}
}
