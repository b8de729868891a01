/*
 * Presents a received MIT page as display properties. The receive time goes through
 * Date.FromSeconds, and the ID, temperature, state and activity values are read from pageField.
 * Their setters cast each value back to the stored width.
 */
using System;
using LanmeDex.Types;
using LanmeDex.Types.Attributes;
using NorleRo.Attributes;

namespace LanmeDex.Data
{
    public class MITData : DRANOVEXData<MITPageData>
    {
        [Display("Relative Collar Time", "", "UTC time")]
        public DateTime Time
        {
            get { return Date.FromSeconds(pageField.mit_receive_time); }
        }

        [Display("MIT ID", "", "ID of received VIT")]
        public int MIT_ID
        {
            get { return pageField.mit_id; }
            // The unchecked cast to short wraps large values, so 40000 is stored as -25536.
            set { pageField.mit_id = (short) value; }
        }

        [Display("Temperature", "°C", "Temperature range -128 to 127 degree celsius ")]
        public int Temperature
        {
            get { return pageField.mit_temperature; }
            set { pageField.mit_temperature = (byte) value; }
        }

        [Display("MIT Mortality State", "", "MIT state (dead or alive) ")]
        public MITState Mit_State
        {
            // The raw byte is cast to MITState without a range check, so an undefined value passes
            // through as a plain number.
            get { return (MITState) pageField.mit_mortality_state; }
            set { pageField.mit_mortality_state = (byte) value; }
        }

        [Display("MIT Activity Value", "", " \tMIT's activity value (debug purpose) ")]
        public int MitActivity
        {
            get { return pageField.mit_activity; }
            set { pageField.mit_activity = (byte) value; }
        }
    }
}
