/*
 * Checks the flow trial's subject and measurement bookkeeping, its activity percentages, and
 * saving and loading of measurement data. xUnit builds a new instance for each test, so every test
 * starts with a fresh trial holding one subject, S1. That subject is added before the handler is
 * attached to the static EventMediator, so event indexes begin at the test's own actions. Helpers
 * add a triangle measurement and run it over three small frames, collecting debug lines in
 * m_lstLog.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

using Melbelor.ZAF.Base.Service;
using Melbelor.ZAF.Base.Service.DataClasses_1;
using Melbelor.ZAF.Flow.Service.DataClasses_1;
using Melbelor.ZAF.Text;
using Xunit;

namespace Melbelor.ZAF.Flow.Service.Tests
{
    public class NZCFlwSFlowTrialTests : IDisposable
    {
        /// <summary>
        /// The triangle lies within x and y 0 to 8. Its bounds are 9 wide and high because Right
        /// and Bottom are exclusive, so the vertices at 8 are still scanned.
        /// </summary>
        private static readonly Point[] Triangle = { new Point(0, 0), new Point(8, 0), new Point(0, 8) };
        private static readonly Rectangle TriangleBounds = new Rectangle(0, 0, 9, 9);

        /// <summary>
        /// Derives from the measurement data type but is not in the binder's exact-type set, so a
        /// data file holding it can be saved but not loaded.
        /// </summary>
        [Serializable]
        private class ForeignData : NZCFlwSFlowMeasurementData1
        { }

        private readonly List<Tuple<ApplicationEvent, Object>> m_lstEvents = new List<Tuple<ApplicationEvent, Object>>();
        private readonly List<String> m_lstLog = new List<String>();
        private readonly NZCFlwSFlowTrial1 m_trial = new NZCFlwSFlowTrial1();
        private readonly NZCFlwSFlowSubject1 m_subject;

        public NZCFlwSFlowTrialTests()
        {
            m_subject = m_trial.AddSubjects(1, new List<Tuple<Int64, String>>())[0];
            EventMediator.EventSent += OnEvent;
        }

        public void Dispose()
        {
            // EventMediator is static; without this, handlers of finished test instances would
            // keep collecting events.
            EventMediator.EventSent -= OnEvent;
        }

        private void OnEvent(ApplicationEvent eEvent, Object objHint)
        {
            m_lstEvents.Add(Tuple.Create(eEvent, objHint));
        }

        private NZCFlwSFlowMeasurement1 AddMeasurement(Int32 iStartFrame, Int32 iStopFrame)
        {
            return m_subject.AddMeasurement(iStartFrame, iStopFrame, ShapeType.POLYGON,
                Array.AsReadOnly(Triangle), TriangleBounds, new Bitmap(4, 4));
        }

        /// <summary>
        /// Frame 1 changes the triangle slightly and two pixels outside it fully; frame 2 changes all.
        /// </summary>
        private static List<Bitmap> MakeFrames()
        {
            List<Bitmap> lstFrames = new List<Bitmap>();
            // Gray values are 0, 5 and 255: the step from 0 to 5 stays under the threshold of 10,
            // while the step to white is 250.
            foreach (Color color in new[] { Color.Black, Color.FromArgb(5, 5, 5), Color.White })
            {
                Bitmap bmp = new Bitmap(12, 12);
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.Clear(color);
                }
                lstFrames.Add(bmp);
            }
            // (8, 8) has x + y = 16 and lies outside the triangle, and (11, 11) lies outside its
            // bounds, so neither change is counted.
            lstFrames[1].SetPixel(8, 8, Color.White);
            lstFrames[1].SetPixel(11, 11, Color.White);
            lstFrames[2].SetPixel(8, 8, Color.Black);

            return lstFrames;
        }

        private Double Process(NZCFlwSFlowMeasurement1 measurement)
        {
            // A new processor per call writes one log line per processed measurement into
            // m_lstLog.
            new NZCFlwSFlowMeasurementProcessor(m_lstLog.Add).ProcessMeasurement(measurement, MakeFrames());
            return measurement.FlowActivityPercentage;
        }

        [Fact]
        public void AddSubjectsNamesSortsAndSetsValues()
        {
            // Cleared first so the assert shows that AddSubjects sets the flag.
            m_trial.IsDirty = false;
            List<NZCFlwSFlowSubject1> lstNew = m_trial.AddSubjects(2,
                new List<Tuple<Int64, String>> { Tuple.Create(7L, "male") });

            // Names continue the trial's counter after the setup subject S1.
            Assert.Equal(new[] { "S2", "S3" }, new[] { lstNew[0].Name, lstNew[1].Name });
            Assert.Equal("male", lstNew[1].GetVariableValue(7));
            Assert.Equal(new[] { m_subject, lstNew[0], lstNew[1] }, m_trial.Subjects);
            Assert.True(m_trial.IsDirty);
            Assert.Equal(ApplicationEvent.SUBJECT_ADDED, m_lstEvents[0].Item1);
        }

        [Fact]
        public void DeleteSubjectsRemovesSubjectAndItsMeasurementData()
        {
            // m_lstEvents[0] is this measurement's NEW_MEASUREMENT_ADDED, so the deletion event
            // lands at index 1.
            NZCFlwSFlowMeasurement1 measurement = AddMeasurement(0, 2);

            m_trial.DeleteSubjects(new List<NZCFlwSFlowSubject1> { m_subject });

            Assert.Empty(m_trial.Subjects);
            Assert.False(m_trial.MeasurementData.MapMeasurementIDToMeasurementData.ContainsKey(measurement.ID));
            Assert.Equal(ApplicationEvent.SUBJECT_DELETED, m_lstEvents[1].Item1);
        }

        [Fact]
        public void AddAndDeleteMeasurement()
        {
            NZCFlwSFlowMeasurement1 first = AddMeasurement(0, 2);
            Bitmap bmpThumbnail = new Bitmap(2, 2);
            NZCFlwSFlowMeasurement1 second = m_subject.AddMeasurement(1, 5, ShapeType.RECTANGLE,
                Array.AsReadOnly(Triangle), TriangleBounds, bmpThumbnail);

            Assert.NotEqual(first.ID, second.ID);
            Assert.Equal("M2", second.Name);
            Assert.Equal(new[] { 1, 5 }, new[] { second.StartFrame, second.StopFrame });
            Assert.Equal(ShapeType.RECTANGLE, second.ShapeType);
            Assert.Equal(Triangle, second.ShapePoints);
            Assert.Equal(TriangleBounds, second.ShapeBounds);
            Assert.Same(bmpThumbnail, second.Thumbnail);
            Assert.Equal(ApplicationEvent.NEW_MEASUREMENT_ADDED, m_lstEvents[1].Item1);

            m_subject.DeleteMeasurement(first);

            Assert.Equal(new[] { second }, m_subject.Measurements);
            Assert.False(m_trial.MeasurementData.MapMeasurementIDToMeasurementData.ContainsKey(first.ID));
            Assert.Equal(ApplicationEvent.MEASUREMENT_DELETED, m_lstEvents[2].Item1);
        }

        [Fact]
        public void UpdateMeasurementShapeResetsResults()
        {
            NZCFlwSFlowMeasurement1 measurement = AddMeasurement(0, 2);
            // Processed first so the shape change has acquired results to reset.
            Process(measurement);
            Point[] square = { new Point(1, 1), new Point(3, 1), new Point(3, 3), new Point(1, 3) };

            m_subject.UpdateMeasurementShape(measurement, Array.AsReadOnly(square), new Rectangle(1, 1, 3, 3));

            Assert.Equal(square, measurement.ShapePoints);
            Assert.Equal(new Rectangle(1, 1, 3, 3), measurement.ShapeBounds);
            Assert.Equal(MeasurementAcquisitionStatus.NOT_ACQUIRED, measurement.AcquisitionStatus);
            Assert.True(Double.IsNaN(measurement.FlowActivityPercentage));
            Assert.Equal(ApplicationEvent.MEASUREMENT_SHAPE_CHANGED, m_lstEvents[1].Item1);
            // The hint wraps the changed measurement in an NZCBaseSEventHint typed to the base
            // measurement class.
            Assert.Same(measurement, ((NZCBaseSEventHint<NZCBaseSMeasurementBase1>)m_lstEvents[1].Item2).Value);
        }

        [Theory]
        [InlineData(0, 3)]
        [InlineData(1, 2)]
        public void ProcessMeasurementCountsChangedPixelsInsideShape(Int32 iStartFrame, Int32 iValues)
        {
            // Frame 1 gives 0 % and frame 2 gives 100 %, so both ranges yield (0 + 100) / 2 = 50.
            // Starting at 0 adds a stored 0 for frame 0, giving 3 values instead of 2.
            NZCFlwSFlowMeasurement1 measurement = AddMeasurement(iStartFrame, 2);

            // Frame 1 has no change above the threshold inside the shape, frame 2 changes all of it;
            // frame 0 has no frame before it and is left out of the result.
            Assert.Equal(50.0, Process(measurement), 6);
            Assert.Equal(iValues, measurement.ActivityValues.Count);
            Assert.Equal(MeasurementAcquisitionStatus.ACQUIRED, measurement.AcquisitionStatus);
            Assert.Single(m_lstLog);
        }

        [Fact]
        public void SubjectStatisticsUseAcquiredMeasurementsOnly()
        {
            // The first result is 50 and the second is 100 from frame 2 alone. The third
            // measurement is never processed and stays out of the mean, giving (50 + 100) / 2 =
            // 75.
            Process(AddMeasurement(0, 2));
            Process(AddMeasurement(2, 2));
            AddMeasurement(0, 1);

            Assert.Equal(75.0, m_subject.FlowActivityPercentage.Mean, 6);
        }

        [Fact]
        public void SaveAndLoadMeasurementDataReconnectsData()
        {
            String strFolder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(strFolder);
            NZCFlwSFlowMeasurement1 measurement = AddMeasurement(0, 2);
            Double dExpected = Process(measurement);
            Assert.True(m_trial.SaveMeasurementData(strFolder));

            // The trial round-trips in memory, but its measurement data stays outside the stream,
            // so the copy reports it as not loaded until LoadMeasurementData reads the file.
            BinaryFormatter formatter = new BinaryFormatter();
            MemoryStream ms = new MemoryStream();
            formatter.Serialize(ms, m_trial);
            ms.Position = 0;
            NZCFlwSFlowTrial1 loaded = (NZCFlwSFlowTrial1)formatter.Deserialize(ms);
            Assert.False(loaded.IsMeasurementDataLoaded);

            Assert.True(loaded.LoadMeasurementData(strFolder));
            NZCFlwSFlowSubject1 subject = loaded.Subjects[0];
            // Results are recomputed from the reloaded per-frame values and must match the
            // original.
            subject.Measurements[0].CalculateResults();
            Assert.Equal(dExpected, subject.Measurements[0].FlowActivityPercentage);
            // The measurement counter survives serialization, so a new measurement cannot reuse
            // the saved ID.
            Assert.NotEqual(measurement.ID, subject.AddMeasurement(0, 1, ShapeType.POLYGON,
                Array.AsReadOnly(Triangle), TriangleBounds, null).ID);

            // A data file may only hold the measurement data types.
            loaded.MeasurementData.MapMeasurementIDToMeasurementData[measurement.ID] = new ForeignData();
            // Saving still succeeds; the binder refuses ForeignData only when the file is read,
            // and LoadMeasurementData reports that as false.
            Assert.True(loaded.SaveMeasurementData(strFolder));
            Assert.False(loaded.LoadMeasurementData(strFolder));

            // The data file is named after the trial ID plus the .dat extension. Unreadable
            // content also makes the load return false rather than throw.
            File.WriteAllText(Path.Combine(strFolder, loaded.ID + NZCTxtStrings.DataFileExtension), "corrupt");
            Assert.False(loaded.LoadMeasurementData(strFolder));
            Directory.Delete(strFolder, true);
        }
    }
}
