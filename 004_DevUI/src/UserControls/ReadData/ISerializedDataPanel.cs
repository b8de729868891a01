/*
 * Shows a TableDataBinding and can be reset.
 */
namespace DevUI.UserControls.ReadData
{
    public interface ISerializedDataPanel
    {
        void SetBinding(TableDataBinding dataBinding);
        void Reset();
    }
}
