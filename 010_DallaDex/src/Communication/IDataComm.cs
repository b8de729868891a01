/*
 * Declares an interface that only extends IABCDataComm and adds no members.
 */
using LanmeDex;
using LanmeDex.Types;
using DallaDex.Data;
using DallaDex.Communication;
using LanmeDex.Data;
using NorleRo.Classes;
using NorleRo.Types;

namespace DallaDex.Communication
{
	public interface IDataComm : IABCDataComm { }
}
