/*
 * Builds a popup menu through chained calls on a wrapped ContextMenuStrip that has its image
 * margin turned off, then shows it at a screen point. Titles, clickable entries, separators and
 * submenus are added in call order, and each Add or Seperator returns the same instance so calls
 * can be chained.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DevUI.GUI_ControlTypes
{
    public class ContextMenu
    {
        /// <summary>
        /// Each read builds a new list from the strip, so adding to or removing from the returned
        /// list does not change the menu.
        /// </summary>
        public List<ToolStripItem> Items
        {
            get
            {
                return getItems();
            }
        }

        private List<ToolStripItem> getItems()
        {
            var ret = new List<ToolStripItem>();
            foreach(ToolStripItem c in strip.Items)
            {
                ret.Add(c);
            }
            return ret;
        }

        ContextMenuStrip strip = new ContextMenuStrip();

        public ContextMenu()
        {
            strip.ShowImageMargin = false;
        }
        public ContextMenu(string title) : this()
        {
            Add(title);
        }

        public ContextMenu Add(string name, ContextMenu other)
        {
            var menu = new ToolStripMenuItem(name);
            // The loop runs over that copied list, not over the other strip's own item collection.
            other.Items.ForEach(i => menu.DropDownItems.Add(i));
            strip.Items.Add(menu);
            return this;
            
        }

        public ContextMenu Add(string title)
        {
            strip.AddTitle(title);
            return this;
        }
        public ContextMenu Add(string name, Action clickHandler)
        {
            strip.AddItem(name, clickHandler);
            return this;
        }
        public ContextMenu Seperator()
        {
            strip.Items.Add(new ToolStripSeparator());
            return this;
        }

        public void Show(Point location)
        {
            strip.PerformLayout();
            strip.Show(location);

        }


    }
}
