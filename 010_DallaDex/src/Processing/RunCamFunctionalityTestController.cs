/*
 * Runs a camera functionality test as tasks on a launcher that starts them automatically. Each
 * task connects to the identifier and rejects any device that is not a Vertex_Camera. It then
 * sends the functionality test command and turns its progress into notifications. The validated
 * variant then reads the last page of FunctionalityTestResult data and returns it as the task's
 * data. A failure at any step returns that step's exception, and the later steps are skipped.
 */
using DallaDex.Exceptions;
using IxdaVel;
using LanmeDex;
using LanmeDex.DevCommands;
using LanmeDex.DeviceCommands;
using DallaDex.Communication;
using DallaDex.Communication.Data;
using DallaDex.Data;
using NorleRo.Extensions;
using IxdaVel.Types;
using LanmeDex.Data;
using NorleRo.Classes;
using NorleRo.Helpers;
using NorleRo.Reactive;
using NorleRo.Types;
using NorleRo.Interfaces;
using NorleRo.Processing;
using NorleRo.Tracing;
using DallaDex.Data;
using System.Security.Cryptography.X509Certificates;
using NorleRo.Linq;

namespace DallaDex.Processing
{
    public class RunCamFunctionalityTestController : IDeviceAccessController
    {
        /// <summary>
        /// AutoStart means tasks from CreateTask begin without a separate start call.
        /// </summary>
        DeviceTaskLauncher launcher = new DeviceTaskLauncher
        {
            AutoStart = true,
        };
        public IDeviceAccessTaskLauncher DeviceAccess => launcher;

        /// <summary>
        /// Progress labels, taken in order, one per progress message from the test command.
        /// </summary>
        List<string> functionalitySteps = new List<string>
        {
            "Camera State Check",     
            "Configuration Setup",
            "Taking Photo",
            "Recording 10s video", 
            "Buying grocieries",
            "Self destruct",
            "How many steps are there?",
            "next step will be out of range exception"
        };
        public ICompletableResult StartReceptionTest(IDeviceIdentifier identifier)
        {
            // The task cannot be restarted, and it shows "Reception Test OK" on success.
            return launcher.CreateTask(
                //check exist camera
                async delegate (IDeviceAccessControl access)
                {
                    var device = await connectCamera(identifier).Invoke(access);
                    if (device.Failed) return device.Exception;
                    // Runs only after the connect step returned a camera.
                    return await startReceptionTest(device).Invoke(access);
                },
                "Run Cam Reception Test",
                new TaskLauncherOptions { CanRestart = false, SuccessMessage = "Reception Test OK" }
            );
        }


        public ICompletableResult<DRANOVEXDeviceData> StartValidatedReceptionTest(IDeviceIdentifier identifier)
        {
            return launcher.CreateTask<DRANOVEXDeviceData>(
                //check exist camera
                async delegate (IDeviceAccessControl access)
                {
                    var device = await connectCamera(identifier).Invoke(access);
                    if (device.Failed) return (Failable<DRANOVEXDeviceData>)device.Exception;
                    return await startValidatedReceptionTest(device).Invoke(access);
                },
                "Run Cam Reception Test",
                new TaskLauncherOptions { CanRestart = false, SuccessMessage = "Reception Test OK" }
            );
        }

        /// <summary>
        /// One data reader is shared by every task this controller creates.
        /// </summary>
        DeviceDataTask dataTask = new DeviceDataTask();

        DeviceCommand FunctionalityTest => DeviceCommandDefinitions.RunCam.Camera.FunctionalityTest;

        DeviceAccessDelegate startReceptionTest(DRANOVEXDevice runCamm) =>  new DeviceAccessDelegate(async access =>
        {
            // Sending the command returns the pending result and, through the out parameter, the
            // progress stream that is subscribed next.
            var cmd = access.DeviceCommand().SendDeviceCommand(runCamm, FunctionalityTest, out var progress);
            int step = 0;
            // The closure captures step and increments it on each message, so message n shows the
            // nth label. For example, a second message with value 5 reads "Configuration Setup,
            // wait 5s".
            progress.Subscribe((pr) => access.Notify($"{functionalitySteps[step++]}, wait {pr.Value}s"));
            return await cmd;
        });

        DeviceAccessDelegate<DRANOVEXDeviceData> startValidatedReceptionTest(DRANOVEXDevice runCamm) => new DeviceAccessDelegate<DRANOVEXDeviceData>(async access =>
        {
            var test = await startReceptionTest(runCamm).Invoke(access);
            if (test.Failed) return (Failable<DRANOVEXDeviceData>)test.Exception;
            // Results are read only after the test succeeded, and only the last single page is
            // requested.
            var postTestData = await getLastPages(runCamm, 1).Invoke(access);
            if (postTestData.Failed) return (Failable<DRANOVEXDeviceData>)postTestData.Exception;
            return postTestData;
        });

        VASDeviceData diffData(VASDeviceData preTestData, VASDeviceData postTestData)
        {
            int preAmount = preTestData.Sum(p=>p.Data.Count);
            int postAmount = postTestData.Sum(p => p.Data.Count);
            if (preTestData.TotalPages == postTestData.TotalPages)
            {
                int preAmountForLastPage = preTestData.Sum(p => p.Data.Count);
                var lastIndices = postTestData.LastTake(1).Select(p => p.Data.Count);

            }
            var indices = postTestData.Select(p => p.PageNo);
            // The difference counts entries added after the pre-test read. For example, 12 entries
            // before and 15 after give diff 3, so the last three entries become one page.
            int diff = postAmount - preAmount;
            var diffDatas = postTestData.TakeLastEntries(diff);
            VASDataPage diffData = new VASDataPage(postTestData.TotalPages, postTestData.DataType, postTestData.Info.ModelType, diffDatas.ToList());
            // The result copies the owner, data type and info from the post-test data and holds
            // just that page.
            VASDeviceData data= new VASDeviceData(postTestData.Owner, postTestData.DataType, postTestData.Info);
            data.Add(diffData);
            return data;
            
        }
        DeviceAccessDelegate<DRANOVEXDeviceData> getLastPages(DRANOVEXDevice runCamm, int amount) =>  new DeviceAccessDelegate<DRANOVEXDeviceData>(async access =>
        {   
            // Requests the last amount pages of functionality test results.
            LastPageRequestToken dataRequest = new LastPageRequestToken(VASDataType.FunctionalityTestResult, amount);
            return await dataTask.readPages(runCamm, dataRequest).Invoke(access);
        });
        DeviceAccessDelegate<DRANOVEXDevice> connectCamera(IDeviceIdentifier identifier) => new DeviceAccessDelegate<DRANOVEXDevice>(async access =>
        {
            var device = await access.Connect().ConnectDevice(identifier);
            if (device.Failed) return (Failable<DRANOVEXDevice>)device.Exception;
            // A connected device of any other type is turned into a DeviceAccessException naming
            // the identifier.
            if(device.Value.DeviceType != DRANOVEXDeviceType.Vertex_Camera) return new DeviceAccessException($"{identifier} is not a {DRANOVEXDeviceType.Vertex_Camera}");
            return device;
        });

    }
}
