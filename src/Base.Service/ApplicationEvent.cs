namespace Melbelor.ZAF.Base.Service
{
    /// <summary>
    /// Events that are sent through the EventMediator.
    /// </summary>
    public enum ApplicationEvent
    {
        /// <summary>
        /// SUBJECT_ADDED and the other values go to EventMediator listeners.
        /// </summary>
        SUBJECT_ADDED,
        SUBJECT_DELETED,
        NEW_MEASUREMENT_ADDED,
        MEASUREMENT_DELETED,
        /// <summary>
        /// The hint carries the changed measurement as NZCBaseSEventHint of
        /// NZCBaseSMeasurementBase1.
        /// </summary>
        MEASUREMENT_SHAPE_CHANGED
    }
}
