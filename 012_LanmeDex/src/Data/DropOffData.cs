/*
 * Exposes a drop-off page through display properties. The two counts come straight from pageField.
 * The drop-off time and five status flags are decoded by one static dropOffDataDecryption shared
 * by all instances. It gets the whole page for the time but only the status byte for each flag.
 * Nothing is cached, so each read decodes again.
 */
using LanmeDex.DataModel;
using LanmeDex.Types;
using NorleRo.Attributes;
using NorleRo.Extensions;

namespace LanmeDex.Data
{
    using LanmeDex.Types.Attributes;

    /// <summary>
    /// Defines the <see cref="DropOffData" />
    /// </summary>
    public class DropOffData : DRANOVEXData<DropOffPageData>
    {
        private static dropOffDataDecryption decrypt = new dropOffDataDecryption();

        [Display("Log Count")]
        public int LogCount => pageField.count;

        [Display("Fire Count")]
        public int FireCount => pageField.fire_count;

        [Display("Drop Off Time")]
        public IDropOffTime DropOff => decrypt.DropOffTime(pageField);

        private byte stateReg => pageField.status;

        [Display("RF Enabled")]
        public Status RFEnabled => decrypt.RFEnabled(stateReg);

        [Display("Timer Mode")]
        public Status TimerMode => decrypt.TimerMode(stateReg);

        [Display("Fire Reason")]
        public Status FireReason => decrypt.FireReason(stateReg);

        [Display("Fire State")]
        public Status FireState => decrypt.FireState(stateReg);

        [Display("Fire Method")]
        public Status FireMethod => decrypt.FireMethod(stateReg);
    }
}
