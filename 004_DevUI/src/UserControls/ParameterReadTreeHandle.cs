/*
 * Shows a ParameterList as a tree with a name column, a configuration column and an optional
 * description column. defineTree builds the definition, binds it to the view and hands back a
 * throttled update action; one constructor returns that action to the caller, the other subscribes
 * it to a changeable list. Each update refreshes the shared parameter lookup, rebuilds the
 * parameter tree and pushes it to the binding. Name cells read the latest tree captured by the
 * closure, while value and description cells resolve the parameter by ID through parameterLookup.
 */
using DevUI.Bindings;
using DevUI.Classes;
using DevUI.Formating;
using DevUI.GUI_Elements;
using LanmeDex.Data;
using LanmeDex.Types;
using NorleRo.CleanUp;
using NorleRo.Classes;
using NorleRo.Interfaces;
using NorleRo.Linq;
using NorleRo.Reactive;
using NorleRo.Threading;

namespace DevUI.UserControls {

   public class ParameterReadTreeHandle : BaseView {

      bool ShowDescription { get; init; } = true;

      ParameterList currentList = new(false);
      public TreeFontStyling NodeFonts { get; set; } = TreeFonts.Some;

      public ParameterReadTreeHandle( ITreeView treeBinding, out Action<ParameterList> DisplayParameterList, bool showDescription = true ) {
         // Must be set before defineTree, because it decides whether the description column is
         // added.
         ShowDescription = showDescription;
         _ = defineTree( treeBinding, out DisplayParameterList );

      }

      public ParameterReadTreeHandle( ITreeView treeBinding, ICanChange<ParameterList> list, ICanChange<Selection> filter = null ) {
         filter ??= new ReadOnlyChangingObject<Selection>( ParameterLookup.Selections.All );

         _ = defineTree( treeBinding, out Action<ParameterList> apply );
         // The list subscription lives as long as this view; each emitted list goes through the
         // throttled update.
         _ = list.Subscribe( apply ).DisposeWith( this );
      }

      LockingLookup<Parameter<ParameterValue>> parameterLookup = new();

      TreeViewBinding defineTree( ITreeView tree, out Action<ParameterList> update ) {
         ParameterTree parameterTree = new();

         // parameterTree is reassigned by every update and the closure captures the variable, so
         // names come from the latest tree; entries with a value use the default font, group nodes
         // the parent-node font, and unknown IDs give empty text.
         TextProvider<IHasID> nameFormater = ( IHasID id ) => {
            FormatedString entrystring = new( "" );

            if ( parameterTree.TryGetID( id.ID, out var entry ) ) {
               entrystring = entry.Name;
               entrystring.Formating = entry.HasValue ? NodeFonts.DefaultFont : NodeFonts.ParentNodeFont;
            }
            return entrystring;
         };

         TextProvider<Parameter<ParameterValue>> valueFormater = ( Parameter<ParameterValue> v )
                  => new FormatedString( $"{v.Value}", NodeFonts.ValueFont );

         TextProvider<Parameter<ParameterValue>> description = ( Parameter<ParameterValue> v )
                  => new FormatedString( v.Description ?? "", NodeFonts.DefaultFont );

         // Turns a formatter of parameters into one of IDs: parameterLookup resolves the ID
         // against the list last passed to UpdateSource.
         Func<TextProvider<Parameter<ParameterValue>>, TextProvider<IHasID>> textForwarder = ( provider ) =>
            ( IHasID id ) => parameterLookup.Provide( provider ).Invoke( id.ID );

         TreeViewDefinition readTreeDefinition = new();

         readTreeDefinition.AddColumn( "Parameter Name", nameFormater );
         readTreeDefinition.AddColumn( "Configuration", textForwarder( valueFormater ) );

         if ( ShowDescription ) {
            readTreeDefinition.AddColumn( "Description", textForwarder( description ) ); 
         }

         TreeViewBinding binding = tree.Bind( readTreeDefinition );

         ParameterTreeQuery query = new();

         update = ( ParameterList plist ) => {
            // The lookup is updated before the push so the value and description columns can
            // resolve the new IDs when the new tree is drawn.
            parameterLookup.UpdateSource( plist );
            
            parameterTree = query.BaseTree( plist );
            // The query answers with NorleRo.Structures' tree; the view binds NorleRo.Classes' copy of it.
            binding.Push( new Tree( parameterTree.Select( n => new NodeStruct( n, n.Parent ) ) ) );
         };

         // The out value is replaced by a wrapper that throttles calls to 50 ms, so bursts of list
         // changes lead to fewer rebuilds.
         update = Timers.ThrottledCall( TimeSpan.FromMilliseconds( 50 ), update );

         return binding;
      }

   }

}
