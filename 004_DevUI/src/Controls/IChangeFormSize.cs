/*
 * Lets an implementer receive a ChangeSizeHandle through a setter method.
 */
namespace DevUI.Controls
{
    public interface IChangeFormSize
    {
        void setChangeSizeHandle(ChangeSizeHandle handle);
    }
}
