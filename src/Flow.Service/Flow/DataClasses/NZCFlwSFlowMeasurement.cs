/*
 * Holds one flow measurement and derives its flow activity percentage as the mean of the activity
 * values in its data. The percentage stays NaN until CalculateResults runs, and the reset sets it
 * back to NaN before the base reset runs.
 */
using System;

using Melbelor.ZAF.Base.Service;
using Melbelor.ZAF.Base.Service.DataClasses_1;

namespace Melbelor.ZAF.Flow.Service.DataClasses_1
{
    /// <summary>
    /// Data class that represents the flow measurement.
    /// </summary>
    [Serializable]
    public class NZCFlwSFlowMeasurement1 : NZCBaseSActivityMeasurementBase1
    {
        private double m_dFlowActivityPercentage;

        public NZCFlwSFlowMeasurement1(Int64 lID, NZCFlwSFlowSubject1 subject) : base(lID, subject)
        {
            m_dFlowActivityPercentage = Double.NaN;
        }

        public NZCFlwSFlowSubject1 Subject => (NZCFlwSFlowSubject1)m_subject;

        public Double FlowActivityPercentage => m_dFlowActivityPercentage;

        private NZCFlwSFlowMeasurementData1 Data => (NZCFlwSFlowMeasurementData1)m_data;

        public override void ResetStateToNotAcquired()
        {
            m_dFlowActivityPercentage = Double.NaN;
            base.ResetStateToNotAcquired();
        }

        public void CalculateResults()
        {
            NZCBaseSSimpleStatistics statisticsActivity = new NZCBaseSSimpleStatistics();
            for (Int32 n = 0;n < Data.ActivityValues.Count; n++)
            {
                // Index 0 is skipped only when StartFrame is 0. For example, StartFrame 0 with
                // values [5, 10, 20] averages 10 and 20 to 15, while StartFrame 3 with the same
                // values averages all three.
                if (StartFrame != 0 || n != 0)
                {
                    statisticsActivity.Add(Data.ActivityValues[n]);
                }
            }

            m_dFlowActivityPercentage = statisticsActivity.Mean;
        }
    }
}
