namespace IxdaVel.Driver
{
    public interface IActivityHandle
    {
        /// <remarks>
        /// This method is called by the driver library when a timeout is detected, ultimately a connection
        /// will be lost. But usually a timeout is misstaken for a slow response from the hardware.
        /// This will stop the timer and skip the timeout exception caused by the handle 
        /// blocking, and continue to the next protocol step.
        /// </remarks>>
        void FlagActive();
    }
}
