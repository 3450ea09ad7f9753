using System;

namespace Melbelor.ZAF.Base.Service
{
    /// <summary>
    /// Function that writes a debug log line.
    /// </summary>
    public delegate void DebugLogFunction(String strMessage);
}
