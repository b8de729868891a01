/*
 * Specializes Streamer for formatted strings, so every stream it opens carries FormatedString
 * values.
 */
using System.Reactive.Linq;
using System.Reactive.Subjects;
using NorleRo.CleanUp;
using NorleRo.Linq;
using NorleRo.Reactive;
using DevUI.Formating;

namespace DevUI.GUI_Elements.TreeView.Refactor;

public class TextEditor : Streamer<FormatedString>
{
    public void Set(int id, FormatedString value)
    {
        
    }
}
