using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

using Melbelor.ZAF.Base.Service;
using Melbelor.ZAF.Base.Service.DataClasses_1;

namespace Melbelor.ZAF.Measurement.Service
{
    /// <summary>
    /// Base class of the processors that measure the activity inside a measurement's shape
    /// per frame: the percentage of the pixels whose gray value changed since the frame before.
    /// </summary>
    public abstract class NZCMsmSActivityProcessorBase
    {
        /// <summary>
        /// A pixel counts as changed when its gray value differs by more than this.
        /// </summary>
        private const Int32 GrayValueChangeThreshold = 10;

        private DebugLogFunction m_dlf;

        protected NZCMsmSActivityProcessorBase(DebugLogFunction dlf)
        {
            m_dlf = dlf;
        }

        protected abstract void CalculateResultsForMeasurement(NZCBaseSActivityMeasurementBase1 measurement);

        /// <summary>
        /// Measures the activity of the measurement in the decoded frames, indexed by frame number.
        /// </summary>
        public void ProcessMeasurement(NZCBaseSActivityMeasurementBase1 measurement, IList<Bitmap> lstFrames)
        {
            // Clearing first makes a repeat run replace the values instead of appending to them.
            measurement.ActivityValues.Clear();
            using (GraphicsPath path = new GraphicsPath())
            {
                path.AddPolygon(measurement.ShapePoints.ToArray());
                // The range includes StopFrame, so lstFrames needs StopFrame + 1 entries.
                for (Int32 iFrame = measurement.StartFrame; iFrame <= measurement.StopFrame; iFrame++)
                {
                    // Frame 0 has no frame before it and gets 0.
                    measurement.ActivityValues.Add(iFrame == 0 ? 0 :
                        CalculateActivity(lstFrames[iFrame - 1], lstFrames[iFrame], path, measurement.ShapeBounds));
                }
            }

            // Results are calculated before the status says ACQUIRED.
            CalculateResultsForMeasurement(measurement);
            measurement.AcquisitionStatus = MeasurementAcquisitionStatus.ACQUIRED;
            m_dlf?.Invoke("Processed measurement " + measurement.Name + ": frames " +
                measurement.StartFrame + " to " + measurement.StopFrame);
        }

        private static Double CalculateActivity(Bitmap bmpPrevious, Bitmap bmpCurrent,
            GraphicsPath path, Rectangle rectBounds)
        {
            Int32 iInside = 0;
            Int32 iChanged = 0;
            // GetPixel throws ArgumentOutOfRangeException if the bounds reach past the bitmap.
            for (Int32 y = rectBounds.Top; y < rectBounds.Bottom; y++)
            {
                for (Int32 x = rectBounds.Left; x < rectBounds.Right; x++)
                {
                    // Pixels that are inside the bounds but outside the shape are skipped.
                    if (path.IsVisible(x, y))
                    {
                        iInside++;
                        if (Math.Abs(GrayValue(bmpCurrent.GetPixel(x, y)) -
                            GrayValue(bmpPrevious.GetPixel(x, y))) > GrayValueChangeThreshold)
                        {
                            iChanged++;
                        }
                    }
                }
            }

            // Gives NaN when no pixel lies inside the shape (0.0 / 0).
            return 100.0 * iChanged / iInside;
        }

        private static Int32 GrayValue(Color color)
        {
            // The weights sum to 1000, so white gives 255 and (5, 5, 5) gives 5. The largest
            // intermediate value, 255000, fits in Int32.
            return (color.R * 299 + color.G * 587 + color.B * 114) / 1000;
        }
    }
}
