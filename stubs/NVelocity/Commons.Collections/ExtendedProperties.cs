// Stand-in for the NVelocity template engine (not served by the package registry).
using System.Collections.Generic;

namespace Commons.Collections
{
    public class ExtendedProperties
    {
        private readonly Dictionary<string, object> properties = new Dictionary<string, object>();

        public void AddProperty(string key, object value)
        {
            // Replaces an earlier value, while the Commons ExtendedProperties appends to a
            // repeated key.
            properties[key] = value;
        }

        public string GetString(string key)
        {
            object value;
            properties.TryGetValue(key, out value);
            return value as string;
        }
    }
}
