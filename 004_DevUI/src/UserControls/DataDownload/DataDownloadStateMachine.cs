/*
 * Declares a Completable subclass with an empty constructor and no members of its own.
 */
using NorleRo;
using NorleRo.Interfaces;
using NorleRo.Threading;

namespace DevUI.UserControls.DataDownload
{
    public class DataDownloadStateMachine : Completable
    {
        public DataDownloadStateMachine()
        {

        }
    }
}
