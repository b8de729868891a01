namespace RTA.Simulation
{
    /// <summary>
    /// Global switches for simulation; both default to off.
    /// </summary>
    public static class SimulationSettings
    {
        /// <summary>
        /// false -> use real devices
        /// </summary>
        public static bool InjectVirtualDevices { get; set;} = false;

        /// <summary>
        /// Off by default, so mocked key files stay disabled unless set.
        /// </summary>
        public static bool AllowMockedKeyfiles { get; set; } = false;
    }
}
