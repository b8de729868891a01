/*
 * A column with no name whose checked state for each row is read from a selection editor seeded
 * with an initial selection, which is empty by default.
 */
using DevUI.Formating;
using NorleRo.Classes;
using NorleRo.Interfaces;

namespace DevUI.Bindings
{
    public class TreeColumnCheckboxHandle : TreeColumnNew
    {
        public override string Name => "";

        public bool IsChecked(IHasID id) => CheckedSelection.IsSelected(id);

        public SelectionEditor CheckedSelection { get; } = new();

        /// <summary>
        /// Shows a checkbox on every row unless this predicate is replaced.
        /// </summary>
        public Predicate<IHasID> ShowCheckboxPredicate = new Predicate<IHasID>(id => true); // here with the selection

        public TreeColumnCheckboxHandle(Selection initChecked) { CheckedSelection.Set(initChecked); }

        public TreeColumnCheckboxHandle() : this(Selection.Empty) { }
    }
}
