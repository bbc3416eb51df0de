/*
 * A process-wide registry from names to objects, guarded by one lock; ControlPanelHost.Build fills
 * it with each created object under its full type name.
 */
using System.Collections.Generic;

namespace RalmeNo.Common
{
    public static class AvePlatformModuleAndServiceManager
    {
        private static readonly Dictionary<string, object> Instances = new Dictionary<string, object>();

        public static void Register(string name, object instance)
        {
            lock (Instances)
            {
                // Overwrites any entry under the same name; a null name makes the dictionary
                // throw.
                Instances[name] = instance;
            }
        }

        public static object ResolveInstance(string name)
        {
            // Checked here because the dictionary throws on a null key; an unknown name also gives
            // null.
            if (name == null)
            {
                return null;
            }
            lock (Instances)
            {
                object instance;
                return Instances.TryGetValue(name, out instance) ? instance : null;
            }
        }
    }
}
