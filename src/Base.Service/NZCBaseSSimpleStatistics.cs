using System;

namespace Melbelor.ZAF.Base.Service
{
    /// <summary>
    /// Collects values and gives their mean (NaN when no value was added).
    /// </summary>
    public class NZCBaseSSimpleStatistics
    {
        private Double m_dSum;
        private Int32 m_iCount;

        /// <summary>
        /// Adding a NaN value makes the mean NaN.
        /// </summary>
        public Double Mean => m_iCount == 0 ? Double.NaN : m_dSum / m_iCount;

        public void Add(Double dValue)
        {
            m_dSum += dValue;
            m_iCount++;
        }
    }
}
