using DevUI.Bindings.TreeBindings;
using DevUI.Formating;
using System;
using System.Drawing;
using DallaDex.Data;
using LanmeDex.Data;
using IPage = LanmeDex.Data.IPage;
using NorleRo.Classes;
using NorleRo.Interfaces;

namespace DevUI.UserControls.ReadData
{
    /// <summary>
    /// tree view for read batches that require direct requests for data on the selected read page.
    /// Request indicated by clicking left or the root node and selecting a text field
    /// </summary>
    public class BatchTreeView_USB(IBatchTreePanel tree) : DataBatchTreeView(tree)
    {
        private fonts Fonts = new();
        protected override FormatedString formatText(Page page)
        {
            // Only selection changes the font; this tree has no cached style.
            var text = new FormatedString(page.ToString(), Fonts.DefaultFont);
            if (IsSelected(page))
                text = new FormatedString((string)text, Fonts.SelectedFont);
            return text;
        }

        public override void RequestFailed(IPage errorRequest)
        {
            // Requests that carry no ID are ignored.
            if (errorRequest is not IHasID page) return;

            // Redraws only when the failed page is the selected one, so its shown state matches
            // the failed request.
            if (IsSelected(errorRequest)) Refresh();
        }

        protected override void leftClickHandler(Page page, SelectionEditor collapsedSet, Action showContextmenu)
        {
            collapsedSet.Remove(page);
            // Unlike the cached-aware tree, every left click requests the page at once.
            request.Set(page);
        }

        /// <summary>
        /// font configuration for this tree
        /// </summary>
        private record fonts()
        {
            public FontFormat DefaultFont { get; } = FontCreator.Create(FontFamilies.Arial, 8);
            public FontFormat SelectedFont { get; } = FontCreator.Create(FontFamilies.Arial, 8).Colored(Color.DarkGreen).Styled(System.Drawing.FontStyle.Bold);
            public FontFormat SubselectedFont { get; } = FontCreator.Create(FontFamilies.Arial, 8).Colored(Color.DarkGreen);
        }
    };
}
