using System;

using Melbelor.ZAF.Base.Service.DataClasses_1;

namespace Melbelor.ZAF.Flow.Service.DataClasses_1
{
    /// <summary>
    /// Data class which holds the measurement trace of the calculated measurement.
    /// It also holds the activity values.
    /// </summary>
    [Serializable]
    public class NZCFlwSFlowMeasurementData1 : NZCBaseSActivityMeasurementBaseData1
    {
        /// <summary>
        /// Declares nothing of its own, so all stored data comes from the base activity data class.
        /// </summary>
        public NZCFlwSFlowMeasurementData1() : base()
        { }
    }
}
