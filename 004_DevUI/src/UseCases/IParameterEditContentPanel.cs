/*
 * Interface for a two-sided panel: a search box and grid on the left, a grid on the right,
 * Right/Left buttons and a close button.
 */
namespace DevUI.UseCases;

using DevUI.GUI_Elements;
using DevUI.WinForms;


public interface IParameterEditContentPanel
{

    record leftSide(ITextBox Search, IGridView Table);
    record rightSide(IGridView Table);

    record manipulate(IButton Right, IButton Left);


    leftSide Available
        { get; }
    rightSide Displayed
        { get; }

    manipulate Buttons
        { get; }

    IButton CloseConfig
        { get; }

}
