/*
 * Flow panel control whose AddControl also hands back an out Action named removeControl, and whose
 * ClearControls empties it.
 */
using System;
using System.Windows.Forms;
using DevUI.WinForms;
using NorleRo.Classes;
using NorleRo.CleanUp;

namespace DevUI.GUI_ControlTypes;

public interface IFlowPanel : IControl
{
    void AddControl(Control control, out Action removeControl);
    void ClearControls();
}
