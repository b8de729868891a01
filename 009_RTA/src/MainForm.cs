/*
 * Provides the main window. BuildPanel creates the main panel and lets folders be dropped onto it.
 * Dropped folders that are valid are added to the keyfiles, and a Keyfiles display context is
 * posted on the display bus. Once the form is created, launchForm builds the MainView on that same
 * panel. It also subscribes to started device-access tasks, so that each one opens the
 * apply-magnet prompt.
 */
using System;
using System.Windows.Forms;
using RTA.Panels;
using DevUI.GUI_Elements;
using DevUI.UserControls;
using DevUI.WinForms;
using NorleRo.CleanUp;
using DallaDex.Communication;
using System.Linq;
using NorleRo.FileSystem;
using NorleRo.Logging;
using NorleRo.Reactive;

namespace RTA;

public class MainForm : FormBase
{
   private AppContext context;
   public override string FormTitle => AppSignature.AppName;
   
   /// <summary>
   /// Builds a new AppContext, whose constructor installs the device filter and starts a device
   /// scan.
   /// </summary>
   public MainForm() : this(new AppContext()) {}

   private ApplyMagnetForm applyMagnetForm = new ();

   public MainForm(AppContext _appContext) 
   {
      context = _appContext;
      applyMagnetForm = new ApplyMagnetForm(this)
      {
         AutoRetry = true,
         OneFormOnly = true,
         BadColorPlug = (true,AppColors.SynenexBlue, AppColors.SynenexText)
      };
   }
      
   public override Control BuildPanel()
   {
      var panel = new RTA_MainPanel();
      panel.AllowDragAndDrop(folders =>
      {
         // The query is lazy, so Any and the Select below each run it again and construct new
         // Folder objects.
         var pathes = folders.Select(f => new Folder(f))
            .Where(f => f.IsValid);
         if (pathes.Any())
         {
            context.Keyfiles.AddFolders(pathes.Select(f => f.Location));
            // The post is signed as anonymous with a "Drag And Drop" label and asks the display to
            // switch to the keyfiles view.
            var post = context.AppHandle.DisplayBus.Participate<DeviceDisplayContext>((Participant.Anonymous, "Drag And Drop"));
            post.Post(new (DisplayContext.Keyfiles));
         }
      });
      // Building the view is handed to FormCreated.WaitOne with the same panel that is returned
      // below.
      FormCreated.WaitOne(() => launchForm(panel));
      return panel;
   }


   void launchForm(IMainPanel panel)
   {
      IDisposable _form = new MainView(panel, context)
         { formPosition = LocationCenterParent };

      var transmitterSubscriptions = subscribeToTask(context.Configuration.StartedTasks, 
         ReleaseTransmitterAppUserMessage.ConnectComment);
      
      // The task subscription is disposed together with this form.
      Disposables.Collect([transmitterSubscriptions])
         .DisposeWith(this);
   }

   private IDisposable subscribeToTask(IObservable<IDeviceAccessTask> requests, string comment) 
      => requests.Subscribe(task =>
         {
            // Every started task opens the apply-magnet form, which uses ExceptionFormater to turn
            // failures into warning messages.
            applyMagnetForm.ShowForm(task, ReleaseTransmitterAppUserMessage.ExceptionFormater); 
         });
}
