/*
 * Limits what a measurement data file may turn into. The formatter asks BindToType for each type
 * named in the stream, and any type outside a fixed set ends deserialization with a
 * SerializationException.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Melbelor.ZAF.Flow.Service.DataClasses_1
{
    /// <summary>
    /// Lets a measurement data file create only the types that the measurement data is made of.
    /// </summary>
    internal class NZCFlwSFlowMeasurementDataBinder1 : SerializationBinder
    {
        /// <summary>
        /// Types are matched exactly, so subclasses of the data types are refused. The Int64
        /// comparer appears because the dictionary serializes its default comparer, whose runtime
        /// type is taken here through GetType.
        /// </summary>
        private static readonly HashSet<Type> m_setAllowedTypes = new HashSet<Type>
        {
            typeof(NZCFlwSFlowTrialMeasurementData1),
            typeof(NZCFlwSFlowMeasurementData1),
            typeof(Dictionary<Int64, NZCFlwSFlowMeasurementData1>),
            typeof(KeyValuePair<Int64, NZCFlwSFlowMeasurementData1>),
            typeof(List<Double>),
            EqualityComparer<Int64>.Default.GetType()
        };

        public override Type BindToType(String strAssemblyName, String strTypeName)
        {
            // Type.GetType returns null when the name does not resolve, and that is refused the
            // same way.
            Type type = Type.GetType(strTypeName + ", " + strAssemblyName);
            if (type == null || !m_setAllowedTypes.Contains(type))
            {
                throw new SerializationException("Type not allowed in measurement data: " + strTypeName);
            }
            return type;
        }
    }
}
