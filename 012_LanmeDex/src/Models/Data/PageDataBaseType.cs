/*
 * Base for page data models that describes their storage layout: entry size from BytePosition
 * attributes, sector size from a SectorSize attribute, and sector alignment from a SectorOverflow
 * attribute. Each value is looked up by reflection on the runtime type on first access and then
 * cached on the instance.
 */
using IxdaVel.Types;
using LanmeDex.Serialization;
using LanmeDex.Types.Attributes;
using LanmeDex.VASDeviceData.BaseTypes;
using NorleRo.Attributes;
using NorleRo.Testing;

namespace LanmeDex.Models.Data
{
    [TestNote.ClassNeedsConstructor.Default()]
    public abstract class PageDataBaseType : IPageAlignment
    {
        public abstract VASDataType DataType { get; }

        private int bytesize = 0;
        /// <summary>
        /// Zero marks the size as not yet computed, so a type whose computed size is 0 repeats the
        /// lookup on every access.
        /// </summary>
        public int DataSize => bytesize = bytesize == 0 ? getByteSize() : bytesize;

        private int sectorSize = 0;
        public int SectorSize => sectorSize = sectorSize == 0 ? getSectorSize() : sectorSize;

        private bool sectorAligned = true;
        private bool alignedNotSet = true;
        public bool SectorAligned
        {
            get 
            {
                // The flag starts true and is cleared inside this branch, so the
                // attribute lookup runs once and its result is cached.
                if(alignedNotSet)
                {
                    sectorAligned = isSectorAligned();
                    alignedNotSet = false;
                }

                return sectorAligned;
            } 
        }

        private bool isSectorAligned()
        {
            // Alignment is true exactly when the SectorOverflow attribute is found for the type.
            var attr = GetType().GetAttribute<SectorOverflowAttribute>(false);

            if(attr != null)
                return true;

            return false;
        }

        private int getByteSize()
        {
            return BytePositionAttributeParser.ByteLength(GetType());
        }

        private int getSectorSize()
        {
            var attr = GetType().FirstOccurenceOf<SectorSizeAttribute>();
            
            // A missing SectorSize attribute is a hard error, thrown on the first SectorSize
            // access.
            if(attr == null)
                throw new AttributeSerializationException($"{this.GetType()} must hold an instance of {typeof(SectorSizeAttribute)}");
            
            return attr.SectorSize;
        }
    }
}
