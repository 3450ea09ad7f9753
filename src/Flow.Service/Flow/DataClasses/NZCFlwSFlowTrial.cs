/*
 * Holds the subjects of a flow trial and a map from measurement ID to measurement data. That map
 * is kept out of the trial's own serialization and is instead written to and read from a separate
 * binary file named from the trial ID plus the data file extension. Subjects call back into the
 * trial to get measurement IDs and to add or remove entries in the map. After the trial itself is
 * deserialized, LoadMeasurementData must run to restore the map and reattach each measurement to
 * its data by ID. Methods that change subjects mark the trial dirty and send an application event.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

using Melbelor.ZAF.Base.Service;
using Melbelor.ZAF.Base.Service.DataClasses_1;
using Melbelor.ZAF.Text;

namespace Melbelor.ZAF.Flow.Service.DataClasses_1
{
    /// <summary>
    /// This class holds the trial specific data.
    /// </summary>
    [Serializable]
    public class NZCFlwSFlowTrial1 : NZCBaseSVideoTrialBase1
    {
        /// <summary>
        /// We don't want to save the measurement data class itself anymore.
        /// We decided that it is not needed for the GA v2.0.0 anymore.
        /// </summary>
        [NonSerialized]
        private NZCFlwSFlowTrialMeasurementData1 m_measurementData;

        /// <summary>
        /// Constructor.
        /// </summary>
        public NZCFlwSFlowTrial1() : base()
        {
            // A new trial starts with an empty map and is marked dirty.
            m_measurementData = new NZCFlwSFlowTrialMeasurementData1();
            IsDirty = true;
        }

        /// <summary>
        /// This method returns all subjects.
        /// </summary>
        public ReadOnlyCollection<NZCFlwSFlowSubject1> Subjects
        {
            get
            {
                List<NZCFlwSFlowSubject1> subjects = new List<NZCFlwSFlowSubject1>();
                subjects.AddRange(m_lstSubjects.Cast<NZCFlwSFlowSubject1>());

                return subjects.AsReadOnly();
            }
        }

        /// <summary>
        /// This is false after the trial is deserialized, because the NonSerialized field is not
        /// restored. It stays false until LoadMeasurementData succeeds.
        /// </summary>
        public Boolean IsMeasurementDataLoaded => m_measurementData != null;

        internal NZCFlwSFlowTrialMeasurementData1 MeasurementData => m_measurementData;

        /// <summary>
        /// This method adds the specified number of subjects to the trial.
        /// </summary>
        /// <param name="iNrOfSubjects">Number of subjects to add.</param>
        /// <param name="lstIVValues">List of IV values to assign.</param>
        /// <returns>List of new subjects, which were created and added.</returns>
        public List<NZCFlwSFlowSubject1> AddSubjects(Int32 iNrOfSubjects,
            List<Tuple<Int64, String>> lstIVValues)
        {
            List<NZCFlwSFlowSubject1> lstNewSubjects = new List<NZCFlwSFlowSubject1>();
            for (Int32 n = 0; n < iNrOfSubjects; n++)
            {
                NZCFlwSFlowSubject1 flwSubject = new NZCFlwSFlowSubject1(this)
                {
                    Name = GenerateNextSubjectName()
                };
                // Every new subject receives the same list of values, each given as an Int64 key
                // paired with a string.
                foreach (Tuple<Int64, String> IVValue in lstIVValues)
                {
                    flwSubject.SetVariableValue(IVValue.Item1, IVValue.Item2);
                }
                m_lstSubjects.Add(flwSubject);
                lstNewSubjects.Add(flwSubject);
            }

            // The whole list is re-sorted by name with culture-sensitive String.Compare, so new
            // subjects take their place among existing ones by name rather than by the order they
            // were added.
            m_lstSubjects.Sort((x, y) => String.Compare(x.Name, y.Name));

            IsDirty = true;
            EventMediator.Send(ApplicationEvent.SUBJECT_ADDED);

            return lstNewSubjects;
        }

        public void DeleteSubjects(List<NZCFlwSFlowSubject1> lstSubjects)
        {
            foreach (NZCFlwSFlowSubject1 subject in lstSubjects)
            {
                m_lstSubjects.Remove(subject);
                // Measurements remain in the removed subject's own list; only their entries in the
                // trial's data map are dropped.
                foreach (NZCFlwSFlowMeasurement1 measurement in subject.Measurements)
                {
                    DeleteMeasurementDataOfMeasurement(measurement);
                }
            }
            IsDirty = true;
            EventMediator.Send(ApplicationEvent.SUBJECT_DELETED);
        }

        internal void GenerateMeasurementDataForMeasurement(NZCFlwSFlowMeasurement1 measurement)
        {
            NZCFlwSFlowMeasurementData1 measurementData = new NZCFlwSFlowMeasurementData1();
            measurement.SetData(measurementData);
            // The indexer replaces any existing entry for the same ID instead of throwing.
            MeasurementData.MapMeasurementIDToMeasurementData[measurement.ID] = measurementData;
        }

        internal void DeleteMeasurementDataOfMeasurement(NZCFlwSFlowMeasurement1 measurement)
        {
            MeasurementData.MapMeasurementIDToMeasurementData.Remove(measurement.ID);
        }

        public Boolean LoadMeasurementData(String strDataFolder)
        {
            Boolean boolSuccess = true;

            String strFileName = base.ID + NZCTxtStrings.DataFileExtension;
            String strFilePath = Path.Combine(strDataFolder, strFileName);

            // The file is opened before the try block, so an exception from opening it reaches the
            // caller. Only failures during deserialization are turned into a false result.
            FileStream fs = new FileStream(strFilePath, FileMode.Open, FileAccess.Read);
            // The custom binder decides which types the stored data is resolved to while
            // deserializing.
            IFormatter iFormatter = new BinaryFormatter { Binder = new NZCFlwSFlowMeasurementDataBinder1() };
            try
            {
                m_measurementData = (NZCFlwSFlowTrialMeasurementData1)iFormatter.Deserialize(fs);
            }
            catch
            {
                // On failure m_measurementData keeps its previous value, which is null right after
                // the trial itself was deserialized.
                boolSuccess = false;
            }
            finally
            {
                fs.Close();
                fs = null;
            }

            if (boolSuccess)
            {
                // Connect the measurement data per measurement.
                foreach (NZCFlwSFlowSubject1 subject in m_lstSubjects)
                {
                    foreach (NZCFlwSFlowMeasurement1 measurement in subject.Measurements)
                    {
                        // The dictionary indexer throws KeyNotFoundException if a measurement has
                        // no entry in the loaded file.
                        measurement.SetData(
                            m_measurementData.MapMeasurementIDToMeasurementData[measurement.ID]);
                    }
                }
            }

            return boolSuccess;
        }

        public Boolean SaveMeasurementData(String strDataFolder)
        {
            Boolean boolSuccess = true;

            String strFileName = base.ID + NZCTxtStrings.DataFileExtension;
            String strFilePath = Path.Combine(strDataFolder, strFileName);

            FileStream fs = null;
            try
            {
                // FileMode.Create overwrites any existing file with the same name.
                fs = new FileStream(strFilePath, FileMode.Create);
                IFormatter iFormatter = new BinaryFormatter();
                iFormatter.Serialize(fs, m_measurementData);
            }
            catch
            {
                // Any exception, including failure to create the file, returns false. The finally
                // block closes the stream only if it was opened.
                boolSuccess = false;
            }
            finally
            {
                if (fs != null)
                {
                    fs.Close();
                    fs = null;
                }
            }

            return boolSuccess;
        }
    }
}
