/*
 * Renders a text input linked to an HTML datalist of the names in Values. A change event looks the
 * entered name up in Values and reports the match through OnChanged. Each instance draws one value
 * from a static generator at construction, so its input and datalist ids differ from those of
 * other instances on the page. Which input variant renders depends on state: a placeholder when
 * Values is empty, an input prefilled with Selected's name, or a prompt to select.
 */
using NorleRo.Interfaces;
using NorleRo.Linq;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;


namespace FrontEnd.Razor.Inputs
{
    public class ComboBox : ComponentBase
    {
        /// <summary>
        /// Blazor's scoped-CSS attribute, added to every element so the component's isolated styles
        /// reach them; the literal must match the scope of the generated stylesheet.
        /// </summary>
        private const string Scope = "b-8j2h75mgns";

        [Parameter]
        public IHasName? Selected { get; set; }

        [Parameter, EditorRequired]
        public IEnumerable<IHasName> Values { get; set; }

        [Parameter]
        public string Name { get; set; } = "values";


        [Parameter]
        public Action<IHasName> OnChanged { get; set; } = _ => { };


        /// <summary>
        /// Static, so every ComboBox draws from the same generator and successive instances get
        /// successive values.
        /// </summary>
        private static IDGenerator idGen = new();

        private string id { get; }
        private string optionsID { get; }

        public ComboBox()
        {
            // Both ids reuse the same value, which pairs each input's list attribute with its own
            // datalist.
            var value = idGen.Next;
            id = $"combobox{value}";
            optionsID = $"comboboxOptions{value}";
        }

        private void selectionHandler(ChangeEventArgs e)
        {
            // The lookup uses == on Name, an ordinal, case-sensitive match, so text that matches
            // no entry is ignored. When names are duplicated, TryGet decides which entry is
            // picked. Selected is set before OnChanged runs.
            if (e.Value is string value && Values.TryGet(v => v.Name == value, out var v_))
            {
                Selected = v_;
                OnChanged.Invoke(v_!);
            }
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "ComboBox");
            builder.AddAttribute(2, Scope);

            // An empty Values renders a placeholder input in place of the selection input
            // below, so only one input carries the id.
            if (empty)
            {
                // This variant has no onchange handler, so typing into it never sets Selected or
                // raises OnChanged.
                builder.OpenElement(3, "input");
                builder.AddAttribute(4, "class", "empty");
                builder.AddAttribute(5, "list", optionsID);
                builder.AddAttribute(6, "id", id);
                builder.AddAttribute(7, "placeholder", "No " + Name + " available");
                builder.AddAttribute(8, Scope);
                builder.CloseElement();
            }

            else if (Selected != null)
            {
                builder.OpenElement(9, "input");
                builder.AddAttribute(10, "list", optionsID);
                // The value is written on each render, so a parent that changes Selected sees the
                // new name shown.
                builder.AddAttribute(11, "value", Selected.Name);
                builder.AddAttribute(12, "id", id);
                builder.AddAttribute(13, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, selectionHandler));
                builder.AddAttribute(14, Scope);
                builder.CloseElement();
            }
            else
            {
                builder.OpenElement(15, "input");
                builder.AddAttribute(16, "list", optionsID);
                builder.AddAttribute(17, "id", id);
                builder.AddAttribute(18, "placeholder", "Please select " + Name);
                builder.AddAttribute(19, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, selectionHandler));
                builder.AddAttribute(20, Scope);
                builder.CloseElement();
            }

            // The datalist renders in every branch; with an empty Values it has no option
            // elements.
            builder.OpenElement(21, "datalist");
            builder.AddAttribute(22, "id", optionsID);
            builder.AddAttribute(23, "class", "dataList");
            builder.AddAttribute(24, Scope);
            foreach (IHasName option in Values)
            {
                builder.OpenElement(25, "option");
                builder.AddAttribute(26, "class", "option");
                builder.AddAttribute(27, "value", option.Name);
                builder.AddAttribute(28, Scope);
                builder.CloseElement();
            }
            builder.CloseElement();

            builder.CloseElement();
        }

        private bool empty => !Values.Any();
    }
}
