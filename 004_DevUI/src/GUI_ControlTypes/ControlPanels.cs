/*
 * Fluent helpers that create labels and link labels and append them to an IFlowPanel, plus
 * FlowControlBehaviour, which implements IFlowPanel over a FlowLayoutPanel. Each helper builds its
 * control and hands it to AddControl, which adds it to the layout panel through the base class's
 * Invoke and gives back an action that removes it the same way.
 */
using System;
using System.Windows.Forms;
using DevUI.Extensions;
using DevUI.Formating;
using DevUI.WinForms;
using NorleRo.CleanUp;
using NorleRo.Classes;

namespace DevUI.GUI_ControlTypes;

public static class ControlPanelExtensions
{
    public static void AddControl(this IFlowPanel self, Control control)
    {
        self.AddControl(control, out _);
    }

    public static IFlowPanel AddText(this IFlowPanel self, FormatedString caption)
    {
        return self.addFluent(()=>{
            var label = new Label();
            label.Text = caption;
            return label;
        });
    }
    
    public static IFlowPanel AddLabel(this IFlowPanel self, Action<ILabel> onCreation)
    {
        return self.addFluent(() =>
        {
            var label = new Label();
            onCreation(label.AsInterface());
            return label;
        });
    }
    
    /// <summary>
    /// The returned handle detaches the click handler; AddLinkLabel discards it, so that handler
    /// stays attached for the label's lifetime.
    /// </summary>
    public static IDisposable OnClick(this Control control, Action onClick)
    {
        EventHandler handler = (ss,ee) => onClick();
        control.Click += handler;

        return Disposables.Do(() =>
        {
            control.Click -= handler;
        });
    }

    public static IFlowPanel AddLinkLabel(this IFlowPanel self, FormatedString caption, Action handler)
    {
        return self.addFluent(() =>
        {
            var label = new LinkLabel();
            label.Text = caption;
            label.OnClick(handler);
            return label;
        });
    }

    public static IFlowPanel AddLinkLabel(this IFlowPanel self, Action<ILinkLabel> onCreation)
    {
        return self.addFluent(() =>
        {
            var label = new LinkLabel();
            onCreation(label.AsInterface());
            return label;
        });
    }

    /// <summary>
    /// Creates the control, adds it, and returns the same panel so calls can be chained.
    /// </summary>
    private static IFlowPanel addFluent(this IFlowPanel self, Getter<Control> getter)
    {
        self.AddControl(getter());
        return self;
    }
}

public class FlowControlBehaviour : ControlBehaviourBase, IFlowPanel
{
    private readonly FlowLayoutPanel flp;

    public FlowControlBehaviour(FlowLayoutPanel flp) : base(flp)
    {
        this.flp = flp;
    }

    public void AddControl(Control control, out Action removeControl)
    {
        // removeControl reads remove when it is called, not when it is created, so it picks up the
        // real remover assigned inside the Invoke delegate; called before that delegate has run,
        // it does nothing.
        var remove = () => { };

        removeControl = () =>
        {
            remove();
        };

        Invoke(() =>
        {
            var c = control;
            addControl(c);
            remove = () => Invoke(() => flp.Controls.Remove(c));

        });
    }

    private void addControl(Control control)
    {
        flp.Controls.Add(control);
    }

    /// <summary>
    /// Removes every control, dispatched through Invoke like the add.
    /// </summary>
    public void ClearControls() => Invoke(() => flp.Controls.Clear());
}
