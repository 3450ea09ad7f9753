/*
 * Serializable flow measurement settings that add no members to the base settings class.
 */
using System;
using Melbelor.ZAF.Base.Service.DataClasses_1;

namespace Melbelor.ZAF.Flow.Service.DataClasses_1
{
    [Serializable]
    public class NZCFlwSFlowSettings1 : NZCBaseSMeasurementSettingsBase1
    {
        public NZCFlwSFlowSettings1() : base()
        {}
    }
}
