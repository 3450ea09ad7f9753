using System;
using System.Collections.Generic;

namespace Melbelor.ZAF.Base.Service.DataClasses_1
{
    /// <summary>
    /// Base class of a measurement that holds an activity value per frame.
    /// </summary>
    [Serializable]
    public abstract class NZCBaseSActivityMeasurementBase1 : NZCBaseSMeasurementBase1
    {
        /// <summary>
        /// The data is saved in the trial's measurement data file, not with the trial.
        /// </summary>
        [NonSerialized]
        protected NZCBaseSActivityMeasurementBaseData1 m_data;

        protected NZCBaseSActivityMeasurementBase1(Int64 lID, NZCBaseSSubjectBase1 subject)
            : base(lID, subject)
        {}

        /// <summary>
        /// Throws NullReferenceException until SetData is called, including after deserialization,
        /// because m_data is not serialized.
        /// </summary>
        public List<Double> ActivityValues => m_data.ActivityValues;

        public void SetData(NZCBaseSActivityMeasurementBaseData1 data)
        {
            m_data = data;
        }
    }
}
