/*
 * Grid binding that combines content pushing and cleanup with a selection bus, click events and ID
 * filtering through the nested filter interface.
 */
using DevUI.Formating;
using NorleRo.CleanUp;
using NorleRo.Interfaces;
using NorleRo.Logging;
using NorleRo.Reactive;
using NorleRo.Generics;
using System.Windows.Forms;
using DevUI.UserControls;

namespace DevUI.GUI_Elements
{
    public interface IGridBinding : IGridContent, ICleanUp
    {
        NorleRo.Reactive.IBus<Selection> Selected { get;}

        DataGridClickEvents ClickEvents { get; }

        filter Filter { get; }
        /// <summary>
        /// Nested, so outside code refers to it as IGridBinding.filter.
        /// </summary>
        public interface filter    
        {
            void FilterIDs(Selection IDs);
            void ClearFilter();
        }
    }
}
