using System;
using System.Collections.Generic;

namespace Melbelor.ZAF.Base.Service.DataClasses_1
{
    /// <summary>
    /// Activity values of a measurement, one per frame from StartFrame to StopFrame.
    /// </summary>
    [Serializable]
    public class NZCBaseSActivityMeasurementBaseData1
    {
        /// <summary>
        /// The processor adds one value per frame and puts 0 for frame 0.
        /// </summary>
        public List<Double> ActivityValues { get; } = new List<Double>();
    }
}
