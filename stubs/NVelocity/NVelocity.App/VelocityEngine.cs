// Stand-in for the NVelocity template engine (not served by the package registry): templates come from the
// folder of the "file.resource.loader.path" property.
using System.IO;
using Commons.Collections;

namespace NVelocity.App
{
    public class VelocityEngine
    {
        private string path;

        public void Init(ExtendedProperties properties)
        {
            path = properties.GetString("file.resource.loader.path");
        }

        public Template GetTemplate(string name)
        {
            return new Template(File.ReadAllText(Path.Combine(path, name)));
        }
    }
}
