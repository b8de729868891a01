/*
 * A WinForms window that hosts a single BlazorWebView and acts as its own IHostControl. Every
 * window message passes through the USB handler, which raises USBChanged on device changes. The
 * form's Scope is disposed when closing begins. CloseHost and AddControl manage the window and its
 * one child.
 */
using System.Collections;
using Microsoft.AspNetCore.Components.WebView.WindowsForms;
using System.Windows.Forms;
using FrontEnd.Razor.Components;
using Microsoft.Web.WebView2.WinForms;
using Microsoft.Web.WebView2.Core;
using NorleRo.CleanUp;
using NorleRo.Frontend;
using NorleRo.Reactive;

namespace FrontEnd.Razor.WinForms.Controls;

public partial class HostForm : Form, IWebForm, IHostControl
{
    public ISignal USBChanged => usbHandler.Changed;
    public IObservable<Keys> HotKeys { get; }
    public DevToolsHook DevToolsHook { get; internal set; } = new();
    public Action<IEnumerable<string>>? OnDragAndDrop { get; set; } = _ => {};
    
    
   public MessageHandler.WindowsFormUSBChangeEvent usbHandler = new();
   private Scope scope = new(); //Not for used by user
   public IScope Scope => scope;
   
   //IHostControl
   public IHostControl HostControl { get; }

   public HostForm()
   {
       InitializeComponent();
       HostControl = this;
       
       // The scope is disposed at the start of closing, before the window is destroyed.
       FormClosing += (ss, ee) => scope.Dispose();
   }

   public HostForm(BlazorWebView blazor) : this()
   {
       AddControl(blazor);
   }

   protected override void WndProc(ref Message m)
   {
       // Each message is checked before base handling, so device-change messages reach the USB
       // handler even if the base form acts on them.
       usbHandler.CheckMessage(m);
       
       base.WndProc(ref m);
   }

   public void CloseHost()
   {
       // Invoke runs Close on the form's UI thread, so CloseHost can be called from other threads.
       Invoke(Close);
   }
   public void AddControl(BlazorWebView blazor)
   {
       // Clearing first keeps at most one hosted control in the form.
       Controls.Clear();
       Controls.Add(blazor);
   }
}
