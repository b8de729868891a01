/*
 * Lets a control accept files dropped onto it. Dragging offers a copy effect only when file-drop
 * data is present, and a drop passes the file paths to the callback. Disposing the object detaches
 * both handlers but leaves AllowDrop set.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NorleRo.CleanUp;

namespace DevUI.WinForms
{
    public class ControlDragAndDrop : DisposableObject
    {
        private readonly System.Action<IEnumerable<string>> onDrop;

        public ControlDragAndDrop(System.Windows.Forms.Control c, System.Action<IEnumerable<string>> onDrop)
        {
            this.onDrop = onDrop;
            c.AllowDrop = true;
            // The handlers are kept in locals so that the same delegate instances can be removed
            // on dispose.
            DragEventHandler handlerEnter = DragEnter;
            DragEventHandler handlerDrop = DragDrop;
            c.DragEnter += handlerEnter;
            c.DragDrop += handlerDrop;
            this.AddDisposable(() =>
            {
                c.DragEnter -= handlerEnter;
                c.DragDrop -= handlerDrop;
            });
        }

        private void DragEnter(object sender, DragEventArgs e)
        {
            // Effect stays at none for any other data, so the drop is refused and DragDrop is not
            // raised for it.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
                e.Effect = DragDropEffects.Copy;
        }

        private void DragDrop(object sender, DragEventArgs e)
        {
            var files = (string[])e.Data.GetData(DataFormats.FileDrop);
            onDrop(files);
        }
    }
}
