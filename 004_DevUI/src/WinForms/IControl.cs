/*
 * Base control contract: caption, editor caption, tooltip getter, click handler, visibility and
 * enabled state, and an Invoke method that takes an Action.
 */
using NorleRo.Classes;
using DevUI.Formating;
using System;

namespace DevUI.WinForms
{
    public interface IControl
    {
        string EditorCaption { get; }
        void SetTooltip(Getter<string> tooltip);
        void Invoke(Action invoke);
        Action OnClickHandler { set; get; }
        FormatedString Caption { get; set;  }
        bool IsVisible { get; set;  }
        bool IsEnabled {  get; set; }
    }
}
