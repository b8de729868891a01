/*
 * A cleanable binding that receives StyledTable pushes, and a handle that exposes a changeable
 * StyledTable as its content.
 */
using System.Windows.Forms;
using NorleRo.CleanUp;
using NorleRo.Generics;
using NorleRo.Logging;

namespace DevUI.GUI_Elements
{
    public interface ITableBinding : ICleanUp
    {
        void Push(StyledTable table);
    }

    public interface IGridTableHandle
    {
        NorleRo.Reactive.ICanChange<StyledTable> ContentBinding { get; }
    }
}
