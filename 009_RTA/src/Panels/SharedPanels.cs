/*
 * Holds panel records used by several panels; TimePanel pairs a time label with a set button.
 */
using DevUI.WinForms;

namespace RTA.Panels;

public static class SharedPanels {
    public record TimePanel(ILabel Time, IButton Set);
    
}
