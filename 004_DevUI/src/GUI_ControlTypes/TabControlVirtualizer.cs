/*
 * Shows the content of one tab page at a time inside a separate panel instead of inside the
 * TabControl. Once the tab control has a handle, virtualize records for each page its single child
 * control, or a new empty Panel when the page has zero or several children, together with that
 * control's size at that moment. SelectTab by index, name or page then moves the stored control
 * into the parent panel. A selection requested before virtualization is replayed when it finishes,
 * and only the latest such request is kept.
 */
using DevUI.Extensions;
using NorleRo.CleanUp;
using NorleRo.Logging;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Reactive.Subjects;
using DevUI.Controls;

namespace DevUI.GUI_ControlTypes;

public class TabControlVirtualizer : ILog, IOwner
{
    private TabControl tabControl;
    private Panel parentPanel;
    private List<_sizeControl> controls = new();

    private Subject<Size> sizeChanged = new Subject<Size>();
    public IObservable<Size> SizeHasChanged => sizeChanged;
    private Size parentOriginalSize = new Size(0,0);

    public bool LoggingEnabled { get; set; }

    private Action tryAgainonVirtulize =() =>
    {
        // do nothing
    };

    /// <summary>
    /// Returns true only for a Panel that is not docked Fill. Any other kind of control gives
    /// false.
    /// </summary>
    private Predicate<Control> noAutoSize = (Control c) =>
    {
        if (c is Panel panel)
            return panel.Dock != DockStyle.Fill;
            
        return false;
    };

    public TabControlVirtualizer(TabControl tabControl, Panel parent)
    {
        this.parentOriginalSize = parent.Size.Copy();
        this.tabControl = tabControl;
        parentPanel = parent;
        if (tabControl.IsHandleCreated)
            virtualize(tabControl);
        else
            tabControl.HandleCreated += (ss, ee) => virtualize(tabControl);
    }

    private void virtualize(TabControl tabControl)
    {
        this.controls = new();
        foreach (TabPage tabpage in tabControl.TabPages)
        {
            Control control = tabpage.Controls.Count == 1 ? tabpage.Controls[0] : new Panel();
            controls.Add(new _sizeControl(control, control.Size.Copy()));
        }

        // Each control is shown once, from the last page down to the first, so the loop ends with
        // page 0 displayed before any pending request is replayed.
        for (int i = controls.Count - 1; i >= 0; i--)
            SelectTab(i);
        tryAgainonVirtulize();

    }

    public void SelectTab(string tabPageName) 
    {

        if (tabControl.TabPages.ContainsKey(tabPageName))
            SelectTab(tabControl.TabPages[tabPageName]);
    }
    public void SelectTab(TabPage tabPage) 
    {
        var index = tabControl.TabPages.IndexOf(tabPage);
        if (index >= 0)
            SelectTab(index);
    }

    public void SelectTab(int index) 
    {
        Action display = () => Invoke(() => displayControl(index));

        // If the index is not yet recorded, the display action is stored and virtualize runs it
        // once the list is filled.
        if (index < controls.Count)
            display();
        else
            tryAgainonVirtulize = display;
    }

    private void displayControl(int index)
    {
        var pair = controls[index];
        parentPanel.Visible = false;

        // The parent takes the recorded size only when both the parent and the control are Panels
        // that are not docked Fill. A Fill-docked child leaves the parent's size unchanged.
        if(noAutoSize(parentPanel) && noAutoSize(pair.Control))
            parentPanel.Size = pair.OriginalSize;

        parentPanel.Controls.Clear();
        parentPanel.Controls.Add(pair.Control);

        parentPanel.Visible = true;
    }

    private void Invoke(Action action)
    {
        parentPanel.InvokeOrCallOrWhatever(action);
    }

    private record _sizeControl(Control Control, Size OriginalSize);
}
