/*
 * Declares a BaseView subclass with an empty constructor and no members of its own.
 */
using NorleRo;
using NorleRo.Extensions;
using NorleRo.Logging;

namespace DevUI.UserControls.DataDownload
{
    public class DataDownloadView : BaseView
    {

        public DataDownloadView()
        {

        }
    }
}
