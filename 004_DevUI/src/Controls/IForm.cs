/*
 * Form contract that is also a scope: it can take focus, close, set its title and be initialised
 * from an IFormConstructor.
 */
using DallaDex.Processing;
using NorleRo.CleanUp;

namespace DevUI.Controls
{
    public interface IForm : IScope
    {
        void GetFocus();
        void CloseForm();
        void Init(IFormConstructor constructor);

        void SetTitle(string title);
    }
}
