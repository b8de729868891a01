/*
 * Snackbar contract; Show takes an optional fragment to display and Hide dismisses it.
 */
using Microsoft.AspNetCore.Components;

namespace FrontEnd.Razor.Components;

public interface ISnackbar
{
    void Show(RenderFragment Fragment = null!);
    void Hide();
}
