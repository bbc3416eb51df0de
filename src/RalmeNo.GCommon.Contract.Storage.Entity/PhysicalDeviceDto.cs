using System;
using System.Collections.Generic;

namespace RalmeNo.GCommon.Contract.Storage.Entity
{
    public class PhysicalDeviceDto
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public int Type { get; set; }

        public int SpaceType { get; set; }

        public long PhysicalDeviceSpace { get; set; }

        public double UseSpace { get; set; }

        public List<string> Password { get; set; }

        public string BuildValidateXRI()
        {
            throw new NotImplementedException("issue 6");
        }

        public void UpdatePassword(List<string> passwords)
        {
            throw new NotImplementedException("issue 6");
        }
    }
}
