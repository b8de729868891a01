/*
 * Wires each region of the main panel to a view object that shares the context's AppHandle. Small
 * handle objects route view actions to the keyfile, transmitter and drop-off configuration
 * services. Reading or writing a drop-off configuration posts a Config display context for that
 * device, but only once the operation succeeds. The menu posts Transfer or Keyfiles display
 * contexts, and it opens the About and manual dialogs as modal windows. Every view and the menu
 * subscriptions are collected into one disposable, which is disposed with logging when this view
 * goes away.
 */
using RTA.Behaviour;
using RTA.Handles;
using RTA.Panels;
using NorleRo.CleanUp;
using System.Drawing;
using System.Reactive.Subjects;
using DevUI.UserControls;
using DevUI.WinForms;
using NorleRo.Logging;
using LanmeDex;
using NorleRo.Types;
using DallaDex.KeyFiles;
using RTA.HardwareComm;
using NorleRo.Classes;
using NorleRo.Reactive;
using DallaDex.Communication;
using NorleRo.Interfaces;
using DallaDex.Configuration.Devices;
using LanmeDex.Devices;
using NorleRo.Formatters;

namespace RTA;

public class MainView : BaseView
{

   public IObservable<FormDelegate> OpenFormRequests => formRequests;

   private Subject<FormDelegate> formRequests = new ();
   
   /// <summary>
   /// Defaults to the origin; MainForm sets it to LocationCenterParent, and the About dialog reads
   /// it to place itself.
   /// </summary>
   internal Getter<Point> formPosition { get; init;} 
      = () => new Point(0,0);

   public MainView(IMainPanel panel, AppContext context)
   {
      var _handle = context.AppHandle;
      IDisposable flow = new ContextDisplayFlow(panel.Display, _handle);
      IDisposable deviceView = new RTA_DeviceView(panel.DeviceTree, _handle);
      IDisposable menu = menuStrip(panel.MenuStrip, _handle);
      // The status handle returned here is needed by the keyfile handle below, so the status bar
      // must be built first.
      IDisposable statusBar = new StatusBarView(panel.StatusBar, context, out RTA_StatusHandle status);

      // Adding and removing keyfiles go through the status handle, while removing a folder goes
      // directly to the context's keyfile handle.
      var keyfilehandle = new KeyfileAppHandle(_handle)
      {
         AddKeyfiles = status.AddKeyfiles,
         RemoveKeyfiles = status.RemoveDropOffs,
         RemoveFolder = context.Keyfiles.RemoveFolders
      };
      IDisposable keyfiles = new KeyFilesManagementView(panel.KeyFilesPanel, keyfilehandle);
      // The second output is discarded.
      IDisposable transfer = new TransferKeyfilesView(panel.TransferPanel, keyfilehandle, out _);

      // Configuring a transmitter and setting its time are both forwarded to the context's
      // transmitter handle.
      var terminalHandle = new TerminalPanelView._handle(_handle)
      { 
         Configurate  = context.TransmitterHandle.ConfigureTransmitter,
         SetDeviceTime= context.TransmitterHandle.SetDeviceTime
      };
      IDisposable terminal = new TerminalPanelView(panel.TerminalPanel, terminalHandle);

      // The posting delegate is signed with this view and a label that names drop-off device
      // updates.
      var post = _handle.DisplayBus.Sign((this, "Drop Off Device Update"));
      // Example: a successful read on device D posts (Config, D), so the display shows that
      // device's configuration; a failed read posts nothing.
      var _launch = (IDeviceIdentifier dev, ICompletableResult result) =>
      {
         result.OnSuccess(() => post(new (DisplayContext.Config, dev)));
      };
      var handle = new DropOffViewHandle(_handle)
      {
         ConfiguredDropOffs = context.Configuration.RecentDropOffs,
         ReadConfiguration = (dev, tm) => _launch(dev,context.Configuration.ReadDropOffConfiguration(dev, tm)),
         WriteFireConfiguration = (dev, tm, settings) => _launch(dev, context.Configuration.WriteDropOffConfiguration(dev, settings, tm)),
         SetDeviceTime = (dev, tm) => context.Configuration.SetDeviceTime(dev, tm)
      };
      IDisposable dropOff = new DropOffView(panel.DropOffPanel, handle);

      // All eight view and menu disposables are released together with logging, tied to this
      // view's lifetime.
      Disposables.Collect([flow, deviceView, menu, statusBar, keyfiles, transfer, dropOff, terminal])
         .DisposeLogged(this);
   }

   private IDisposable menuStrip(IMainPanel.RTA_MenuStrip panel,AppHandle handle)
   {
      #region Debugging Handle
      var menuParticipant = handle.DisplayBus.Participate<DeviceDisplayContext>((this, "MenuStrip Handlers"));
     
      #endregion

      // A Transfer click posts DisplayContext.Transfer; a ManageDropOff click posts Keyfiles.
      Action<DisplayContext> _click = c => menuParticipant.Post(new (c));
     
      
      Action OpenAbout = () =>
      {
         var about = new RTA_AboutPanel();
         var form = new SingleControlForm(about)
         {
            FormBorderStyle = FormBorderStyle.FixedToolWindow,
            StartPosition = FormStartPosition.Manual,
            Location = formPosition(), 
            Size = about.Size
         };
         // Lets the About panel close its own hosting form.
         about.FormClose = form.Close;
         // ShowDialog blocks the click handler until the dialog is closed.
         form.ShowDialog();
      };
      
      Action OpenManual = () =>
      {
         var manual = new ManualPanel(PDFManualRuntime.Manual);
         var form = new SingleControlForm(manual)
         {
            Text = "Application User Manual",
            FormBorderStyle = FormBorderStyle.SizableToolWindow,
            StartPosition = FormStartPosition.CenterParent,
            Size = manual.Size
         };
         form.ShowDialog();
      };
      
      // Disposing the composite detaches all four menu click handlers.
      var scope = new DisposableComposite();
      scope.Add(panel.Transfer.OnClick(() => _click(DisplayContext.Transfer)));
      scope.Add(panel.ManageDropOff.OnClick(() => _click(DisplayContext.Keyfiles)));
      scope.Add(panel.About.OnClick(OpenAbout));
      scope.Add(panel.Manual.OnClick(OpenManual));
      return scope;
   }
}
