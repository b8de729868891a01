/*
 * Base for command builders: stores a device address byte and merges it into command codes.
 */
namespace IxdaVel.Communication
{
    public class DeviceDID
    {
        public const byte USB = 0xB0;

        public const byte VertexMotion = 0x60; //96
        public const byte ReleaseTransmitter = 0xD0;
        public const byte HandheldTerminal = 0x10; //16
        public const byte VertexLite = 0x20;

        public virtual byte DID { get; set; }
        protected virtual byte DIDCommand<TEnum>(TEnum cmd) where TEnum : Enum
        {
            var cmdValue = (byte)NorleRo.EnumHelpers.Enums.GetValue(cmd);
            // High nibble from DID, low from the command: DID 0x60 with 0x0B gives 0x6B.
            return (byte)((this.DID & 0xF0) | cmdValue & 0x0F);
        }



    }
}
