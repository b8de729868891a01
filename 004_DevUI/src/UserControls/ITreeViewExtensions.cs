/*
 * Connects a tree view definition to a TreeViewBinding that holds the shown Tree in a Changeable
 * and owns the cached text of its columns. Bind creates the binding, names it after the caller's
 * definition expression and ties the view's own binding subscription to the binding's lifetime.
 * Each column gets a requestupdate callback that invalidates that row in every handle column and
 * redraws. Pushing a tree or a parameter selection clears all handle caches before the new tree is
 * published.
 */
using System.Runtime.CompilerServices;
using NorleRo.CleanUp;
using NorleRo.Classes;
using NorleRo.Interfaces;
using NorleRo.Linq;
using NorleRo.Reactive;

namespace DevUI.UserControls {

   internal class TreeViewRunTimeCheck {
      public void ReportActivity( TreeViewBinding binding, Bindings.ITreeView view ) {

      }
   }

   public static class ITreeViewExtensions {

      /// <summary>
      /// CallerArgumentExpression fills name with the source text of the definition argument, e.g.
      /// Bind(readTreeDefinition) names the binding "readTreeDefinition".
      /// </summary>
      public static TreeViewBinding Bind( this Bindings.ITreeView self, Bindings.TreeViewDefinition definition, [CallerArgumentExpression(nameof( definition ) )] string name = "" ) {
         TreeViewBinding binding = new TreeViewBinding( definition, self ).Named( name );

         // The subscription returned by the view is disposed together with the binding, which is a
         // Scope.
         self.Bind( binding, definition ).DisposeWith( binding );
         return binding;
      }
   }

   public class TreeViewBinding : Scope, IMayHaveName {

      private readonly DevUI.Bindings.ITreeView view;

      public string Name { get; set; } = "";

      public ICanChange<Tree> Binding => binding;
      public Signal EmptyCellClick { get; } = new();

      public TreeViewBinding( Bindings.TreeViewDefinition definition, Bindings.ITreeView view ) {
         // Only TreeColumnHandle columns keep caches, so only they are kept for clearing and
         // invalidating.
         columnHandles = [ .. definition.Columns.SelectType<Bindings.TreeColumnHandle>() ];
         this.view = view;
         // Lets a column ask for a single row to be redrawn without holding a reference to the
         // binding.
         definition.Columns.ForEach( ( Bindings.TreeColumnNew c ) => {
            c.requestupdate = ( IHasID id ) => {
               RefreshRow( id );
            };
         } );
      }

      /// <summary>
      /// Starts as Tree.Empty so Binding has a value before the first push.
      /// </summary>
      Changeable<Tree> binding = new( Tree.Empty );
      static TreeViewRunTimeCheck runtime = new();

      List<Bindings.TreeColumnHandle> columnHandles = [];
      LanmeDex.Types.ParameterTreeQuery treeQuery = new();


      public void PushParameterSelection( Selection selection ) {
         var toPush = treeQuery.FromSelection( selection );
         // The query answers with NorleRo.Structures' tree; the view binds NorleRo.Classes' copy of it.
         Push( new Tree( toPush.Select( n => new NodeStruct( n, n.Parent ) ) ) );
      }

      public void Push( Tree tree ) {
         _push( tree );
      }

      /// <summary>
      /// Caches are cleared before Set so that anything reacting to the new tree reads fresh cell
      /// text rather than entries cached for the previous tree.
      /// </summary>
      private void _push( Tree tree ) {
         columnHandles.ForEach( ( Bindings.TreeColumnHandle h ) => {
            h.ClearCache();
         } );
         binding.Set( tree );
      }

      /// <summary>
      /// Keeps the same tree but drops all cached cells and redraws, for when values changed
      /// without a new tree.
      /// </summary>
      public void RefreshContent() {
         columnHandles.ForEach( ( Bindings.TreeColumnHandle h ) => {
            h.ClearCache();
         } );
         view.RefreshTree();
      }

      /// <summary>
      /// Only the given ID is invalidated in each column, yet the whole tree is redrawn.
      /// </summary>
      public void RefreshRow( IHasID id ) {
         columnHandles.ForEach( ( Bindings.TreeColumnHandle h ) => {
            h.Invalidate( id );
         } );

         view.RefreshTree();
      }
   }
}
