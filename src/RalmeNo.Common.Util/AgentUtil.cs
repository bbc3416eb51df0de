using System;
using System.Collections.Generic;
using System.ServiceModel;
using RalmeNo.GCommon.Contract.AveModuleContract;
using RalmeNo.GCommon.Contract.Server.ControlPanel.Object;

namespace RalmeNo.Common.Util
{
    public static class AgentUtil
    {
        public static List<AveModule> GetAllSubModules()
        {
            throw new NotImplementedException("issue 7");
        }

        public static T AssembleProxyService<T>(ServiceDto service)
        {
            return new ChannelFactory<T>(new BasicHttpBinding(), new EndpointAddress("http://" + service.Address + ":" + service.Port + "/" + typeof(T).Name)).CreateChannel();
        }
    }
}
