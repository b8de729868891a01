/*
 * Lets several devices share one port by giving the port to one holder at a time. If openHandles
 * does not list the port, CreateCommHandle opens it through the driver. Otherwise it queues a
 * WaitingDevice and returns that waiter's task. Each handle it gives out is wrapped, so that
 * disconnecting passes the same underlying handle to a waiter on that port, or releases the port
 * and disposes the handle when nobody waits. A waiter that is not served within MAX_WAIT_TIMEOUT
 * is removed and canceled.
 */
using IxdaVel.PluginInterfaces;
using NorleRo.Types;
using IxdaVel.Driver;
using System;
using NorleRo.Classes;
using Serilog;
using NorleRo.Threading;
using NorleRo.Linq;
using NorleRo.Interfaces;

namespace IxdaVel.Communication;

public class ParallelDispatcher : ICommDispatcher
{
	private ICommDriver driver;
	/// <summary>
	/// The one-minute limit is counted from the moment a waiter is queued.
	/// </summary>
	private TimeSpan MAX_WAIT_TIMEOUT = TimeSpan.FromMinutes(1);

	private List<CommIdentifier> openHandles = new List<CommIdentifier>();
	private List<WaitingDevice> waitingTasks = new List<WaitingDevice>();
	private object waiterLock = new object();

	public ParallelDispatcher(ICommDriver driver) {
		this.driver = driver;
	}

	public Task<Failable<ICommHandle>> CreateCommHandle(HardwareIdentifier deviceIdentifier, ICancelToken cancel) {
		return Task.Run(() => {
			try {
				// The monitor is held across both branches, so the check and the open or enqueue
				// happen as one step, and disconnect takes the same monitor.
				Monitor.Enter(openHandles);

				CommIdentifier comm = deviceIdentifier.CommIdentifier;

				// check if port has already been opened
				if (openHandles.Contains(comm)) {

					// wait
					CommHandleWaitToken token = new CommHandleWaitToken(cancel, deviceIdentifier);
					WaitingDevice waiter = new WaitingDevice(deviceIdentifier, token, cancel);

					lock(waiterLock) {
						waitingTasks.Add(waiter);
					}

					// After one minute, if no handle has reached the token, the waiter leaves the
					// queue and WaitForHandle returns OperationCanceledException.
					Timers.Run(time: MAX_WAIT_TIMEOUT, callback: () => {
						if(!token.Signaled) {
							Log.Debug($"Remove waiting {waiter.Identifier} due Timeout");

							lock (openHandles) {
								waitingTasks.Remove(waiter);
							}

							token.Cancel();
						}
					});


					Log.Debug($"{comm} is busy. Waiting for handle");
					// The lambda returns a Task, which Task.Run unwraps, so the caller awaits the
					// handle itself.
					return token.WaitForHandle();
				}
				else {
					// open connection
					Failable<ICommHandle> openedCommHandle = openConnection(comm);

					// A failed open is not recorded, so the next request tries to open the port
					// again.
					if (openedCommHandle.Success) {
						// on success, add to list
						openHandles.Add(comm);
					}

					return Task.FromResult(openedCommHandle);
				}
			}
			finally {
				Monitor.Exit(openHandles);
			}
		});
	}

	private ICommHandle dispatchHandle(ICommHandle handle, CommIdentifier comm) {

		var connection = new ConnectedCommHandle(handle).Named("Dispatcher: FTDI/USB");
		// The callback captures the raw handle rather than the wrapper, so the same raw handle can
		// be wrapped again for the next holder.
		connection.Disconnect = () => disconnect(handle, comm);

		return connection;
	}

	/* private methods */
	private Failable<ICommHandle> openConnection(CommIdentifier commIdentifier) {
		var comm = driver.OpenCommunication(commIdentifier);

		// Comparing the result with false returns the failed result unchanged.
		if (comm == false) return comm;

		return Failable.Ok(dispatchHandle(comm.Value, commIdentifier));
	}


	private void disconnect(ICommHandle connectedHandle, CommIdentifier comm) {
		try {
			Monitor.Enter(openHandles);

			// check waiter list
			if(waitingTasks.TryGet(wait => wait.Identifier.CommIdentifier.Equals(comm), out WaitingDevice a)) {
				// dispatch using waiting device
				waitingTasks.Remove(a);

				// The port stays in openHandles, and the waiter receives the open handle without
				// the port being reopened.
				a.Token.Activate(dispatchHandle(connectedHandle, comm));
			}
			else {
				openHandles.Remove(comm); // release port
				connectedHandle.Dispose(); // dispose commhandle
			}
		}
		finally {
			Monitor.Exit(openHandles);
		}
	}
}
