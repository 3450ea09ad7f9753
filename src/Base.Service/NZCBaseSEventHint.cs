namespace Melbelor.ZAF.Base.Service
{
    /// <summary>
    /// Hint that carries an object along with an application event.
    /// </summary>
    public class NZCBaseSEventHint<T>
    {
        /// <summary>
        /// Listeners cast to the exact type argument used by the sender.
        /// </summary>
        public NZCBaseSEventHint(T value)
        {
            Value = value;
        }

        public T Value { get; }
    }
}
