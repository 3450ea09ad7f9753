using System;
using System.Collections.Generic;

namespace Melbelor.ZAF.Flow.Service.DataClasses_1
{
    /// <summary>
    /// Class that holds the measurement data for the entire trial. It is a map between the
    /// measurement IDs and the actual measurement data.
    /// </summary>
    [Serializable]
    internal class NZCFlwSFlowTrialMeasurementData1
    {
        /// <summary>
        /// Holds one data object per measurement, keyed by measurement ID.
        /// </summary>
        private Dictionary<Int64, NZCFlwSFlowMeasurementData1> m_mapMeasurementIDToMeasurementData;

        public NZCFlwSFlowTrialMeasurementData1()
        {
            m_mapMeasurementIDToMeasurementData =
                new Dictionary<Int64, NZCFlwSFlowMeasurementData1>();
        }

        /// <summary>
        /// Returns the live dictionary, and the trial adds and removes entries through it directly.
        /// </summary>
        public Dictionary<Int64, NZCFlwSFlowMeasurementData1> MapMeasurementIDToMeasurementData
        {
            get { return this.m_mapMeasurementIDToMeasurementData; }
        }
    }
}
