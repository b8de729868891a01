/*
 * Describes separation records. SepData exposes the no-contact time through ec.sep_no_contact_time
 * and leaves the separation ID to subclasses. SepPageData declares the 512-byte-sector layout
 * tagged as Separation data. SepData<TPageDataType> creates its page model through Activator when
 * constructed.
 */
using LanmeDex.Models.Data;
using LanmeDex.Serialization;
using LanmeDex.Types;
using LanmeDex.Types.Attributes;
using NorleRo.Attributes;

namespace LanmeDex.Data
{
    public abstract class SepData : VASSerializableData<SepPageData>
    {

        [DisplayAttribute("Separation ID", "", "Not received collar/id tag ID ")]
        public abstract int MIT_ID { get; set; }


        [DisplayAttribute("Date", "", "UTC time")]
        public SecondsSinceMillenium Time
        {
            get => ec.sep_no_contact_time;
            set => ec.sep_no_contact_time = value;
        }

    }
    [SectorSize(512)]
    public class SepPageData : PageDataBaseType
    {
        [BytePosition(0, 3)]
        public Int32 sep_no_contact_time;
        public Int32 sep_id;
        public override IxdaVel.Types.VASDataType DataType => IxdaVel.Types.VASDataType.Separation;
    }

    public abstract class SepData<TPageDataType> : SepData
        where TPageDataType : PageDataBaseType
    {
        protected TPageDataType _data;

        public SepData()
        {
            _data = (TPageDataType)Activator.CreateInstance(typeof(TPageDataType));
        }
    }
}
