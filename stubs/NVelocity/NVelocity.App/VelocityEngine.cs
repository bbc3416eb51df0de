// Stand-in for the NVelocity template engine (not served by the package registry).
using System;
using Commons.Collections;

namespace NVelocity.App
{
    public class VelocityEngine
    {
        public void Init(ExtendedProperties properties)
        {
            throw new NotImplementedException("issue 4");
        }

        public Template GetTemplate(string name)
        {
            throw new NotImplementedException("issue 4");
        }
    }
}
