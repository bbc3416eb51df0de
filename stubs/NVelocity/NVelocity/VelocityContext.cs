// Stand-in for the NVelocity template engine (not served by the package registry).
using System.Collections.Generic;
using NVelocity.Context;

namespace NVelocity
{
    public class VelocityContext : IContext
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public object Put(string key, object value)
        {
            object previous;
            values.TryGetValue(key, out previous);
            values[key] = value;
            return previous;
        }
    }
}
