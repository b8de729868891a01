/*
 * Groups reception test controls into two nested records: ports pairs a port combo box with a
 * connect check box, and test holds a start button and three labels.
 */
using System.Windows.Forms;
using DevUI.GUI_Elements;
using DevUI.WinForms;
using NorleRo.Classes;
using NorleRo.Interfaces;
using NorleRo.Threading;

namespace DevUI.UserControls
{
    public interface IReceptionTestPanel
    {
        public record ports(IBusComboBox Available, ICheckBox Connect);
        public record test(IButton Start, ILabel Info, ILabel TestItem, ILabel Value);
        
        ports CommPort { get; }
        test ReceptionTest { get; }
    }

}
