using FrontEnd.Razor.Base;

using NorleRo.Interfaces;
using NorleRo.Types;

namespace FrontEnd.Razor.Components;

public class DebugPageBinding : ComponentBinding
{
    #region item
    public string[] Logs = Array.Empty<string>();
    public device[] Connected = Array.Empty<device>();

    /// <summary>
    /// A connected device as listed on the debug page; its ID and Name come from Hardware.
    /// </summary>
    public class device : IEntry, IHasName, IHasID
    {
        public int ID => Hardware.ID;
        public string Name => $"{Hardware}";
        public required HardwareIdentifier Hardware { get; init; }
        public bool IsAvailable { get; set; }
        /// <summary>
        /// Non-null means the device is being accessed; the text is shown on its card.
        /// </summary>
        public string AccessInfo;
    }
    #endregion
}
