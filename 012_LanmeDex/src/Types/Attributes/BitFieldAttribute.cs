/*
 * Marks a field with its index in a value array and its width in bits, kept as two public integers
 * that code reading the attribute can use.
 */
using System;
using System.Security.Cryptography.X509Certificates;

namespace LanmeDex.Types.Attributes
{
    [AttributeUsage(AttributeTargets.Field, Inherited = false, AllowMultiple = false)]
    sealed class BitFieldAttribute : Attribute
    {
        public Int32 FieldIndex;
        public Int32 FieldBitLength;

        public BitFieldAttribute(Int32 PositionOfValueInArray, Int32 BitLengthOfValue)
        {
            FieldIndex  = PositionOfValueInArray;
            FieldBitLength = BitLengthOfValue;
        }
    }
}
