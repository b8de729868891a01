/*
 * Turns text typed into a search box into a selection of parameters and publishes it through
 * AddParameters when the add button is clicked. initNameSearch keeps the current selection in a
 * Changeable and refills it on every text change, trying a subsystem match first and a name search
 * second, while the results caption shows what was found. The constructor keeps the add button's
 * enabled state and caption in line with the selection.
 */
using DevUI.Formating;
using DevUI.WinForms;
using LanmeDex.Parameters;
using LanmeDex.Types;
using NorleRo.CleanUp;
using NorleRo.Classes;
using NorleRo.Formatters;
using NorleRo.Reactive;

namespace DevUI.UserControls {

   public class SelectParameterView : BaseView {

      public IObservable<ParameterSelection> AddParameters { get; }

      public SelectParameterView( ISelectParameterPanel panel ) {

         _ = initNameSearch( panel.Search, ( string text ) => panel.Results.Caption = text, out var selection )
            .DisposeWith( this );

         // notify pushes a selection to the observers of AddParameters.
         AddParameters = Obsersables.Create<ParameterSelection>( out var notify );

         Disposables.Collect(
            selection.Subscribe( ( ParameterSelection sel ) => {
               panel.AddButton.IsEnabled = sel.Any();
               // Example: a selection of 3 parameters shows "Add 3 Parameter".
               panel.AddButton.Caption = sel.IsEmpty ? "No Parameter selected" : $"Add {sel.Count} Parameter";
            } ) ).DisposeWith( this );

         panel.AddButton.OnClick( () => {
            // Checked again at click time, so an empty selection is never published.
            if ( selection.Value.Any() ) {
               notify( selection.Value );
            }
         } );
      }

      private IDisposable initNameSearch( WinForms.ITextBox search, Action<string> display, out ICanChange<ParameterSelection> selection ) {
         // initializing search event handler
         Changeable<ParameterSelection> found = new( new() );
         selection = found;

         ParameterSubsystemSearch subsystemSearch = new();
         ParameterNameSearch nameSearch = ParameterNameSearch.WriteOnly;

         Action displayNone = () => {
            display( "" );
            found.Set( new ParameterSelection() { } );
         };

         return search.Subscribe( text => {
            // Empty text clears both the caption and the selection.
            if ( text == "" ) {
               displayNone();
               return;
            }

            // A subsystem match takes precedence over a name search and selects every writable
            // parameter of that subsystem.
            Validation<DeviceSubsystem> subsystem = subsystemSearch.Search( text );

            if ( subsystem.HasValue ) {

               var subSystemParameters = ParameterLookup.Subsystem( subsystem.Value )
                                                        .Where( ( Parameter f ) => f.Access.Write );

               display( $"{subsystem.Value} (subsystem)" );
               found.Set( new ParameterSelection( subSystemParameters.AsSelection() ) );
               return;
            }

            var found_parameters = nameSearch.Search( text );
            // More than 15 name matches count as no result: 16 hits clear caption and selection,
            // while 15 are all listed, joined by "; ".
            if ( found_parameters.Count() > 15 ) {
               displayNone();
               return;
            }

            display( string.Join( "; ", found_parameters.SelectNames() ) );
            found.Set( new ParameterSelection( found_parameters.AsSelection() ) );
         } );
      }

   }

}
