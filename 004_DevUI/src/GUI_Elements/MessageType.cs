/*
 * Classifies a message as plain, an error or a warning.
 */
namespace DevUI.GUI_Elements
{
    public enum MessageType
    {
        Message, Error, Warning
    }


}
