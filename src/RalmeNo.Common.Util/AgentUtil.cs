/*
 * Uses reflection and WCF: one method collects the Name field values of ModuleContract and every
 * type nested in it, and the other opens a basic HTTP client channel to a service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using RalmeNo.GCommon.Contract.AveModuleContract;
using RalmeNo.GCommon.Contract.Server.Common;
using RalmeNo.GCommon.Contract.Server.ControlPanel.Object;

namespace RalmeNo.Common.Util
{
    public static class AgentUtil
    {
        public static List<AveModule> GetAllSubModules()
        {
            // Types without a public Name field are skipped.
            return Nested(typeof(ModuleContract)).Select(t => t.GetField("Name")).Where(f => f != null)
                .Select(f => new AveModule { Name = (string)f.GetValue(null) }).ToList();
        }

        /// <summary>
        /// Lists the type before its nested types, recursing to any depth.
        /// </summary>
        private static IEnumerable<Type> Nested(Type type)
        {
            return new[] { type }.Concat(type.GetNestedTypes().SelectMany(Nested));
        }

        public static T AssembleProxyService<T>(ServiceDto service)
        {
            var factory = new ChannelFactory<T>(new BasicHttpBinding(), new EndpointAddress("http://" + service.Address + ":" + service.Port + "/" + typeof(T).Name));
            T channel = factory.CreateChannel();
            // the factory lives as long as its channel: closing or aborting the channel releases it
            ((ICommunicationObject)channel).Closed += (sender, e) => factory.Abort();
            return channel;
        }
    }
}
