/*
 * Holds what every measurement shares: its ID, name, frame range, shape, thumbnail and acquisition
 * state, plus a back-reference to the owning subject that is serialized along with it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Melbelor.ZAF.Base.Service.DataClasses_1
{
    /// <summary>
    /// Base class of a measurement: an area on the video with a frame range.
    /// </summary>
    [Serializable]
    public abstract class NZCBaseSMeasurementBase1
    {
        protected NZCBaseSSubjectBase1 m_subject;

        protected NZCBaseSMeasurementBase1(Int64 lID, NZCBaseSSubjectBase1 subject)
        {
            ID = lID;
            m_subject = subject;
        }

        public Int64 ID { get; }

        public String Name { get; set; }

        public Int32 StartFrame { get; set; }

        public Int32 StopFrame { get; set; }

        public ShapeType ShapeType { get; set; }

        public List<Point> ShapePoints { get; } = new List<Point>();

        public Rectangle ShapeBounds { get; set; }

        public Bitmap Thumbnail { get; set; }

        /// <summary>
        /// Starts as NOT_ACQUIRED, the enum's zero value; the activity processor sets ACQUIRED once
        /// it has filled the per-frame values.
        /// </summary>
        public MeasurementAcquisitionStatus AcquisitionStatus { get; set; }

        /// <summary>
        /// Virtual so derived measurements can clear their own results together with the status.
        /// </summary>
        public virtual void ResetStateToNotAcquired()
        {
            AcquisitionStatus = MeasurementAcquisitionStatus.NOT_ACQUIRED;
        }
    }
}
