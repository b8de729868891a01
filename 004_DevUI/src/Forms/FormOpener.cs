/*
 * Holds a form factory and a pair recording whether a form is open and which one.
 */
using NorleRo.Classes;

namespace DevUI.Forms;

public class FormOpener
{
    private Getter<Form> createForm;
    private (bool, Form?) currentlyOpened = (false, null);
}
