/*
 * Adds border helpers to IBorderControlPanel: HideBoarder shows a border of size 0, and the
 * colored overload sets the size before the color. BoarderResultHandle stores a border panel with
 * a success and a failure color.
 */
using DevUI.Controls;
using DevUI.Extensions;

namespace DevUI.GUI_Elements {
    public static class IBorderControlPanelExtensions {
        public static void HideBoarder(this IBorderControlPanel self) => self.ShowBoarder(0);

        public static void ShowBoarder(this IBorderControlPanel self, int pixelSize,Color color) {
            self.ShowBoarder(pixelSize);
            self.BorderColor(color);
        }
    }
    public class BoarderResultHandle {
        private readonly IBorderControlPanel BorderControl;
        private readonly Color successColor;
        private readonly Color failureColor;

        public BoarderResultHandle(IBorderControlPanel BorderControl, Color SuccessColor, Color FailureColor) {
            successColor = SuccessColor;
            failureColor = FailureColor;
            this.BorderControl = BorderControl;
        }
    }
}
