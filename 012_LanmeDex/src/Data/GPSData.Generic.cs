/*
 * Supplies three things: a GPS data base class that builds its page-data model when constructed, a
 * GPS page model that adds an activity byte at position 34, and a lookup from camera configuration
 * codes to readable labels.
 */
using LanmeDex.Models.Data;
using LanmeDex.Types.Attributes;

namespace LanmeDex.Data
{
    public abstract class GPSData<TPageDataType> : GPSData
        where TPageDataType : PageDataBaseType
    {
        protected TPageDataType _data;
        public GPSData()
        {
            _data = (TPageDataType)Activator.CreateInstance(typeof(TPageDataType));
        }
    }
    public class PageDataGPS_Activity : GPSPageData
    {
        [BytePosition(34)]
        public byte activity;
    }

    public static class CameraConfig
    {
        /// <summary>
        /// Codes without a label come back as their decimal text, so 104 gives "104".
        /// </summary>
        public static string EasyMap(int code) =>
            code switch
            {
                90 => "4k 30Hz 16:9 superview",
                92 => "4k 30Hz 16:9 normal",
                94 => "2k7 60Hz 16:9 superview",
                96 => "2k7 60Hz 16:9 normal",
                98 => "2k7 30Hz 16:9 normal",
                100 => "1080p 60Hz 16:9 superview",
                102 => "1080p 60Hz 16:9 normal",
                106 => "720 60Hz 16:9 normal",
                108 => "720 30Hz 16:9 normal",
                0 => "Device Command",
                _ => $"{code}"
            };

    }
}
