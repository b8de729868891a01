/*
 * Record pairing a transmitter count with a keyfile count.
 */
namespace RTA.Behaviour;

public record RTA_Status(int Transmitters, int Keyfiles);
