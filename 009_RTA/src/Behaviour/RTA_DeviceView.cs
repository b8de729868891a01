/*
 * Builds a device tree that lists release transmitters with their configuration, drop-off
 * registration and stored drop-off devices. Each update on the transmitter bus rebuilds the node
 * entries, the ID-to-entry lookup and the root and per-transmitter selections, then pushes a new
 * tree through the binding. A left click either toggles collapse on grouping nodes or posts the
 * clicked node's device and context to the display bus. Changes on either bus recompute the
 * highlighted node IDs, which the column's name provider reads when it renders each node.
 */
using System.Drawing;
using NorleRo;
using NorleRo.Interfaces;
using DevUI.Bindings;
using DevUI.GUI_Elements;
using DevUI.UserControls;
using RTA.Handles;
using DallaDex;
using LanmeDex;
using NorleRo.Reactive;
using DevUI.Formating;
using DevUI.Classes;
using NorleRo.Classes;
using NorleRo.Extensions;
using NorleRo.CleanUp;
using NorleRo.Types;

namespace RTA.Behaviour {

  public class RTA_DeviceView : BaseView{

    /// <summary>
    /// Maps node IDs to entries; DisplayTransmitters replaces its contents, and the click handler,
    /// highlighting and name rendering read it.
    /// </summary>
    private LockingLookup<_entry> Lookup = new LockingLookup<_entry>();

    private fonts nodeFonts = new fonts();

    private Selection HighlightSelection = new(Array.Empty<int>());

    /// <summary>
    /// Maps a node ID to the root ID of the transmitter subtree that contains it; it returns 0
    /// until the first rebuild, and 0 for unknown IDs.
    /// </summary>
    private Func<int,int> getTransmitterNodeID = (int id) => 0;

    /// <summary>
    /// Root node IDs, one per transmitter; cleared and refilled on every rebuild.
    /// </summary>
    private Selection rootNodes = new(Array.Empty<int>());

    public record _handle(
      BusChannel<ReleaseTransmitter> Transmitters,
      IBus<DeviceDisplayContext> Display
    );

    public RTA_DeviceView(
      ITreeView deviceTree,
      IAppHandle handle
    ){
      
      var transmitterBus = handle.TransmitterBus.Bus.Participate((this,"Device Tree"));
      var displayBus = handle.DisplayBus.Participate((this,"Device Tree"));

      (var binding, var column) = defineTree(deviceTree, out var collapseToggle);

      var clickHandle = column
      .LeftClicked((id, point) => {
        
        // Clicks on IDs missing from the current lookup are ignored.
        if (!Lookup.Value.TryGetValue(id, out var entry))
          return;

        // Grouping nodes such as "Drop Offs" and "Drop Off List" carry a NULL context, so clicking
        // them collapses or expands instead of opening a view.
        if (entry.Context == DisplayContext.NULL){
          collapseToggle(id);
          return;
        }

        displayBus.Post(
          new(entry.Context, entry.Device)
        );

      });

      var busHandle = handle.TransmitterBus.Binding.Sign(this, "Push Device Tree").Subscribe(
        (transmitters) => {
          DisplayTransmitters(transmitters, binding.Push);
        }
      );


      // Highlight changes only refresh the content, so the tree structure stays and only the node
      // names re-render.
      var highlightingHandle = contextHightlighting(handle.TransmitterBus.Bus, handle.DisplayBus, () => binding.RefreshContent());

      Disposables.Collect(
        busHandle,
        clickHandle,
        highlightingHandle
      );

    }

    private IDisposable contextHightlighting (
      IBus<ReleaseTransmitter> transmitterBus,
      IBus<DeviceDisplayContext> displayBus,
      Action refreshContent
    ){

      Action<DeviceDisplayContext> maybeHighlight = (context) => {

        // Selects every entry that has the same device ID and context; a drop-off device stored
        // under several transmitters matches several nodes.
        HighlightSelection = Lookup.Value.Where(
          kv => {
            var entry = kv.Value;
            var sameDevice = entry.Device.DeviceID == context.Device.DeviceID;
            var sameContext = entry.Context == context.Context;

            return sameDevice && sameContext;
          }
        ).Select(
          kv => kv.Key
        ).AsSelection();

        // When exactly one node matches, the root of its transmitter subtree is added, so that
        // root is also drawn as highlighted.
        if (HighlightSelection.Count == 1){
          var id = HighlightSelection.First();
          HighlightSelection.Add(
            getTransmitterNodeID(id)
          );
        }

        refreshContent();

      };

      return Disposables.Collect(

        transmitterBus.SignReadOnly((this, "Device Tree Highlighting")).Subscribe(
          tm => {

            // A transmitter change re-highlights only once a display context has been posted,
            // pairing that context kind with the new transmitter.
            if (!displayBus.Channel.HasValue) return;

            var context = displayBus.Channel.Value.Context;

            maybeHighlight(new (context,tm));

          }
        ),

        displayBus.SignReadOnly((this, "Device Tree Highlighting")).Subscribe(
          context => {
            maybeHighlight(context);
          }
        )


      );

    }


    DevUI.Formating.FormatedString getNodeName (IHasID node) {

      // Transmitter roots get the transmitter font, nodes whose device is not a transmitter
      // (stored drop-offs) get the italic font, and the remaining child nodes get the default
      // font.
      TextProvider<_entry> nameGetter = (e) => {

        var ret = (FormatedString)e.Name;
        if (rootNodes.Includes(e))
          ret.Formating = nodeFonts.TransmitterFont; 
        else if (e.Device is not ReleaseTransmitter)
          ret.Formating = nodeFonts.DropOffFont;
        else
          ret.Formating = nodeFonts.DefaultFont;
        return ret;
      };

      var name = Lookup.Provide(nameGetter)(node.ID);

      // Highlighted roots are only bolded, while highlighted children become bold, underlined,
      // size 10 and dark blue; every other node is reset to black.
      if (HighlightSelection.Includes(node.ID)){
        if (rootNodes.Includes(node.ID))
          name.Styled(FontStyle.Bold); 
        else {
          name.Styled(FontStyle.Bold | FontStyle.Underline);
          name.Sized(10);
          name.Colored(AppColors.SynenexBlueDark);
        }
      } else {
        name.Colored(Color.Black);
      }

      return name;
    }


    private (
      List<NodeStruct>,
      (int, Selection)
    ) createTransmitterNode (
      ReleaseTransmitter transmitter,
      Dictionary<int,_entry> lookup
    ) {

      // Every entry built here is added to the caller's lookup with a new ID from the shared
      // generator.
      var ret = new List<NodeStruct>();
      var dropOffs = transmitter.StoredDevices;
      var device = transmitter;
      Func<IDeviceIdentifier, string, DisplayContext, _entry> createEntry = (id, name, context) => {

        var entry = new _entry(name){
          Device = id,
          Context = context
        };

        lookup.Add(entry.ID, entry);
        return entry;

      };

      Func<IDeviceIdentifier, _entry> deviceEntry = 
        (id) => {

          (var name, var context) = 
            id is ReleaseTransmitter transmitter ?
            ($"Release Transmitter {transmitter.DeviceID}", DisplayContext.Terminal) :
            ($"{id.DeviceID}", DisplayContext.Config);

          return createEntry(id, name, context);

        };

      // The root hangs under the tree root, and a "Configuration" child is added for every
      // transmitter.
      var root = deviceEntry(device).AsNode(Tree.RootID);

      var config = createEntry(device, "Configuration", DisplayContext.Config).AsNode(root.ID);

      ret.Add(root);
      ret.Add(config);

      // With stored devices, registration sits under a "Drop Offs" group beside the list. For
      // example, two stored devices give 7 nodes, while none gives 3: the root, "Configuration"
      // and "Register Drop Offs" directly under the root.
      if (dropOffs.Any()){

        var dropOffsNode = createEntry(device, "Drop Offs", DisplayContext.NULL).AsNode(root.ID);

        var registerDropOff = createEntry(device, "Register Drop Offs", DisplayContext.Transfer).AsNode(dropOffsNode.ID);
        var dropOffList = createEntry(device, "Drop Off List", DisplayContext.NULL).AsNode(dropOffsNode.ID);

        ret.Add(dropOffsNode);
        ret.Add(registerDropOff);
        ret.Add(dropOffList);

        ret.AddRange(
          dropOffs.Select(
            s => deviceEntry(s).AsNode($"{s.DeviceID}", dropOffList.ID)
          )
        );

      } else {

        var registerDropOff = createEntry(device, "Register Drop Offs", DisplayContext.Transfer).AsNode(root.ID);
        ret.Add(registerDropOff);

      }

      // Returns the nodes and also the root ID with a selection of all subtree nodes, which
      // getTransmitterNodeID searches.
      return (
        ret, (
          root.ID,
          ret.AsSelection()
        )
      );

    }

    public void DisplayTransmitters(
      IEnumerable<ReleaseTransmitter> transmitters,
      Action<Tree> push
    ) {

      // Replaces the static generator before any entry is created, so IDs are assigned afresh for
      // each rebuild.
      _entry.idGen = new();
      var lookup = new Dictionary<int, _entry>();
      var transmitterNodes = new Dictionary<int, Selection>();

      rootNodes.Clear();
      var all = new List<NodeStruct>();
      foreach (var tm in transmitters) {
        (var nodes, (int root, var selection)) = createTransmitterNode(tm, lookup);

        transmitterNodes.AddOrUpdate(root,selection);
        all.AddRange(nodes);

        rootNodes.Add(root);
      }

      // The lookup is updated before the push, so rendering the new tree finds its entries.
      Lookup.UpdateSource(lookup.Values);

      // Scans the transmitter selections and returns the first root whose subtree contains the ID.
      getTransmitterNodeID = (id) => {
        return transmitterNodes.Where(
          kv => kv.Value.Includes(id)
        ).Select(
          kv => kv.Key
        ).FirstOrDefault(); 
      };

      push(
        new Tree(all)
      );

    }

    private (TreeViewBinding , TreeColumnHandle) defineTree (
      ITreeView treeView,
      out Action<IHasID> collapsedHandler
    ){

      var treeDefintion = new TreeViewDefinition();

      var column = treeDefintion.AddColumn("Devices", 240, getNodeName);

      var binding = new TreeViewBinding(treeDefintion, treeView);

      // Toggles the ID in the definition's collapsed selection.
      collapsedHandler = (id) =>{
        var editor = treeDefintion.CollapsedSelection;
        if (editor.IsSelected(id))
          editor.Remove(id);
        else
          editor.Add(id);
      };

      return (binding, column);
    }

    class _entry : DeviceConfigEntry {

      /// <summary>
      /// Static, so it is shared by all instances of the view.
      /// </summary>
      public static IDGenerator idGen = new();

      public DisplayContext Context {get;set;}
      public IDeviceIdentifier Device {get;set;}
      public _entry(string name) : base(idGen.Next, name) {}

    }

    record fonts {

      public Font DefaultFont {get;} = FontCreator.Create(FontFamilies.Segoe, 10);
      public DevUI.Formating.FontFormat TransmitterFont {get;}

      public DevUI.Formating.FontFormat DropOffFont {
        // Built on every read from the default font, in italic.
        get => DefaultFont.Styled(FontStyle.Italic);
      }

      public DevUI.Formating.FontFormat SelectedFont {get;}

      public fonts(){

        
        // Transmitter roots use the bold title font in dark blue.
        DevUI.Formating.FontFormat transmitterFont = AppLayout.TitleFont.Styled(FontStyle.Bold);
        TransmitterFont =
          transmitterFont
          .Colored(AppColors.SynenexBlueDark);
      }


    }



  }

}
