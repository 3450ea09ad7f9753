/*
 * Hands out subject names S1, S2, … and measurement IDs 1, 2, … from counters that belong to the
 * trial and are serialized with it. IDs therefore stay unique across all of the trial's subjects,
 * even after a reload.
 */
using System;
using System.Collections.Generic;

namespace Melbelor.ZAF.Base.Service.DataClasses_1
{
    /// <summary>
    /// Base class of a trial on a video, which holds subjects.
    /// </summary>
    [Serializable]
    public abstract class NZCBaseSVideoTrialBase1
    {
        protected List<NZCBaseSSubjectBase1> m_lstSubjects = new List<NZCBaseSSubjectBase1>();
        private Int32 m_iSubjectCounter;
        private Int64 m_lMeasurementCounter;

        protected NZCBaseSVideoTrialBase1()
        {}

        /// <summary>
        /// BinaryFormatter restores the backing field without running this initializer, so a
        /// deserialized trial keeps its ID.
        /// </summary>
        public Guid ID { get; } = Guid.NewGuid();

        public Boolean IsDirty { get; set; }

        protected String GenerateNextSubjectName()
        {
            return "S" + (++m_iSubjectCounter);
        }

        public Int64 GenerateNextMeasurementID()
        {
            return ++m_lMeasurementCounter;
        }
    }
}
