/*
 * Delegate that turns an Exception into a Message.
 */
using System;

namespace DevUI.GUI_Elements
{
    public delegate Message ExceptionDescriptor(Exception ex);
}
