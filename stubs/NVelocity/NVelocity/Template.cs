// Stand-in for the NVelocity template engine (not served by the package registry).
using System;
using System.IO;
using NVelocity.Context;

namespace NVelocity
{
    public class Template
    {
        public void Merge(IContext context, TextWriter writer)
        {
            throw new NotImplementedException("issue 4");
        }
    }
}
