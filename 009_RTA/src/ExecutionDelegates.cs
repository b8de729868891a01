/*
 * Declares delegate shapes for work that returns an ICompletableResult. AcceptQuest works in two
 * steps: it takes a choices value and returns a Mission, which is later called with its argument.
 * The transmitter variants fix their parameters to transmitters, device IDs or task delegates.
 */
using LanmeDex;
using NorleRo.Interfaces;
using NorleRo.Threading;
using NorleRo.Types;

namespace RTA; 
public delegate Mission<TArg> AcceptQuest<TArg, TConcern>(TConcern choices);
public delegate ICompletableResult Mission<TArg>(TArg argument);

public delegate ICompletableResult TransmitterMission(ReleaseTransmitter transmitter);

public delegate ICompletableResult TransmitterDeviceMission(List<IHasDeviceID> deviceIDs, ReleaseTransmitter transmitter);

public delegate ICompletableResult TranmitterDeviceConfigMission(IHasDeviceID Device);

public delegate ICompletableResult TransmitterTaskMission(IEnumerable<RunTaskDelegate> tasks, ReleaseTransmitter transmitter);
