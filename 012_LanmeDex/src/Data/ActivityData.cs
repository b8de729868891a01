/*
 * Presents one activity page as display properties. The seconds count becomes a DateTime through
 * Date.FromSeconds, and the three axis bytes widen to int in the 0 to 255 range. The temperature
 * byte is reinterpreted as signed, so 0xF6 reads as -10.
 */
using LanmeDex.DataModel;
using LanmeDex.Types;
using NorleRo.Attributes;

namespace LanmeDex.Data
{
    using LanmeDex.Types.Attributes;

    /// <summary>
    /// Defines the <see cref="ActivityData" />
    /// </summary>
    public class ActivityData : DRANOVEXData<ActivityPageData>
    {
        [Display("Relative Collar Time", "", "UTC time, Time is rounded to a multiple of 5 minutes")]
        public DateTime Time => Date.FromSeconds(pageField.activity_time);

        [DisplayAttribute("Activity Y", "", "Activity value of Y axis")]
        public int Activity_Y => pageField.activity_y;

        [DisplayAttribute("Activity X", "", "Activity value of X axis")]
        public int Activity_X => pageField.activity_x;

        [DisplayAttribute("Activity Z", "", "Activity value of Z axis")]
        public int Activity_Z => pageField.activity_z;

        [DisplayAttribute("Temperature", "°C", "Temperature range -128 to 127 degree celsius ")]
        public sbyte Temperature => (sbyte)pageField.temperature;
    }
}
