/*
 * Keeps the grid's row selection and behaviour.SelectedRows in step in both directions. Model
 * changes are applied to the rows' Selected flags inside changingSelection. User changes arrive
 * through SelectionChanged, which is ignored while changingSelection is flagged or skipEvent is
 * set, and are pushed back as row indices. An empty model selection deselects all rows and sets
 * the selection colors equal to the normal colors. A later cell click or non-empty selection
 * restores those colors when selection is enabled. Disposal detaches the event handlers.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevUI.GUI_Elements;
using NorleRo.Classes;
using NorleRo.Generics;
using NorleRo.Interfaces;
using NorleRo.Reactive;
using NorleRo.CleanUp;

namespace DevUI.GUI_Elements
{
    internal class GridViewSelectionHandler : DisposableObject
    {
        private readonly GridView gridView;
        private readonly IGridBindingHandle behaviour;
        private readonly GridSelectionOptions options;
        private readonly GridColorOptions colors;
        private readonly SyncFlag changingRows;
        private Selection currentSelection => behaviour.SelectedRows.Value;
        public GridViewSelectionHandler(GridView parent,IGridBindingHandle behaviour, GridSelectionOptions options, GridColorOptions colors,SyncFlag changingRows)
        {
            gridView = parent;
            this.behaviour = behaviour;
            this.options = options;
            this.colors = colors;
            this.changingRows = changingRows;
            parent.MultiSelect = options.MultiSelect;
            behaviour.SelectedRows.Subscribe(this,applySelection).DisposeWith(this);
            var selectHandler = getSelectionEventHandler(behaviour);
            var cellClickHandler = getCellClickHandler(behaviour,options.AllowEmptySelection);
            var onClearedSelectHandler = getOnClearedEventHandler();
            // With selection disabled, SelectionChanged is not wired, so user selections never
            // reach the behaviour and selected rows look unselected.
            if (options.SelectionEnabled)
            {
                gridView.SelectionChanged += selectHandler;
                gridView.SelectionChanged += onClearedSelectHandler;
            }
            else
            {
                hideSelections();
            }
            // Wired whether or not selection is enabled, so a click after a clear brings the
            // selection colors back.
            gridView.CellMouseClick += cellClickHandler;
            Disposables.Do(() =>
            {
                gridView.SelectionChanged -= selectHandler;
                gridView.CellMouseClick -= cellClickHandler;
                gridView.SelectionChanged -= onClearedSelectHandler;
            }).DisposeWith(this);
        }

        private DataGridViewCellMouseEventHandler getCellClickHandler(IGridBindingHandle behaviour,bool allowDeselect)
        {
            return (ss, ee) =>
            {
                var current = behaviour.SelectedRows.Value;
                if (clearedSelection)
                {
                    enableSelections();
                }
            };
        }
        private EventHandler getOnClearedEventHandler()
        {
            return (ss, ee) =>
            {
            };
        }
        /// <summary>
        /// Returns early shortly after a clear, and while changingSelection reports flagged;
        /// applySelection makes its grid changes through changingSelection.Locked. Otherwise the
        /// grid's selected row indices are written to SelectedRows.
        /// </summary>
        private EventHandler getSelectionEventHandler(IGridBindingHandle behaviour)
        {
            return (ss, ee) =>
            {
                if (skipEvent)
                {
                    return;
                }
                if (changingSelection.IsFlagged) return;
                var selection = getRowSelection();
                behaviour.SelectedRows.Set(this, selection);
            };
        }

        private bool mustClear(Selection current)
        {
            return clearedSelection && (current.Count > 1 || !current.Includes(0));
        }
        /// <summary>
        /// True from an empty selection until enableSelections runs again.
        /// </summary>
        bool clearedSelection = false;
        /// <summary>
        /// Set while clearSelection deselects rows and reset about 2 ms later on a thread-pool
        /// continuation.
        /// </summary>
        bool skipEvent = false;
        /// <summary>
        /// Hides the selection colors before deselecting, so nothing appears highlighted while the
        /// rows change.
        /// </summary>
        private async void clearSelection()
        {
            clearedSelection = true;
            skipEvent = true;
            hideSelections();
            setSelection(Selection.Empty);
            await Task.Delay(2).ContinueWith(_ => skipEvent = false);
        }
        SyncFlag changingSelection = new("changingSelection");
        private void enableSelections()
        {
            if (!clearedSelection) return;
            clearedSelection = false;
            if (options.SelectionEnabled) showSelections();
        }
        /// <summary>
        /// A count of 0 clears the selection. Any other count first restores the colors if they
        /// were hidden, then selects the rows.
        /// </summary>
        private void applySelection(Selection sel)
        {
            if (sel.Count == 0)
            {
                changingSelection.Locked(clearSelection);
                return;
            }
            enableSelections();
            changingSelection.Locked(() =>
            {
                setSelection(sel);
            });
        }
        /// <summary>
        /// Every row's Selected flag is set, so rows outside sel are deselected. For example, sel
        /// {0,2} on 4 rows selects rows 0 and 2 and deselects rows 1 and 3.
        /// </summary>
        private void setSelection(Selection sel)
        {
            gridView.Invoke(() =>
            {
                for (int i = 0; i < gridView.Rows.Count; i++)
                {
                    gridView.Rows[i].Selected = sel.Includes(i);
                }
            });
        }
        private Selection getRowSelection()
        {
            Selection sel = new Selection();
            foreach (DataGridViewRow row in gridView.SelectedRows)
            {
                sel.Add(row.Index);
            }
            return sel;
        }
        public ControlColor Default => colors.DefaultColor;
        public ControlColor Alternating => colors.AlternatingColor;
        public ControlColor SelectionColor => colors.SelectionColor;
        /// <summary>
        /// Selected rows take their normal colors, or the alternating colors on alternate rows when
        /// alternating is on, so a selection cannot be seen. Each ControlColor is deconstructed
        /// into a fore and back color.
        /// </summary>
        private void hideSelections()
        {
            (gridView.DefaultCellStyle.SelectionForeColor, gridView.DefaultCellStyle.SelectionBackColor) = Default;
            (gridView.AlternatingRowsDefaultCellStyle.SelectionForeColor, gridView.AlternatingRowsDefaultCellStyle.SelectionBackColor) = colors.AlternateRowColors ? Alternating : Default;
        }
        /// <summary>
        /// Normal and alternating rows both use SelectionColor while they are selected.
        /// </summary>
        public void showSelections()
        {
            (gridView.DefaultCellStyle.SelectionForeColor, gridView.DefaultCellStyle.SelectionBackColor) = SelectionColor;
            (gridView.AlternatingRowsDefaultCellStyle.SelectionForeColor, gridView.AlternatingRowsDefaultCellStyle.SelectionBackColor) = SelectionColor;
        }
    }
}
