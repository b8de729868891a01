/*
 * Combines an edit panel and a config panel with two callbacks named for showing each one.
 */
namespace DevUI.UseCases;

public interface IParameterTableEditPanel
{

    record display(Action DisplayEdit, Action DisplayConfig);

    IEditParameterPanel Edit
        { get; }
    IParameterEditContentPanel Config
        { get; }

    display Display
        { get; }

}
