/*
 * A component that switches a panel between plain-text and table display each time its plain-text
 * flag emits, and disposes that subscription along with itself.
 */
using DevUI.UserControls;
using DevUI.WinForms;
using LanmeDex.Data;
using NorleRo.CleanUp;

namespace DevUI.DataDisplay
{
    public class DataDisplayPanelBehaviour : Component
    {
        public DataDisplayPanelBehaviour(IDataDisplayPanelBase panel)
        {
            panel.PlainText.Subscribe(doPlain =>
            {
                if (doPlain)
                    panel.Display.OnPlainText();
                else
                    panel.Display.OnTableView();
            }).DisposeWith(this);
          
        }
    }
}
