namespace DevUI.Controls.Panels;

/// <summary>
/// Empty zero-size control, usable where a panel is required but nothing should be shown.
/// </summary>
public class NullPanel : UserControl
{
    private System.ComponentModel.IContainer components;

    public NullPanel()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Frees designer components only on an explicit dispose; the finalizer path touches no managed
    /// objects.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }


    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        SuspendLayout();
        // 
        // NullControl
        // 
        AutoScaleDimensions = new SizeF(10F, 25F);
        AutoScaleMode = AutoScaleMode.Font;
        Name = "NullControl";
        Size = new Size(0, 0);
        ResumeLayout(false);
    }

    #endregion
}
