/*
 * Wraps a signed error byte that converts implicitly to and from int, and prints positive codes by
 * their CSQErrorCodes name and other values as plain numbers.
 */
using System;

using LanmeDex.Parameters;

namespace LanmeDex.Types
{
    public class CSQErrorCode
    {
        private SByte _byte;

        public CSQErrorCode(int value)
        {
            // Outside a checked context only the low 8 bits remain, so 200 becomes -56.
            this._byte = (SByte)value;
        }

        public static implicit operator int(CSQErrorCode code) => code._byte;
        public static implicit operator CSQErrorCode(int value) => new CSQErrorCode(value);

        public override string ToString()
        {
            if (this._byte <= 0) return this._byte.ToString();

            return ((CSQErrorCodes)this._byte).ToString();
        }
    }
}
