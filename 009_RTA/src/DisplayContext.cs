/*
 * Enumerates the display contexts, with a fifth member named NULL alongside terminal, config,
 * keyfiles and transfer.
 */
using RTA.Panels;

namespace RTA {
    public enum DisplayContext {
        Terminal,
        Config,
        Keyfiles,
        Transfer,
        NULL
    }
}
