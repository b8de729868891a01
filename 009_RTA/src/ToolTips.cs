/*
 * Holds the tooltip texts for the application's panels, each group exposed as a single static
 * instance. The keyfile and register groups also apply their texts to a panel through SetTooltips.
 * The terminal and drop-off groups add nothing of their own; they only inherit the device-time
 * label from _config. Most texts are built once, when each instance is created, from MultiLineText
 * arrays cast to string. The device-time and search texts are plain string literals.
 */
using DevUI.WinForms;
using RTA.Panels;
using NorleRo.Formatters;

namespace RTA;
using static RTA.ToolTips;

public static class ToolTips
{
   public static keyfile KeyFileContext  { get; } = new ();
   /// <summary>
   /// The transfer context uses the register group.
   /// </summary>
   public static register TransferContext  { get; } = new ();
   public static terminal TerminalContext  { get; } = new ();
   public static dropOff DropContext  { get; } = new ();
   
   public class keyfile
   {
      /// <summary>
      /// A MultiLineText with one entry is still converted the same way as the longer ones.
      /// </summary>
      public string AddButton { get; } = (string)new MultiLineText(new [] { "Add a folder containing Drop Off Keyfiles"});


      public string RefreshContent { get; } = (string)new MultiLineText(new [] { "Refresh content of each folder for changes"});

      public string DeleteButton { get; } = (string)new MultiLineText(new [] { "Remove selected keyfile folders from list"});

      /// <summary>
      /// Assigns the add, remove and refresh texts to the panel's three folder buttons; it must be
      /// called after the panel exists.
      /// </summary>
      public void SetTooltips(IKeyFilesManagementPanel panel)
      {
         panel.AddFolder.SetTooltip(AddButton);
         panel.RemoveFolder.SetTooltip(DeleteButton);
         panel.RefreshFolder.SetTooltip(RefreshContent);
      }
      
   }


   /// <summary>
   /// The only shared text, inherited by both terminal and dropOff.
   /// </summary>
   public class _config
   {
      public string DeviceTime { get; } = "Configurated device time UTC";
   }

   public class terminal: _config
   {
      
   }    
   
   public class dropOff: _config
   {
      
   }
   public class register
   {
      public string AvailableDiscription { get; } = (string)new MultiLineText(new [] {
         "Drop Off Files found in keyfile folders specified",
         "You may filter by Drop Off ID or folder name"
      });

      public string RegisteredDescription { get; } = (string)new MultiLineText(new [] {
         "Drop Offs currently registred on Release Transmitter"
      });

      public string UpdateButton { get; } = (string)new MultiLineText(new [] {
         "Add/Remove Drop Off Files from Transmitter"
      });

      public string LeftButton { get; } = (string)new MultiLineText(new [] {
         "Remove selected Drop Off File from Transmitter"
      });
      
      public string RightButton { get; } = (string)new MultiLineText(new [] {
         "Add selected Drop Off File folders to Transmitter"
      });

      public string Search { get; } = "Search available Drop Offs by ID or Source Folder.";


      /// <summary>
      /// Applies the texts to the drop-off management panel's controls.
      /// </summary>
      public void SetTooltips(IDropOffManagmentPanel panel)
      {
         panel.UpdateInfo.SetTooltip(UpdateButton);
         panel.Buttons.Left.SetTooltip(LeftButton);
         panel.Buttons.Right.SetTooltip(RightButton);
         // The write button shows the same text as UpdateInfo.
         panel.Buttons.WriteButton.SetTooltip(UpdateButton);
         panel.Keyfiles.Search.SetTooltip(Search);
      }
   }
}
