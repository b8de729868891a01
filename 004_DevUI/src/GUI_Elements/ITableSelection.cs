/*
 * Holds a changeable multiselect flag and a bus that carries Selection values.
 */
using NorleRo.Interfaces;
using NorleRo.Reactive;

namespace DevUI.GUI_Elements
{
    public interface ITableSelection
    {
        public ICanChange<bool> Multiselect { get; }
        public IBus<Selection> SelectionBus { get; }
    }

}
