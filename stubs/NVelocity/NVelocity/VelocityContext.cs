// Stand-in for the NVelocity template engine (not served by the package registry).
using System.Collections.Generic;
using NVelocity.Context;

namespace NVelocity
{
    public class VelocityContext : IContext
    {
        internal readonly Dictionary<string, object> Values = new Dictionary<string, object>();

        public object Put(string key, object value)
        {
            object previous;
            Values.TryGetValue(key, out previous);
            Values[key] = value;
            return previous;
        }
    }
}
