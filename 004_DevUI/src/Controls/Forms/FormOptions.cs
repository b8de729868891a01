/*
 * Prepares a Form that hosts a ConstructedPanel before it is shown. ApplyOptions sizes the form
 * from the panel, sets the border style from FormLaunchOptions and then positions the form.
 * Positioning needs the final size, so it runs last. The form is placed relative to an optional
 * main form.
 */
using System.Drawing;
using System.Windows.Forms;
using DevUI.Controls.Panels;
using DevUI.Extensions;
using NorleRo.Generics;
using NorleRo.Types;

namespace DevUI.Controls.Forms;

public record FormLaunchOptions
{
    public Point? Location { get; init; }
    /// <summary>
    /// Used when the caller sets no border style; applyDimensions also reads this value to decide
    /// whether the panel size is enlarged.
    /// </summary>
    public FormBorderStyle BorderStyle { get; init; } = FormBorderStyle.SizableToolWindow;
    public bool AsDialog { get; init; }
}

public class FormOptionsBuilder(Form Form, ConstructedPanel Panel, IOptional<Form> mainForm)
{
    private readonly Form form = Form;
    private readonly ConstructedPanel panel = Panel;
    private IOptional<Form> mainForm = mainForm;

    public Form ApplyOptions(FormLaunchOptions options)
    {
        applyStyle(form, options);
        applyDimensions(form, panel, options);

        form.FormBorderStyle = options.BorderStyle;
        applyPosition(options, form, mainForm);

        return form;
    }

    private void applyPosition(FormLaunchOptions options, Form form, IOptional<Form> mainForm)
    {
        // Without a main form, StartPosition and Location are left as they are.
        if (mainForm.HasNoValue(out var main))
            return;

        form.StartPosition = FormStartPosition.Manual;

        // An explicit Location wins over the computed placement.
        if (options.Location.HasValue)
        {
            form.Location = options.Location.Value;
            return;
        }

        // The form is sized before this point, so GetGoodLocation works with its final dimensions.
        var mainDim = main.Dimensions();
        var formDim = form.Dimensions();
        form.Location = formDim.GetGoodLocation(mainDim);
    }

    private void applyStyle(Form form, FormLaunchOptions options)
    {
    }
    private void applyDimensions(Form form, ConstructedPanel Panel, FormLaunchOptions options)
    {
        // The form is made larger than the panel to leave room for the border and title bar; a
        // 400x300 panel gives a 550x350 form.
        Map<Size, Size> enlargeForActualForm = size => size.Add(150, 50);

        form.MinimumSize = enlargeForActualForm(Panel.MinimumSize);
        // A borderless form has no frame to allow for, so it takes the panel size exactly, while
        // its minimum size is still enlarged.
        form.Size = options.BorderStyle == FormBorderStyle.None
            ? Panel.Size
            : enlargeForActualForm(Panel.Size);

    }
}
