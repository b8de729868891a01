/*
 * Exposes a test panel's widgets: port choice, a connect toggle, a start button and result labels.
 */
using DevUI.WinForms;

namespace DevUI.UserControls;

public interface ISensibilityTestPanel {
    record ports(IComboBox Available, ICheckBox Connect);
    ports CommPort { get;  }

    record test(IButton Start, ILabel Info, ILabel TestItem, ILabel Value);
    test Test { get; }

}
