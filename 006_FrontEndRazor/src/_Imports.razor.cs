/*
 * Class with an empty Execute method; it holds no state and renders nothing.
 */
using HandheldUpdateApp.UI;
using Microsoft.AspNetCore.Components;

namespace FrontEnd.Razor
{
    public class _Imports
    {
        protected void Execute()
        {
        }
    }
}
