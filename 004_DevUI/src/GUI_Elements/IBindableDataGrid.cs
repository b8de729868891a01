/*
 * Lets a grid take a TableDataBinding as its data binding.
 */
using DevUI.UserControls.ReadData;

namespace DevUI.GUI_Elements
{
    public interface IBindableDataGrid
    {
        void SetBinding(TableDataBinding binding);
    }


}
