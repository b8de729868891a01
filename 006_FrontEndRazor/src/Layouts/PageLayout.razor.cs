/*
 * Page shell with a header row, a collapsible navigation pane and a content area, all nested
 * inside an outer PageLayout div and an inner layout div. Clicking the hamburger icon flips
 * NavHidden, and the EventCallback rerender then shows or hides both the title and the Navigation
 * fragment. FullScreen adds a fullScreen class to the outer div. NavHidden is a parameter, so a
 * parent rerender that supplies it overwrites the toggled state.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace FrontEnd.Razor.Layouts
{
    public class PageLayout : ComponentBase
    {
        private const string Scope = "b-hd8c233rrx";

        [Parameter]
        public string? Title { get; set; }
        /// <summary>
        /// When FullScreen is false this is empty, which leaves a trailing space in the class list.
        /// </summary>
        private string fullScreenCSS { get => FullScreen ? "fullScreen" : ""; }
        [Parameter]
        public RenderFragment? Header { get; set; }
        [Parameter]
        public RenderFragment? Navigation { get; set; }
        [Parameter][EditorRequired]
        public RenderFragment? Content { get; set; }
        /// <summary>
        /// Starts true, so the title and navigation stay collapsed until the hamburger is first
        /// clicked.
        /// </summary>
        [Parameter]
        public bool NavHidden { get; set; } = true;
        [Parameter]
        public bool FullScreen { get; set; } = true;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "PageLayout " + fullScreenCSS);
            builder.AddAttribute(2, Scope);

            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "layout HNC");
            builder.AddAttribute(5, Scope);

            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "Header");
            builder.AddAttribute(8, Scope);

            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "hamTitle");
            builder.AddAttribute(11, Scope);

            builder.OpenElement(12, "div");
            builder.AddAttribute(13, "class", "mdi mdi-menu hamburger");
            builder.AddAttribute(14, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => NavHidden = !NavHidden));
            builder.AddAttribute(15, Scope);
            builder.CloseElement();

            // Needs both a non-null Title and an open pane; an empty string still renders an empty
            // h2.
            if (Title != null && !NavHidden)
            {
                builder.OpenElement(16, "h2");
                builder.AddAttribute(17, "class", "Title");
                builder.AddAttribute(18, Scope);
                builder.AddContent(19, Title);
                builder.CloseElement();
            }
            builder.CloseElement();

            builder.AddMarkupContent(20, "\r\n\r\n\r\n            ");
            // Header follows the hamburger block inside the Header div; a null fragment adds
            // nothing.
            builder.AddContent(21, Header);
            builder.CloseElement();

            if (!NavHidden)
            {
                builder.OpenElement(22, "div");
                builder.AddAttribute(23, "class", "Navigation");
                builder.AddAttribute(24, Scope);
                builder.AddContent(25, Navigation);
                builder.CloseElement();
            }
            else
            {
                // The collapsed state still emits an empty Navigation div. Its scope attribute is
                // written literally here, so it has to match Scope for scoped styles to reach this
                // div.
                builder.AddMarkupContent(26, "<div class=\"Navigation navHidden\" b-hd8c233rrx></div>");
            }

            builder.OpenElement(27, "div");
            builder.AddAttribute(28, "class", "Content");
            builder.AddAttribute(29, Scope);
            builder.AddContent(30, Content);
            builder.CloseElement();

            // Closes the layout div and then the outer PageLayout div, in that order, matching the
            // nesting opened at the top.
            builder.CloseElement();
            builder.CloseElement();
        }
    }
}
