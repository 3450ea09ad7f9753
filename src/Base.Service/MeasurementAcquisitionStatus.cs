namespace Melbelor.ZAF.Base.Service
{
    /// <summary>
    /// Whether the results of a measurement were acquired.
    /// </summary>
    public enum MeasurementAcquisitionStatus
    {
        /// <summary>
        /// First value, so it is the default of a new measurement.
        /// </summary>
        NOT_ACQUIRED,
        ACQUIRED
    }
}
