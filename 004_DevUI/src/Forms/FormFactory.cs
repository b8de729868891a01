/*
 * Opens controls in standalone SingleControlForm windows, configuring WinForms first if it isn't
 * running. The Show overloads funnel into the one taking a Func that gets the panel and returns an
 * IDisposable, and Action callbacks are wrapped to return Disposables.DoNothing. Other overloads
 * create the control, and optionally a view bound to it, through Activator, or show a button, a
 * dialog or a drag-and-drop panel.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevUI.Controls;
using DevUI.FormBuilders;
using DevUI.UserControls;
using DevUI.WinForms;
using NorleRo.CleanUp;
using NorleRo.Linq;

namespace DevUI.Forms;
public static class FormFactory
{
    private static void maybeConfig()
    {
        if (!WinformsConfig.IsRunning)
        {
            WinformsConfig.Configurate();
        }
    }
    public static void Show<TControl>(TControl panel, string title = "") where TControl : Control
        => Show<TControl>(panel, _ => { }, title);

    public static void Show<TControl>(TControl panel, Action<TControl> onHandleCreated, string title = "") where TControl : Control
        => Show(panel, _ => { onHandleCreated(panel); return Disposables.DoNothing; }, title);

    public static void Show<TControl>(Action<TControl> onHandleCreated, string title = "") where TControl : Control
    {
        // Activator needs a public parameterless constructor on TControl.
        var panel = (TControl)Activator.CreateInstance(typeof(TControl));
        Show(panel, _ => { onHandleCreated(panel); return Disposables.DoNothing; }, title);
    }

    public static void ShowDialog(this IFormConstructor self)
        => new WindowForm(self)
        .RunAsDialog();

    public static void Show<TControl, TView>(string title = "") where TControl : Control where TView : BaseView
    {
        maybeConfig();

        var panel = (TControl)Activator.CreateInstance(typeof(TControl));            
        // The view is built with the panel as its only constructor argument, inside the callback
        // passed to the form.
        Show(panel, _ => { var v = (TView)Activator.CreateInstance(typeof(TView), panel); }, title);
    }

    public static void Show<TControl, TView>(params object[] args) where TControl : Control where TView : BaseView
    {
        maybeConfig();

        var panel = (TControl)Activator.CreateInstance(typeof(TControl));           
        Show(panel,
         (panel) =>
         {
             // The constructor arguments are args followed by the panel, so TView needs a
             // constructor in that order. No title is passed, so the window takes panel.Text.
             var v = new List<object>(args);
             v.Add(panel);
             var view = (TView)Activator.CreateInstance(typeof(TView), args: v.ToArray());
         });
    }

    public static void Show<TControl>(TControl panel, Func<TControl, IDisposable> onHandleCreated, string title = "") where TControl : Control
    {
        maybeConfig();
        new SingleControlForm(panel)
        {
            // An empty title falls back to the panel's own Text.
            Text = title != "" ? title : panel.Text,
            TopMost = true,
            StartPosition = FormStartPosition.CenterParent
        }.Show(() => onHandleCreated(panel));
    }

    public static void Button(string caption, Action onClick)
    {
        // The button is 200 by 100 pixels and runs onClick when clicked.
        Show<Button>(new Button() { Text = caption, Size = new Size(200, 100) },

          btn => btn.AsInterface()
          .OnClick(onClick));
    }



    /// <summary>
    /// Opens the control in a standalone window.
    /// </summary>
    /// <param name="panel"></param>
    /// <param name="title"></param>
    public static void OpenPanel(Control panel, string title = "")
    {
        maybeConfig();

        new SingleControlForm(panel)
        {
            Text = title != "" ? title : panel.Text,
            TopMost = true,
            StartPosition = FormStartPosition.CenterParent
        }.Show();
    }

    public static void DragAndDropForm(Action<string> ondrop)
    {
        var panel = new Panel();
        // Each item the drop callback receives goes to ondrop in turn.
        panel.AllowDragAndDrop(iter => iter.ForEach(ondrop));
        panel.Size = new Size(300, 300);
    }
}
