using System.Collections.Generic;
using System.Linq;

namespace RENRELOR
{
    /// <summary>
    /// A positional list of parameters, read by type and occurrence: Get&lt;T&gt;(n) is the n-th
    /// value that is a T.
    /// </summary>
    public class PSYParams
    {
        private readonly List<object> values = new List<object>();

        public static PSYParams New(params object[] values)
        {
            return new PSYParams().Add(values);
        }

        public PSYParams Add(params object[] more)
        {
            values.AddRange(more);
            return this;
        }

        public T Get<T>(int n = 0)
        {
            return values.ToArray().Get<T>(n);
        }

        /// <summary>
        /// With exact, only a value of exactly type T counts, not one of a derived type.
        /// </summary>
        public bool Contains<T>(bool exact = false)
        {
            return values.Any(v => exact ? v != null && v.GetType() == typeof(T) : v is T);
        }

        public int Int { get { return Get<int>(); } }
        public float Float { get { return Get<float>(); } }
        public string String { get { return Get<string>(); } }
    }
}
