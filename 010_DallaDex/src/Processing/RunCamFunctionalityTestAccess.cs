/*
 * Builds a device access function that runs the camera functionality test command and turns its
 * progress reports into readable messages for an optional handler.
 */
using System;
using System.Collections.Generic;
using DallaDex.Communication;
using LanmeDex.DeviceCommands;
using LanmeDex.DevCommands;
using LanmeDex.Parameters;
using LanmeDex.Types;
using NorleRo.Classes;
using NorleRo.Interfaces;
using NorleRo.Threading;

namespace DallaDex.Processing {
	public class RunCamFunctionalityTestAccess {

		DeviceCommand FunctionalityTest => DeviceCommands.RunCam.Camera.FunctionalityTest;

		private ParameterWriteAccess configuration = new();
		private DeviceCommandAccess deviceCommands = new();
		

		private List<string> functionalitySteps = new List<string>() {
			"Camera State Check",
			"Configuration Setup",
			"Taking Photo",
			"Recording 10s video",
			"Buying groceries",
			"Self destruct",
			"How many steps are there?",
			"next step will be out of range exception"
		};

		public DeviceAccessFunction StartFunctionalityTest(Action<string> progressHandler = null) {
			return new DeviceAccessFunction (async access => {
				// Declared inside the function, so each run starts labelling from the first step;
				// each progress report takes the next label together with its wait period.
				var step = 0;

				return await deviceCommands.Execute(FunctionalityTest, access, pr => {
					progressHandler?.Invoke($"{functionalitySteps[step++]}, wait {pr.WaitPeriod}s");	
				});
			});
		}



	}
}
