/*
 * Renders one bare input element chosen by the Kind string: a text box, a text area, a select, a
 * checkbox or, for any other value, a table. Text and IsChecked are fields, so values written by
 * their binders persist across rerenders of the same instance. Every branch returns after closing
 * its element, so exactly one template renders.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace FrontEnd.Razor.Templates
{
    public class InputTemplates : ComponentBase
    {
        /// <summary>
        /// Compared with ==, which is ordinal and case-sensitive, so for example "ComboBox" does
        /// not match "Combobox" and falls through to the table.
        /// </summary>
        [Parameter]
        public string Kind { get; set; } = "";

        /// <summary>
        /// Shared by the TextBox and TextArea templates.
        /// </summary>
        string? Text;

        /// <summary>
        /// Checked state of the Checkbox template, kept across renders.
        /// </summary>
        bool IsChecked;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (Kind == "TextBox")
            {
                Action<KeyboardEventArgs> keyUp = _ => { };
                Action<ChangeEventArgs> changed = _ => { };

                builder.OpenElement(0, "input");
                builder.AddAttribute(1, "class", "");
                builder.AddAttribute(2, "type", "text");
                builder.AddAttribute(3, "placeholder", "placeholder");
                builder.AddAttribute(4, "onkeyup", EventCallback.Factory.Create<KeyboardEventArgs>(this, keyUp));
                builder.AddAttribute(5, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, changed));
                builder.AddAttribute(6, "value", BindConverter.FormatValue(Text));
                // The binder writes each edit into the Text field, and the rerender triggered by
                // the EventCallback writes it back as value.
                builder.AddAttribute(7, "oninput", EventCallback.Factory.CreateBinder(this, value => Text = value, Text));
                builder.SetUpdatesAttributeName("value");
                builder.CloseElement();
                return;
            }

            // Uses the same Text field as the TextBox branch, so if Kind changes on the same
            // instance, the typed text carries over.
            if (Kind == "TextArea")
            {
                Action<ChangeEventArgs> changed = _ => { };
                Action<KeyboardEventArgs> keyUp = _ => { };

                builder.OpenElement(8, "textarea");
                builder.AddAttribute(9, "class", "");
                builder.AddAttribute(10, "rows", "5");
                builder.AddAttribute(11, "placeholder", "Enter multi-line text...");
                builder.AddAttribute(12, "spellcheck", "false");
                builder.AddAttribute(13, "onkeyup", EventCallback.Factory.Create<KeyboardEventArgs>(this, keyUp));
                builder.AddAttribute(14, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, changed));
                builder.AddAttribute(15, "value", BindConverter.FormatValue(Text));
                builder.AddAttribute(16, "oninput", EventCallback.Factory.CreateBinder(this, value => Text = value, Text));
                builder.SetUpdatesAttributeName("value");
                builder.CloseElement();
                return;
            }

            if (Kind == "Combobox")
            {
                List<(string, object)> options = new();
                object? SelectedValue = null;

                builder.OpenElement(17, "select");
                builder.AddAttribute(18, "value", BindConverter.FormatValue<object?>(SelectedValue));
                builder.AddAttribute(19, "onchange", EventCallback.Factory.CreateBinder<object?>(this, value => SelectedValue = value, SelectedValue));
                builder.SetUpdatesAttributeName("value");
                foreach (var (label, value) in options)
                {
                    builder.OpenElement(20, "option");
                    builder.AddAttribute(21, "value", value);
                    builder.AddContent(22, label);
                    builder.CloseElement();
                }
                builder.CloseElement();
                return;
            }

            if (Kind == "Checkbox")
            {
                builder.OpenElement(23, "input");
                builder.AddAttribute(24, "type", "checkbox");
                builder.AddAttribute(25, "checked", BindConverter.FormatValue(IsChecked));
                // The binder converts the checked change to a bool and stores it in IsChecked.
                builder.AddAttribute(26, "onchange", EventCallback.Factory.CreateBinder(this, value => IsChecked = value, IsChecked));
                // Tells the renderer that the binder updates the checked property rather than
                // value.
                builder.SetUpdatesAttributeName("checked");
                builder.CloseElement();
                return;
            }

            // Reached for every Kind not matched above, including the default empty string.
            builder.OpenElement(27, "table");
            builder.AddMarkupContent(28, "<thead><tr><th>Subsystem</th>\r\n                <th>Next ID</th>\r\n                <th>Unsed Ranges</th></tr></thead>\r\n        ");
            builder.OpenElement(29, "tbody");
            foreach (string row in Array.Empty<string>())
            {
                builder.OpenElement(30, "tr");
                builder.OpenElement(31, "td");
                builder.AddContent(32, row);
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();
        }
    }
}
