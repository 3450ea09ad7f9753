using System;

namespace Melbelor.ZAF.Text
{
    /// <summary>
    /// Fixed strings of the application.
    /// </summary>
    public static class NZCTxtStrings
    {
        /// <summary>
        /// Appended to the trial's ID to name its measurement data file.
        /// </summary>
        public const String DataFileExtension = ".dat";
    }
}
