/*
 * Extension helpers that add to a ContextMenuStrip either a text item whose click runs a
 * parameterless action, or a ToolStripLabel in bold that serves as a heading.
 */
using DevUI.Formating;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevUI.GUI_ControlTypes;

public static class ContextMenuStripExtensions
{
    public static void AddItem(this ContextMenuStrip self, string name, Action ClickHandler)
    {
        self.Items.Add(
            name, null, (ss, ee) => ClickHandler()
            );
    }
    public static void AddTitle(this ContextMenuStrip self, string name)
    {
        var label = new ToolStripLabel(name);
        label.Font = self.Font.AsBold();
        self.Items.Add(label);
            
    }

}
