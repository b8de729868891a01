using NorleRo.Attributes;
using NorleRo.Classes;

namespace LanmeDex.Data;



/// <summary>
/// GPS page with a trailing activity byte, kept in a second page object alongside the base one.
/// </summary>
public class GPSData_Activity : GPSData
{
    /// <summary>
    /// Kept beside the base page field pageField; base properties still read pageField.
    /// </summary>
    protected  GPSPageData.Activity _data=new();

    [Display("Activity","","Absolute activity value of previous 256 sec. interval")]
    public int Activity
    {
        get { return _data.activity; }
    }


    public override void SetPage(ByteField pagedata)
    {
        base.SetPage(pagedata);
        // A plain GPS page leaves the default empty activity data in place.
        if (pagedata is GPSPageData.Activity activityPage)
        {
            _data = activityPage;
            // Decodes the channels again after base.SetPage.
            DeserializeProperties();
        }
    }
}
