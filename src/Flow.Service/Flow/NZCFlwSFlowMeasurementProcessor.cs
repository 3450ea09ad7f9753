/*
 * Adapts the shared activity processor to flow measurements. The overridden hook casts the
 * measurement it receives to the flow type, so any other type throws InvalidCastException, and
 * then lets the measurement compute its mean activity percentage.
 */
using Melbelor.ZAF.Base.Service;
using Melbelor.ZAF.Base.Service.DataClasses_1;
using Melbelor.ZAF.Flow.Service.DataClasses_1;
using Melbelor.ZAF.Measurement.Service;

namespace Melbelor.ZAF.Flow.Service
{
    /// <summary>
    /// Class which calculates the results of the activity measurements.
    /// </summary>
    public class NZCFlwSFlowMeasurementProcessor : NZCMsmSActivityProcessorBase
    {
        public NZCFlwSFlowMeasurementProcessor(DebugLogFunction dlf) : base(dlf)
        { }

        protected override void CalculateResultsForMeasurement(NZCBaseSActivityMeasurementBase1 measurement)
        {
            ((NZCFlwSFlowMeasurement1)measurement).CalculateResults();
        }
    }
}
