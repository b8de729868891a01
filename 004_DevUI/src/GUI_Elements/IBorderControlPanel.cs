/*
 * Panel that hosts controls and shows a border whose pixel width and colour can be set, and whose
 * colour can be cleared.
 */
using System.Drawing;
using System.Windows.Forms;

namespace DevUI.GUI_Elements
{

    public interface IBorderControlPanel
    {
        void ShowBoarder(int pixelSize);
        void AddControl(Control c);
        void BorderColor(Color color);
        void ClearBorderColor();
    }

}
