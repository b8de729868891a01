/*
 * Describes proximity records. ProxData exposes receive time, tag ID, signal strength and
 * mortality state as display-annotated properties that read and write the same-named fields on ec.
 * ProxPageData declares the 512-byte-sector page layout tagged as Proximity data.
 * ProxData<TPageDataType> creates its page model when constructed.
 */
using LanmeDex.Models.Data;
using LanmeDex.Serialization;
using LanmeDex.Types;
using LanmeDex.Types.Attributes;
using NorleRo.Attributes;

namespace LanmeDex.Data
{
    public abstract class ProxData : VASSerializableData<ProxPageData>
    {
        [DisplayAttribute("Proximity Receive Time", "", "UTC time")]
        public SecondsSinceMillenium Time
        {
            get => ec.proximity_receive_time;
            set => ec.proximity_receive_time = value;
        }

        [DisplayAttribute("Tag ID", "", "Received Collar ID / Tag ID")]
        public int TAG_Id
        {
            get => ec.tag_id;
            set => ec.tag_id = value;
        }

        [DisplayAttribute("RSSI Value", "", "Signal strength of received collar/id tag ID in dB")]
        public int RssiValue
        {
            get => ec.rssi_value;
            // The cast keeps only the low 8 bits, so 300 is stored as 44.
            set => ec.rssi_value = (byte)value;
        }

        [DisplayAttribute("Mortality State", "", "Mortality state flag of received collar/id tag ")]
        public MortalityState MortalityState
        {
            get => (MortalityState)ec.tag_mortality_state;
            set => ec.tag_mortality_state = (Byte)value;
        }
    }

    [SectorSize(512)]
    public class ProxPageData : PageDataBaseType
    {
        [BytePosition(0, 3)]
        public Int32 proximity_receive_time;
        public Int32 tag_id;
        public byte rssi_value;
        public byte tag_mortality_state;
        public override IxdaVel.Types.VASDataType DataType => IxdaVel.Types.VASDataType.Proximity;
    }
    public abstract class ProxData<TPageDataType> : ProxData
        where TPageDataType : PageDataBaseType
    {
        protected TPageDataType _data;
        public ProxData()
        {
            // Activator is used because the constraint has no new(), so a page type without a
            // public parameterless constructor fails here at run time.
            _data = (TPageDataType)Activator.CreateInstance(typeof(TPageDataType));
        }
    }
}
