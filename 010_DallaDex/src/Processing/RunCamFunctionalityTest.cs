/*
 * Starts the camera functionality test as a device task, optionally passing each progress message
 * to a handler supplied by the caller.
 */
using System;
using DallaDex.Communication;
using DallaDex.Data;
using LanmeDex.DeviceCommands;
using LanmeDex.DevCommands;
using LanmeDex.Parameters;
using LanmeDex.Types;
using NorleRo.Interfaces;
using NorleRo.Types;

namespace DallaDex.Processing {
	public class RunCamFunctionalityTest : DeviceAccessControl {

		public ICompletable StartFunctionalityTest(IDeviceIdentifier identifier, Action<string> progressMessages) {
			return StartTask(identifier, functionalityAccess.StartFunctionalityTest(progressMessages), "Start Functionality Test");
		}

		/// <summary>
		/// Passes a null handler, so the test runs without progress messages.
		/// </summary>
		public ICompletable StartFunctionalityTest(IDeviceIdentifier identifier) {
			return StartTask(identifier, functionalityAccess.StartFunctionalityTest(null), "Start Functionality Test");
		}

		/// <summary>
		/// One access object per controller, reused for every test started through it.
		/// </summary>
		RunCamFunctionalityTestAccess functionalityAccess = new();

	}
}
