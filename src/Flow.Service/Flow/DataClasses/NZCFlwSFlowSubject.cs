/*
 * Represents one subject of a flow trial and manages that subject's flow measurements: adding
 * them, deleting them, reshaping them and aggregating their flow activity percentages. Each change
 * goes through the owning trial to create or drop the matching measurement data, marks the trial
 * dirty and sends an application event. The subject-level statistics are recomputed on every read
 * of FlowActivityPercentage and use acquired measurements only.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Drawing;

using Melbelor.ZAF.Base.Service;
using Melbelor.ZAF.Base.Service.DataClasses_1;


namespace Melbelor.ZAF.Flow.Service.DataClasses_1
{
    /// <summary>
    /// This class is used to hold information about a subject, which can be used
    /// for the flow measurement.
    /// </summary>
    [Serializable]
    public class NZCFlwSFlowSubject1 : NZCBaseSSubjectBase1
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="trial">Trial to which the subject belongs.</param>
        public NZCFlwSFlowSubject1(NZCFlwSFlowTrial1 trial) : base(trial)
        {}

        public NZCFlwSFlowTrial1 Trial => (NZCFlwSFlowTrial1)m_trial;

        /// <summary>
        /// Returns a new read-only copy on every read, so callers cannot add to or remove from
        /// m_lstMeasurements through it.
        /// </summary>
        public ReadOnlyCollection<NZCFlwSFlowMeasurement1> Measurements
        {
            get
            {
                List<NZCFlwSFlowMeasurement1> measurements = new List<NZCFlwSFlowMeasurement1>();
                measurements.AddRange(m_lstMeasurements.Cast<NZCFlwSFlowMeasurement1>());

                return measurements.AsReadOnly();
            }
        }

        public NZCBaseSSimpleStatistics FlowActivityPercentage => CalculateFlowActivityPercentageStatistics();

        public NZCFlwSFlowMeasurement1 AddMeasurement(Int32 iStartFrame, Int32 iStopFrame,
            ShapeType eShapeType, ReadOnlyCollection<Point> rocShapePoints,
            Rectangle rectShapeBounds, Bitmap bmpThumbnail)
        {
            // The ID comes from the trial, and the data object is created and registered under
            // that ID before the measurement is stored. This keeps the trial's ID-to-data map in
            // step with the subject's list.
            NZCFlwSFlowMeasurement1 measurement =
                new NZCFlwSFlowMeasurement1(
                    Trial.GenerateNextMeasurementID(),
                    this);
            Trial.GenerateMeasurementDataForMeasurement(measurement);
            // The name is "M" plus the current count plus one; with two measurements already
            // present, the new one is named "M3".
            measurement.Name = "M" + (m_lstMeasurements.Count + 1);
            measurement.StartFrame = iStartFrame;
            measurement.StopFrame = iStopFrame;
            measurement.ShapeType = eShapeType;
            measurement.ShapePoints.AddRange(rocShapePoints);
            measurement.ShapeBounds = rectShapeBounds;
            measurement.Thumbnail = bmpThumbnail;

            m_lstMeasurements.Add(measurement);
            IsTrialDirty = true;
            EventMediator.Send(ApplicationEvent.NEW_MEASUREMENT_ADDED);

            return measurement;
        }

        public void DeleteMeasurement(NZCFlwSFlowMeasurement1 measurement)
        {
            // The measurement leaves the subject's list first, and then its entry in the trial's
            // data map is removed by ID.
            m_lstMeasurements.Remove(measurement);
            Trial.DeleteMeasurementDataOfMeasurement(measurement);
            IsTrialDirty = true;
            EventMediator.Send(ApplicationEvent.MEASUREMENT_DELETED);
        }

        public void UpdateMeasurementShape(NZCFlwSFlowMeasurement1 measurement,
            ReadOnlyCollection<Point> rocShapePoints, Rectangle rectShapeBounds)
        {
            measurement.ShapePoints.Clear();
            measurement.ShapePoints.AddRange(rocShapePoints);
            measurement.ShapeBounds = rectShapeBounds;
            // The reset after a shape change sets the flow activity percentage back to NaN, so an
            // old result is not kept for the new shape.
            measurement.ResetStateToNotAcquired();
            IsTrialDirty = true;
            EventMediator.Send(ApplicationEvent.MEASUREMENT_SHAPE_CHANGED,
                    new NZCBaseSEventHint<NZCBaseSMeasurementBase1>(measurement));
        }

        private NZCBaseSSimpleStatistics CalculateFlowActivityPercentageStatistics()
        {
            NZCBaseSSimpleStatistics statisticsFlowActivityPercentage = new NZCBaseSSimpleStatistics();
            foreach (NZCFlwSFlowMeasurement1 measurement in m_lstMeasurements.Cast<NZCFlwSFlowMeasurement1>())
            {
                // Only ACQUIRED measurements count. For example, if two of three measurements are
                // acquired, the statistics cover two values.
                if (measurement.AcquisitionStatus == MeasurementAcquisitionStatus.ACQUIRED)
                {
                    statisticsFlowActivityPercentage.Add(measurement.FlowActivityPercentage);
                }
            }

            return statisticsFlowActivityPercentage;
        }
    }
}
