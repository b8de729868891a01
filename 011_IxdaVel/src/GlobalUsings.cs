// The protocol files written without using lines (Communication/Protocols/TerminalProtocol.cs,
// TerminalProtocols.cs, TerminalFirmwareProtocol.cs) take these namespaces from here, as
// NorleRo's files take theirs from its GlobalUsings.cs.
global using IxdaVel.ProtocolFramework;
global using NorleRo.Classes;
global using NorleRo.Types;
