/*
 * Manages the child panels of a FlowLayoutPanel and keeps an optional sticky control as the last
 * child. Each add or remove runs through the panel's invoke helper. It first takes the sticky
 * control out, changes the panels, then checks the visibility predicate again and appends the
 * sticky control if the predicate holds. flpIndex counts the panels added through this class, so
 * last is the position the sticky control takes. AddPanel returns a disposable that removes the
 * panel again.
 */
using DevUI.Controls;
using DevUI.Extensions;
using DevUI.Interfaces;
using DevUI.WinForms;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevUI.GUI_ControlTypes;

public class FlowControl : IFlowControl
{
    private int flpIndex = -1;
    /// <summary>
    /// This is the index the sticky control takes. For example, after two AddPanel calls flpIndex
    /// is 1 and last is 2, the position just past the two panels.
    /// </summary>
    private int last => flpIndex + 1;
    private Color controlColor;
    private Func<bool> stickyVisibleWhen = () => true;
    /// <summary>
    /// Records whether the sticky control was appended at the last check. Removal relies on this
    /// value instead of asking the predicate again, because its answer may have changed since then.
    /// </summary>
    private bool stickyVisible;
    private Control? stickyControl;

    private readonly FlowLayoutPanel flp;
    public Color BackGround
    {
        get => flp.BackColor;
        set
        {
            Invoke(() => flp.BackColor = value);
        }
    }
    public Color ForeGround
    {
        get => controlColor;
        set
        {
            controlColor = value;
            changeColorOfExisting(controlColor);
        }
    }

    public IEnumerable<Control> Controls
    {
        get
        {
            var list = new List<Control>();
            foreach (Control c in flp.Controls){
                list.Add(c);
            }
            return list;
        }
    }


    public FlowControl(FlowLayoutPanel flowLayoutPanel, FlowDirection topDown)
    {
        // Panels added later get this colour as their BackColor, so by default they match the flow
        // panel's background.
        controlColor = flowLayoutPanel.BackColor;
        flowLayoutPanel.FlowDirection = topDown;
        flp = flowLayoutPanel;
    }

    public void AddStickyControl(Control control)
    {

        stickyControl = control;
        TryAddStickyControl();
    }
    /// <summary>
    /// The predicate is stored before delegating, so the very first visibility check already uses
    /// it.
    /// </summary>
    public void AddStickyControl(Control control,Func<bool> VisibleWhen)
    {
        stickyVisibleWhen = VisibleWhen;
        AddStickyControl(control);
    }

    public IDisposable AddPanel(Control control)
    {
        Invoke(() => addPanel(control));
        // Disposing the returned object removes the panel again through RemovePanel.
        return NorleRo.CleanUp.Disposables.Do(() => RemovePanel(control)) ;

    }
    private void addPanel(Control control)
    {
        // The sticky control is taken out first so that the new panel lands before it. It is then
        // appended again at the end.
        TryRemoveStickControl();
        flp.Controls.Add(control);
        control.BackColor = controlColor;
        flpIndex++;
        TryAddStickyControl();
    }
    private void removePanel(Control  control)
    {
        TryRemoveStickControl();
        flp.Controls.Remove(control);
        flpIndex--;
        TryAddStickyControl();
    }
    public void RemovePanel(Control  control)
    {
        Invoke(() => removePanel(control));
    }
    private void TryRemoveStickControl()
    {
        if(stickyControl != null && stickyVisible)
            flp.Controls.RemoveAt(last);
    }

    private void TryAddStickyControl()
    {
        stickyVisible = stickyVisibleWhen();
        if(stickyControl != null && stickyVisible)
            flp.Controls.Add(stickyControl);
    }
    private void changeColorOfExisting(Color controlColor)
    { 

    }
    private void Invoke(Action action)
    {
        flp.InvokeOrCallOrWhatever(action);
    }
    private void enableDragDrop(FlowLayoutPanel flow)
    {
        flow.DragEnter += panel_DragEnter;
        flow.DragDrop += panel_DragDrop;
        flow.MouseDown += (ss, ee) => control_MouseDown(ss, ee);
    }

    private void control_MouseDown(object? sender, MouseEventArgs e)
    {
        var control = sender as Control;
        flp.DoDragDrop(control.Name, DragDropEffects.Move);
    }

    private void panel_DragEnter(object? sender, DragEventArgs e)
    {
        if (!e.Data.GetDataPresent(typeof(string)))
            return;

        var name = e.Data.GetData(typeof(string)) as string;
        var control = flp.Controls.Find(name, true).FirstOrDefault();

        if (control != null)
            e.Effect = DragDropEffects.Move;
    }

    private void panel_DragDrop(object? sender, DragEventArgs e)
    {
        if (!e.Data.GetDataPresent(typeof(string)))
            return;

        var name = e.Data.GetData(typeof(string)) as string;
        var control = flp.Controls.Find(name, true).FirstOrDefault();

        if (control != null){
            control.Parent.Controls.Remove(control);
            var panel = sender as FlowLayoutPanel;
            (sender as FlowLayoutPanel).Controls.Add(control);
        }
    }
}
