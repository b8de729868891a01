/*
 * Lists the terminal board types, with unknown as the fallback value.
 */
using NorleRo.Classes;

namespace HandheldUpdateApp.Classes
{
    public enum TypePCB
    {
        HHTV6,
        HHTV6_Serial,
        HHTV7,
        RTV6,
        RTV7,
        unknown
    }
}
