/*
 * Checks a numeric ID against a 64-character code by rebuilding a 16-bit number from selected bits
 * of the code.
 */
using System.Linq;
using System.Text;
namespace LanmeDex.Keyfiles;
public class DropOffValidation {
    public bool Verify(string id, string crypto) {
        if (!uint.TryParse(id, out uint value)) return false;
        return Verify(value, crypto);
    }
    public bool Verify(uint id, string crypto) {
        if (crypto.Length != 64)
            return false;
        var usable_values = Encoding.ASCII.GetBytes(crypto).Select(b => (byte)(b - '?')).ToArray();
        long result = 0;
        for (int i = 0; i <= 15; i++) {
            // The bit read on pass i ends at bit i after the later shifts, so a code starting "@?"
            // yields 1, and IDs above 65535 never match.
            result >>= 1;
            var index = hiddenTreasure[i];
            if ((usable_values[index / 8] & (1 << (index % 8))) != 0) result += 0x8000;
        }
        return result == id;
    }
    static readonly ushort[] hiddenTreasure = [0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15];
}
