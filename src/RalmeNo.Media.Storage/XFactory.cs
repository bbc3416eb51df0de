using System;

namespace RalmeNo.Media.Storage
{
    public static class XFactory
    {
        public static IXSystem InstanceSystem(string xri)
        {
            throw new NotImplementedException("issue 6");
        }
    }
}
