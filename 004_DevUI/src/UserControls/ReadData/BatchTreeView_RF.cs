using DevUI.Bindings.TreeBindings;
using DevUI.Formating;
using System;
using System.Drawing;
using DallaDex.Data;
using LanmeDex.Data;
using NorleRo.Classes;

namespace DevUI.UserControls.ReadData
{
    /// <summary>
    /// tree view for read batches that require direct requests for data on the selected read page.
    /// Request indicated by clicking left or the root node and selecting a text field
    /// </summary>
    public class BatchTreeView_RF : DataBatchTreeView
    {
        /// <summary>
        /// One font set per tree, reused for every page label.
        /// </summary>
        private fonts Fonts = new();

        public BatchTreeView_RF(IBatchTreePanel tree) : base(tree)
        {
            DisplayContextMenu = true;
        }

        protected override FormatedString formatText(Page page)
        {
            var text = new FormatedString(page.ToString(), Fonts.DefaultFont);
            // Selected wins over cached; a page that is neither keeps the gray default font.
            if (IsSelected(page))
                text = new FormatedString((string)text, Fonts.SelectedFont);
            else if (IsCached(page))
                text = new FormatedString((string)text, Fonts.CachedFont);
            return text;
        }

        protected override void leftClickHandler(Page page, SelectionEditor collapsedSet, Action showContextmenu)
        {
            // Clicking a page expands it again by removing it from the collapsed set.
            collapsedSet.Remove(page);

            // Uncached pages show the context menu instead of requesting data, so the user picks
            // the request there.
            if (!IsCached(page))
            {
                showContextmenu();
                return;
            }
                
            // Cached pages are requested straight away without the menu.
            request.Set(page);
            
        }

        /// <summary>
        /// font configuration for this tree
        /// </summary>
        private record fonts()
        {
            public FontFormat DefaultFont { get; } = FontCreator.Create(FontFamilies.Arial, 8).Colored(Color.Gray);
            public FontFormat SelectedFont { get; } = FontCreator.Create(FontFamilies.Arial, 8).Colored(Color.DarkGreen).Styled(System.Drawing.FontStyle.Bold);
            public FontFormat SubselectedFont { get; } = FontCreator.Create(FontFamilies.Arial, 8).Colored(Color.DarkGreen);
            public FontFormat CachedFont { get; } = FontCreator.Create(FontFamilies.Arial, 8).Colored(Color.Black);
        }
    };
}
