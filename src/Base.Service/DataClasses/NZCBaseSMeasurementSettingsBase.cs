using System;

namespace Melbelor.ZAF.Base.Service.DataClasses_1
{
    /// <summary>
    /// Base class of the settings of a measurement type.
    /// </summary>
    [Serializable]
    public class NZCBaseSMeasurementSettingsBase1
    {
        /// <summary>
        /// Derived settings classes chain to this parameterless constructor.
        /// </summary>
        public NZCBaseSMeasurementSettingsBase1()
        {}
    }
}
