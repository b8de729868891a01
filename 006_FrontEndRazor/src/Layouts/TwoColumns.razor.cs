/*
 * Lays out two render fragments side by side when both are supplied. Otherwise it falls back to a
 * single div holding whichever fragment exists.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace FrontEnd.Razor.Layouts
{
    public class TwoColumns : ComponentBase
    {
        /// <summary>
        /// Scoped-CSS attribute added to every element this component emits.
        /// </summary>
        private const string Scope = "b-jhglohsoz1";

        [Parameter]
        public RenderFragment? LeftColumn { get; set; }
        [Parameter]
        public RenderFragment? RightColumn { get; set; }

        /// <summary>
        /// Requires both fragments to be non-null; a single fragment, or none, takes the
        /// single-column path.
        /// </summary>
        private bool hasTwoColumns => LeftColumn != null && RightColumn != null;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (hasTwoColumns)
            {
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "TwoColumns");
                builder.AddAttribute(2, Scope);

                builder.OpenElement(3, "div");
                builder.AddAttribute(4, "class", "left");
                builder.AddAttribute(5, Scope);
                builder.AddContent(6, LeftColumn);
                builder.CloseElement();

                builder.AddMarkupContent(7, "\r\n\r\n        ");

                builder.OpenElement(8, "div");
                builder.AddAttribute(9, "class", "right");
                builder.AddAttribute(10, Scope);
                builder.AddContent(11, RightColumn);
                builder.CloseElement();

                builder.CloseElement();
                return;
            }

            builder.OpenElement(12, "div");
            builder.AddAttribute(13, "class", "single");
            builder.AddAttribute(14, Scope);
            // Example: with only RightColumn set, hasTwoColumns is false and LeftColumn is null,
            // so RightColumn goes into the single div. With neither set, the single div renders
            // empty.
            if (LeftColumn != null)
            {
                builder.AddContent(15, LeftColumn);
            }
            else if (RightColumn != null)
            {
                builder.AddContent(16, RightColumn);
            }
            builder.CloseElement();
        }
    }
}
