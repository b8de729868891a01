/*
 * Starts a download through a shared DataDownloadTask for one device and one content, passing 0
 * and a callback that ignores its argument.
 */
using DallaDex.Processing;
using LanmeDex.Data;
using NorleRo.Classes;
using NorleRo.Types;

namespace DallaDex.Communication.Data;

public class SimpleDataDownload
{
    public IDeviceStream DownloadData(IDeviceIdentifier id, IDataContent content)
        => task.DownloadData(id, content,0, _ => { });

    private DataDownloadTask task = new DataDownloadTask();
}
