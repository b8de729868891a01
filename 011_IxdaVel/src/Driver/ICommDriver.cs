/*
 * Describes a driver for one comm type that scans for identifiers and opens a Failable handle to
 * one.
 */
using System.Collections.Generic;
using NorleRo.Classes;
using NorleRo.Logging;
using NorleRo.Types;

namespace IxdaVel.Driver
{
    public interface ICommDriver
    {
        CommType CommType { get; }

        Failable<ICommHandle> OpenCommunication(CommIdentifier identifier);
        List<CommIdentifier> Scan();
    }
}
