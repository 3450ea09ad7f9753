/*
 * Keeps a subject's name, its measurements and a map from variable ID to value. IsTrialDirty reads
 * and writes the owning trial's flag, so marking a subject changed marks the whole trial.
 */
using System;
using System.Collections.Generic;

namespace Melbelor.ZAF.Base.Service.DataClasses_1
{
    /// <summary>
    /// Base class of a subject of a trial, which holds measurements.
    /// </summary>
    [Serializable]
    public abstract class NZCBaseSSubjectBase1
    {
        protected NZCBaseSVideoTrialBase1 m_trial;
        protected List<NZCBaseSMeasurementBase1> m_lstMeasurements = new List<NZCBaseSMeasurementBase1>();
        private Dictionary<Int64, String> m_mapVariableIDToValue = new Dictionary<Int64, String>();

        protected NZCBaseSSubjectBase1(NZCBaseSVideoTrialBase1 trial)
        {
            m_trial = trial;
        }

        public String Name { get; set; }

        protected Boolean IsTrialDirty
        {
            get { return m_trial.IsDirty; }
            set { m_trial.IsDirty = value; }
        }

        /// <summary>
        /// Overwrites any earlier value stored for the same ID.
        /// </summary>
        public void SetVariableValue(Int64 lVariableID, String strValue)
        {
            m_mapVariableIDToValue[lVariableID] = strValue;
        }

        /// <summary>
        /// The Dictionary indexer throws KeyNotFoundException for an ID that was never set.
        /// </summary>
        public String GetVariableValue(Int64 lVariableID)
        {
            return m_mapVariableIDToValue[lVariableID];
        }
    }
}
