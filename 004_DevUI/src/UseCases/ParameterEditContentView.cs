/*
 * Shows two parameter grids: all write-only parameters, and the ones currently displayed.
 * Parameters move between them through arrow buttons, double-clicks and right-click menus, all of
 * which edit displayedSelection. Each change of that selection repushes the full displayed grid. A
 * search box filters the available grid by name through a 150 ms throttle.
 */
using DevUI.Formating;
using DevUI.GUI_ControlTypes;
using DevUI.GUI_Elements;
using DevUI.UserControls;
using DevUI.WinForms;
using System;
using System.Collections.Generic;
using LanmeDex.Types;
using NorleRo.Classes;
using NorleRo.CleanUp;
using NorleRo.Interfaces;
using NorleRo.Reactive;
using NorleRo.Threading;
using static DevUI.GUI_Elements.IGridBinding;
using static DevUI.GUI_Elements.IGridContent;

namespace DevUI.UseCases {
    public class ParameterEditContentView : BaseView
    {
        SelectionEditor displayedSelection = new();
        public Selection DisplayedParameter => displayedSelection;

        public ParameterEditContentView(IParameterEditContentPanel panel, out IProperty<Selection> displayed)
        {
            // The returned property reads and writes displayedSelection directly.
            displayed = new Property<Selection>(() => displayedSelection.Value, displayedSelection.Set);
            var availableGrid = parameterGrid(panel.Available.Table);
            // The available grid is filled once at construction; search only filters it.
            availableGrid.Push(ParameterLookup.All.ApplySelection(ParameterLookup.Selections.WriteOnly));

            var displayedGrid = parameterGrid(panel.Displayed.Table);

            // Each change replaces the whole displayed grid content rather than patching rows.
            displayedSelection.Subscribe(displayed => {
                displayedGrid.Push(ParameterLookup.All.ApplySelection(displayed));
            });

            var filterDisposal = searchFilter(panel.Available.Search, availableGrid.Filter);
            var buttonDisposal = Disposables.Collect(
                panel.Buttons.Right.OnClick(() => displayedSelection.Add(availableGrid.Selected.Value)),
                panel.Buttons.Left.OnClick(() => displayedSelection.Remove(displayedGrid.Selected.Value)),
                displayGridSelection(availableGrid, displayedSelection.Add),
                displayGridSelection(displayedGrid, displayedSelection.Remove)
            );

            var gridPropertyMenu = Disposables.Collect(
                availableGrid.OnRightClick(click => {
                    var sel = availableGrid.Selected.Value;
                    // A context menu appears only when at least one row is selected.
                    if (sel.NotEmpty)
                        new GUI_ControlTypes.ContextMenu()
                            .Add($"Add {sel.Count} selected", () => displayedSelection.Add(sel))
                            .Show(click.Location);
                }),
                displayedGrid.OnRightClick(click => {
                    var sel = displayedGrid.Selected.Value;
                    if (sel.NotEmpty)
                        new GUI_ControlTypes.ContextMenu("Currently Displaying")
                            .Add($"Remove {sel.Count} selected", () => displayedSelection.Remove(sel))
                            .Add("Clear all displayed", displayedSelection.Clear)
                            .Show(click.Location);
                })
            );
        }

        IDisposable searchFilter(ITextBox search, filter gridFilter) {
            Func<string, Selection> searchFunc = (input) 
                => ParameterNameSearch.WriteOnly.Search(input).AsSelection();

            Action<string> applySearch = (input) => {
                // Empty input removes the filter instead of searching for an empty name.
                if (input == "") { 
                    gridFilter.ClearFilter();
                    return;
                }

                gridFilter.FilterIDs(searchFunc(input));
            };

            // Search runs through a throttle, so rapid typing does not search on each keystroke.
            var throttledSearchResult = Timers.ThrottledCall(TimeSpan.FromMilliseconds(150), applySearch);

            return Disposables.Collect(
                search.Subscribe(throttledSearchResult),
                search.SubscribeAbort(() => search.SetCaption("")));
        }

        IGridBinding parameterGrid(IGridView grid) {
            DataGridDefinition tableDefinition = new() {
                BehaviourOptions = new() { AllowDoubleClicks = true },
                StylingOptions = new() { ShowGridlines = false }
            };

            // Maps a row's parameter ID to its text; an unknown ID yields an empty string.
            TextProvider<int> definitionProvider(Func<Parameter, FormatedString> provider)
                => new((id) => ParameterLookup.ID.TryGetValue(id, out var Parameter)
                        ? provider(Parameter)
                        : (FormatedString)"");
            // Uppercase two-digit hex, e.g. subsystem value 10 shows as "0A".
            tableDefinition.AddColumn("", definitionProvider(p => (FormatedString)$"{((int)p.Definition.Subsystem):X2}"))
                .SetWidth(50).AlignCenter();
            tableDefinition.AddColumn("", definitionProvider(p => (FormatedString)$"{p.Definition.Parameter:X2}"))
                .SetWidth(50).AlignCenter();

            tableDefinition.AddColumn("Parameter", definitionProvider(p => (FormatedString)p.Name));

            return grid.BindGrid(tableDefinition, "definition");
        }

        IDisposable displayGridSelection(IGridBinding grid, Action<Selection> action)
            => grid.OnDoubleClick(async (click) => {
                // The selection is read after a 50 ms wait, and the action runs only when at most
                // one row is selected and it includes the clicked row, so a multi-row selection is
                // not moved by a double-click.
                await Timers.WaitAsync(50);
                var selection = grid.Selected.Value;
                if (selection.Count <= 1 && selection.Includes(click))
                    action(selection);
            });
    }
}
