/*
 * Wraps one parameter's container panel: the constructor writes a title with the subsystem name
 * and hex numbers plus the parameter name, and keeps the panel so edit controls can be added
 * later.
 */
using DevUI.Bindings;
using DevUI.UserControls;
using DevUI.WinForms;
using System.Windows.Forms;
using LanmeDex.Types;
using NorleRo.Classes;
using NorleRo.CleanUp;

namespace DevUI.UseCases
{
    public class SingleParameterContainerView : BaseView, IFieldEditControl, IScope {
        public Parameter Parameter { get; }
        private readonly ISingleParameterContainerPanel panel;

        public SingleParameterContainerView(ISingleParameterContainerPanel panel, Parameter parameter) {
            Parameter = parameter;

            var subsystemNumber = (byte)parameter.Definition.Subsystem;
            // Lowercase hex, e.g. subsystem value 10 and parameter 3 give "(0x0a : 03)" after the
            // subsystem name.
            panel.Title.Caption = @$"{parameter.Definition.Subsystem} (0x{subsystemNumber.ToString("x2")} : {parameter.Definition.Parameter.ToString("x2")})";
            panel.ParameterName.Caption = parameter.Name;

            this.panel = panel;
        }
        public Control AddEditControl(Control control) {
            panel.AddEditControl(control);

            return control;
        }

        /// <summary>
        /// Builds the control by calling the getter, then adds it, whereas AddEditControl takes an
        /// existing control.
        /// </summary>
        public TControl ShowControl<TControl>(Getter<TControl> invokeContructor)
        where TControl : Control {
            var control = invokeContructor();
            panel.AddEditControl(control);

            return control;
        }
    }
}
