/*
 * Runs a trial end to end without a real video. It adds two subjects, builds six small frames in
 * memory, and gives each subject one measurement, which it processes and prints along with its
 * subject's mean. It then saves the measurement data to the temp folder, round-trips the trial
 * through BinaryFormatter in memory, and reloads the data from that folder. Saving must come
 * before the round trip, because the per-frame data is kept out of the serialized trial and only
 * returns through LoadMeasurementData.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

using Melbelor.ZAF.Base.Service;
using Melbelor.ZAF.Flow.Service;
using Melbelor.ZAF.Flow.Service.DataClasses_1;

namespace Melbelor.ZAF.Flow.Example
{
    /// <summary>
    /// Does the calling program's part: a trial, a video in memory, two measurements, saving.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            NZCFlwSFlowTrial1 trial = new NZCFlwSFlowTrial1();
            List<NZCFlwSFlowSubject1> lstSubjects = trial.AddSubjects(2,
                new List<Tuple<Int64, String>> { Tuple.Create(1L, "treated") });

            // Stands in for the decoded video: a block that lights up in frames 2 and 4.
            List<Bitmap> lstFrames = new List<Bitmap>();
            for (Int32 iFrame = 0; iFrame < 6; iFrame++)
            {
                Bitmap bmp = new Bitmap(40, 30);
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.Clear(Color.Black);
                    // Only frames 2 and 4 get the white block, so frame 1 equals frame 0, and
                    // frames 2 to 5 each differ from the frame before only where the block appears
                    // or vanishes.
                    if (iFrame % 2 == 0 && iFrame > 0)
                    {
                        g.FillRectangle(Brushes.White, 5, 5, 20, 10);
                    }
                }
                lstFrames.Add(bmp);
            }

            // The rectangle's bounds are 21 wide because Rectangle.Right is exclusive, so the edge
            // at x 20 is still scanned. All bounds must stay inside the 40 by 30 frames, since the
            // processor reads every pixel in them with GetPixel.
            Point[] rectangle = { new Point(0, 0), new Point(20, 0), new Point(20, 20), new Point(0, 20) };
            // Its bounds (10, 0, 30, 30) end at x 39 and y 29, the last column and row of the
            // frames.
            Point[] triangle = { new Point(10, 0), new Point(39, 29), new Point(10, 29) };
            // Frame numbers index straight into lstFrames, so StopFrame must stay below 6. Frame 0
            // is stored as activity 0 because it has no frame before it.
            NZCFlwSFlowMeasurement1[] measurements =
            {
                lstSubjects[0].AddMeasurement(0, 5, ShapeType.RECTANGLE, Array.AsReadOnly(rectangle),
                    new Rectangle(0, 0, 21, 21), null),
                lstSubjects[1].AddMeasurement(2, 4, ShapeType.POLYGON, Array.AsReadOnly(triangle),
                    new Rectangle(10, 0, 30, 30), null)
            };
            // Console.WriteLine serves as the debug log, so each processed measurement prints one
            // extra line.
            NZCFlwSFlowMeasurementProcessor processor = new NZCFlwSFlowMeasurementProcessor(Console.WriteLine);
            foreach (NZCFlwSFlowMeasurement1 measurement in measurements)
            {
                processor.ProcessMeasurement(measurement, lstFrames);
                Console.WriteLine(measurement.Subject.Name + " " + measurement.Name +
                    ": flow activity " + measurement.FlowActivityPercentage.ToString("F2") + " %, subject mean " +
                    measurement.Subject.FlowActivityPercentage.Mean.ToString("F2") + " %");
            }

            String strFolder = Path.GetTempPath();
            trial.SaveMeasurementData(strFolder);
            BinaryFormatter formatter = new BinaryFormatter();
            using (MemoryStream ms = new MemoryStream())
            {
                formatter.Serialize(ms, trial);
                ms.Position = 0;
                trial = (NZCFlwSFlowTrial1)formatter.Deserialize(ms);
            }
            Console.WriteLine("Measurement data loaded: " + trial.LoadMeasurementData(strFolder));
        }
    }
}
