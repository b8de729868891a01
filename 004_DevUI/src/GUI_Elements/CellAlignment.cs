/*
 * Alignment choices for a cell: Right, Middle and Left.
 */
namespace DevUI.GUI_Elements
{
    public enum CellAlignment
    {
        Right, 
        Middle, 
        Left
    }
}
