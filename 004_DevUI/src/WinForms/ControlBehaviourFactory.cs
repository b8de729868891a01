/*
 * Extension methods that wrap concrete WinForms controls in the DevUI behaviour interfaces, one
 * wrapper class per control kind. Every call builds a new wrapper, so calling AsInterface twice on
 * the same control yields two independent wrappers over it. AllowDragAndDrop throws away its
 * ControlDragAndDrop object, which leaves the drag handlers attached to the control.
 */
using DevUI.Controls;
using DevUI.Extensions;
using DevUI.Formating;
using DevUI.GUI_ControlTypes;
using Serilog;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using NorleRo;
using NorleRo.CleanUp;
using NorleRo.Classes;
using NorleRo.Reactive;
using Control = System.Windows.Forms.Control;

namespace DevUI.WinForms
{
    public static class ControlBehaviourFactory
    {
        public static TabControlVirtualizer Virtualize(this TabControl self, Panel parentContainer) => new TabControlVirtualizer(self, parentContainer);
        public static IButton AsInterface(this Button self) => new ButtonBehaviour(self);
        public static void AllowDragAndDrop(this System.Windows.Forms.Control c, System.Action<IEnumerable<string>> onDrop)
        {
            _ = new ControlDragAndDrop(c, onDrop);
        }

        public static ILinkLabel AsInterface(this LinkLabel self) => new LinkLabelBehaviour(self);
        public static ITextField AsInterface(this RichTextBox self) => new RichtTextBehaviour(self);

        /// <summary>
        /// Both ComboBox methods construct the same binding class and differ only in the interface
        /// they return.
        /// </summary>
        public static IBusComboBox AsInterface(this ComboBox self) => new ComboBoxBinding(self);
        public static IComboBox AsInterfaceOld(this ComboBox self) => new ComboBoxBinding(self);
        public static IListBox AsInterface(this ListBox self) => new ListBoxBehaviour(self);
        public static IFlowPanel AsInterface(this FlowLayoutPanel self) => new FlowControlBehaviour(self);
        public static ICheckBox AsInterface(this CheckBox self) => new CheckboxBehaviour(self);
        /// <summary>
        /// A radio button is exposed through the check box interface.
        /// </summary>
        public static ICheckBox AsInterface(this RadioButton self) => new RadioButtonBehaviour(self);
        public static IProgressBar AsInterface(this ProgressBar self) => new ProgressBarBehaviour(self);
        /// <summary>
        /// Any control, not only a Label, can be treated as a label through this method.
        /// </summary>
        public static ILabel AsLabel(this Control self) => new LabelBehaviour(self);
        public static ITextBox AsInterface(this TextBox self) => new TextBoxBehaviour(self);
        public static ILabel AsInterface(this Label self) => new LabelBehaviour(self);
        /// <summary>
        /// The grid is its own binding surface.
        /// </summary>
        public static GUI_Elements.IBindableDataGrid AsInterface(this BindableDataGrid self) => self;
    }
}
