/*
 * Extension methods that bind list boxes and tree views to content and click callbacks, each
 * returning one IDisposable that ends the subscriptions it made. Overloads taking plain content
 * set the items once and hook clicks; overloads taking changeable content add a subscription that
 * sets the items again on every change. The typed overloads turn each value into a
 * DeviceConfigEntry of its ID and display text, kept in a private Changeable, and map a clicked
 * entry back to the current value by ID before calling the typed callback.
 */
using LanmeDex.Types;
using NorleRo.Classes;
using NorleRo.Interfaces;
using NorleRo.Linq;
using NorleRo.Reactive;
using CleanUp = NorleRo.CleanUp;

namespace DevUI.UserControls {

   public static class BindableTreeViewExtensions {

      /// <summary>
      /// A null onClick is replaced by a no-op, so the Clicked subscription always has a handler;
      /// disposing the result ends only that subscription, the items stay set.
      /// </summary>
      public static IDisposable BindTo( this WinForms.IListBox self, IEnumerable<IEntry> content, Action<IEntry> onClick ) {
         self.Set( content );
         return self.Clicked.Subscribe( onClick ?? ( _ => { } ) );
      }

      public static IDisposable BindTo( this WinForms.IListBox self, IEnumerable<IEntry> content ) => self.BindTo( content, _ => { } );

      public static IDisposable BindTo( this Bindings.ITreeView self, ICanChange<Tree> content, Action<IEntry> onClick )
         => BindTo( self, content, "", onClick );

      /// <summary>
      /// The column text is looked up through content.Value when a cell is drawn, so names follow
      /// the current tree rather than the tree present at binding time; clicks resolve the ID
      /// against the current tree the same way.
      /// </summary>
      public static IDisposable BindTo( this Bindings.ITreeView self, ICanChange<Tree> content, string ColumnName, Action<IEntry> onClick ) {
         Bindings.TreeViewDefinition reactive = new();
         var column = reactive.AddColumn( ColumnName, ( IHasID id ) => content.Value.Get( id ).Name );
         TreeViewBinding view = new( reactive, self );

         // Disposing the result drops both the push of new trees into the view and the column
         // click subscription.
         return CleanUp.Disposables.Collect(
                  content.Subscribe( view.Push ),
                  column.IsClicked.Subscribe( ( IHasID id ) => onClick( content.Value.Get( id ) ) )
               );
      }

      /// <summary>
      /// The first call sets the current items and hooks clicks, while the subscription sets the
      /// items again whenever content changes.
      /// </summary>
      public static IDisposable BindTo( this WinForms.IListBox self, ICanChange<List<IEntry>> content, Action<IEntry> onClick = null ) {
         return CleanUp.Disposables.Collect(
                  self.BindTo( content.Value, onClick ),
                  content.Subscribe( self.Set )
               );
      }

      public static IDisposable BindTo<TValue>( this WinForms.IListBox self, ICanChange<IReadOnlyList<TValue>> content, Func<TValue, string> Display, Action<TValue> onClick = null )
            where TValue : IHasID {

         Changeable<List<DeviceConfigEntry>> _content = new( new List<DeviceConfigEntry>() );
         Action<IEntry> onClickWrapper = ( IEntry val ) => {
            // The clicked entry is matched by ID against the list current at click time; if no
            // value has that ID the click is ignored, and a null onClick is skipped.
            if ( content.Value.TryGetID( val, out TValue value ) ) {
               onClick?.Invoke( value );
            }
         };

         return CleanUp.Disposables.Collect(
                  self.BindToChangable( _content, onClickWrapper ),

                  content.Subscribe( ( IReadOnlyList<TValue> value ) => {
                     // Each change builds a fresh list, e.g. values with IDs 3 and 7 shown as "A"
                     // and "B" become entries (3, "A") and (7, "B").
                     _content.Value = [ .. value.Select( a => new DeviceConfigEntry( a.ID, Display( a ) ) ) ];
                  } )
               );
      }

      /// <summary>
      /// Same projection as the overload above, fed by an IObservableList instead of a changeable
      /// read-only list.
      /// </summary>
      public static IDisposable BindToChangable<TValue>( this WinForms.IListBox self, IObservableList<TValue> content, Func<TValue, string> Display, Action<TValue> onClick = null  )
        where TValue : IHasID {
         Changeable<List<DeviceConfigEntry>> _content = new( new List<DeviceConfigEntry>() );

         void OnCLick( IEntry val ) {
            if ( content.Value.TryGetID( val, out TValue value ) ) {
               onClick?.Invoke( value );
            }
         }

         return CleanUp.Disposables.Collect(
              self.BindToChangable( _content, OnCLick ),

              content.Subscribe( value => {
                 _content.Value = [ .. value.Select( a => new DeviceConfigEntry( a.ID, Display( a ) ) ) ];
              }
           ) );
      }


      /// <summary>
      /// Shared end point of the typed overloads: sets the current entries, hooks clicks, then
      /// re-sets the entries on each change of the Changeable.
      /// </summary>
      public static IDisposable BindToChangable( this WinForms.IListBox self, Changeable<List<DeviceConfigEntry>> content, Action<IEntry> onClick = null ) {
         return CleanUp.Disposables.Collect(
                  self.BindTo( content.Value, onClick ),
                  content.Subscribe( self.Set )
               );
      }

   }
}
