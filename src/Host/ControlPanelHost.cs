using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Threading;
using RalmeNo.Agent.Stub;
using RalmeNo.Common;
using RalmeNo.Common.Util;
using RalmeNo.Common.DataInitialization;
using RalmeNo.ControlPanel.API.Service.RunOnceService.Impl;
using RalmeNo.ControlPanel.Service.JobActionService.Impl;
using RalmeNo.ControlPanel.Service.LogManager;
using RalmeNo.ControlService.Stub;
using RalmeNo.GCommon.Contract.Server.ControlPanel.SystemSetting;

namespace RalmeNo.ControlPanel.Host
{
    /// <summary>
    /// Does what the product's container and IIS did: creates every service class and stand-in, injects their
    /// properties by type, registers them under the names the code resolves, runs the initializers and hosts the services.
    /// </summary>
    public class ControlPanelHost : IDisposable
    {
        // the implementation an injected property takes where several could serve, by property name
        private static readonly Dictionary<string, Type> Preferred = new Dictionary<string, Type>
        {
            { "DefaultPatchServiceManager", typeof(DefaultPatchManagerServiceImpl) },
            { "LogManagerDownloader", typeof(JobMonitorDownloadLogs) },
            { "Downloadable", typeof(JobReportDownloader) }
        };

        private readonly List<ServiceHost> hosts = new List<ServiceHost>();

        public List<object> Instances { get; private set; }

        public AgentStandIn Agent { get; private set; }

        /// <summary>
        /// Every object exists before any is injected, so a property can receive an object from
        /// either assembly whatever its position; the registry holds the same references.
        /// </summary>
        public static ControlPanelHost Build(ControlServiceRecords records)
        {
            var host = new ControlPanelHost { Instances = new List<object>() };
            // Create is lazy, so constructor failures surface on this line, wrapped in
            // TargetInvocationException.
            host.Instances.AddRange(Create(typeof(LogManagerService).Assembly, records));
            host.Instances.AddRange(Create(typeof(ControlServiceRecords).Assembly, records));
            foreach (object instance in host.Instances)
            {
                AvePlatformModuleAndServiceManager.Register(instance.GetType().FullName, instance);
            }
            foreach (object instance in host.Instances)
            {
                host.Inject(instance);
            }
            return host;
        }

        public void Initialize()
        {
            // Throws InvalidOperationException if several objects implement ITimeInfoInitializer,
            // and NullReferenceException if none does, since Get then returns null.
            Get<ITimeInfoInitializer>().InitTimeInfo();
            foreach (IInitializer initializer in Instances.OfType<IInitializer>())
            {
                initializer.Initialize();
            }
        }

        public T Get<T>()
        {
            return (T)Get(typeof(T));
        }

        public List<string> Open(string baseAddress)
        {
            var addresses = new List<string>();
            // each open endpoint keeps pool threads waiting for requests: have enough for all of them and the calls
            int workers, ports;
            ThreadPool.GetMaxThreads(out workers, out ports);
            ThreadPool.SetMinThreads(workers, ports);
            // A non-numeric AgentPort makes int.Parse throw FormatException before any service is
            // hosted.
            string agentPort = AppSettings.GetIfExist("AgentPort");
            if (!string.IsNullOrEmpty(agentPort))
            {
                Agent = AgentStandIn.Start(int.Parse(agentPort));
            }
            foreach (object instance in Instances.Where(i => i.GetType().Assembly == typeof(LogManagerService).Assembly))
            {
                // Only interfaces that carry ServiceContractAttribute themselves count; an object
                // with none of them is skipped.
                Type[] contracts = instance.GetType().GetInterfaces().Where(i => i.IsDefined(typeof(ServiceContractAttribute), false)).ToArray();
                if (contracts.Length == 0)
                {
                    continue;
                }
                // The short type name is appended as is, so the base address needs its own
                // trailing slash and hosted classes need distinct short names; base B/ and class
                // LogManagerService give B/LogManagerService.
                string address = baseAddress + instance.GetType().Name;
                var serviceHost = new ServiceHost(instance, new Uri(address));
                // A host built around an existing object opens only in Single mode, so every call
                // reaches this one injected object.
                serviceHost.Description.Behaviors.Find<ServiceBehaviorAttribute>().InstanceContextMode = InstanceContextMode.Single;
                serviceHost.Description.Behaviors.Find<ServiceBehaviorAttribute>().IncludeExceptionDetailInFaults = true;
                // Serves the WSDL at address?wsdl, which the readiness request below uses.
                serviceHost.Description.Behaviors.Add(new ServiceMetadataBehavior { HttpGetEnabled = true });
                foreach (Type contract in contracts)
                {
                    serviceHost.AddServiceEndpoint(contract, CreateBinding(), "");
                }
                // If Open throws, the hosts already listed stay there for Dispose to abort.
                serviceHost.Open();
                hosts.Add(serviceHost);
                addresses.Add(address);
            }
            // Mono's WCF answers the first request on a port only once every endpoint's listener runs: wait for that here
            new WebClient().DownloadString(addresses[0] + "?wsdl");
            return addresses;
        }

        /// <summary>
        /// Returns a new binding on each call; the int.MaxValue limits lift the default caps on
        /// message size, string content and array length.
        /// </summary>
        public static BasicHttpBinding CreateBinding()
        {
            return new BasicHttpBinding { MaxReceivedMessageSize = int.MaxValue, ReaderQuotas = { MaxStringContentLength = int.MaxValue, MaxArrayLength = int.MaxValue } };
        }

        public void Dispose()
        {
            foreach (ServiceHost serviceHost in hosts)
            {
                // Abort closes at once, without waiting for calls in progress.
                serviceHost.Abort();
            }
            hosts.Clear();
            if (Agent != null)
            {
                Agent.Dispose();
            }
        }

        /// <summary>
        /// A public constructor taking ControlServiceRecords wins and receives the shared records;
        /// otherwise the parameterless constructor runs, public or not.
        /// </summary>
        private static IEnumerable<object> Create(Assembly assembly, ControlServiceRecords records)
        {
            bool standIns = assembly == typeof(ControlServiceRecords).Assembly;
            foreach (Type type in assembly.GetTypes().Where(t => IsServiceClass(t, standIns)).OrderBy(t => t.FullName))
            {
                ConstructorInfo withRecords = type.GetConstructor(new[] { typeof(ControlServiceRecords) });
                yield return withRecords != null ? withRecords.Invoke(new object[] { records }) : Activator.CreateInstance(type, true);
            }
        }

        private static bool IsServiceClass(Type type, bool standIns)
        {
            return type.IsClass && type != typeof(ControlServiceRecords) && (!standIns || type.IsPublic) && !type.IsAbstract && !type.IsGenericTypeDefinition && !type.IsNested
                   && type.Namespace != null && !type.Namespace.StartsWith("RalmeNo.GCommon.Contract")
                   && !typeof(Attribute).IsAssignableFrom(type) && !typeof(Exception).IsAssignableFrom(type)
                   && (type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                       || type.GetConstructor(new[] { typeof(ControlServiceRecords) }) != null)
                   && (standIns || type.GetInterfaces().Any(i => i.Namespace != null && i.Namespace.StartsWith("RalmeNo")) || type.Name == "SubJobManager");
        }

        /// <summary>
        /// Returns the single object assignable to type, or null when there is none; more than one
        /// match throws, naming the matches, which aborts Build.
        /// </summary>
        private object Get(Type type, string propertyName = "")
        {
            Type preferred;
            List<object> candidates = Instances.Where(type.IsInstanceOfType).ToList();
            // A preferred name keeps only objects of exactly that class, even if none remain: a
            // LogManagerDownloader property whose sole match is some other class gets null.
            if (Preferred.TryGetValue(propertyName, out preferred))
            {
                candidates = candidates.Where(c => c.GetType() == preferred).ToList();
            }
            if (candidates.Count > 1)
            {
                throw new InvalidOperationException("more than one instance of " + type.FullName + ": " + string.Join(", ", candidates.Select(c => c.GetType().FullName)));
            }
            return candidates.FirstOrDefault();
        }

        private void Inject(object instance)
        {
            foreach (PropertyInfo property in instance.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public))
            {
                MethodInfo setter = property.GetSetMethod();
                if (setter == null || property.GetIndexParameters().Length > 0 || property.PropertyType.IsValueType || property.PropertyType == typeof(string))
                {
                    continue;
                }
                MethodInfo getter = property.GetGetMethod(true);
                // Values already set, for example by a constructor, are kept; a property with no
                // getter counts as empty.
                if (getter != null && getter.Invoke(instance, null) != null)
                {
                    continue;
                }
                // An unset property of an ambiguous type throws here, even if the object never
                // uses that property.
                object value = Get(property.PropertyType, property.Name);
                // Only concrete generic lists qualify: IList<T> doesn't implement the non-generic
                // IList, and CreateInstance needs a parameterless constructor.
                if (value == null && typeof(IList).IsAssignableFrom(property.PropertyType) && property.PropertyType.IsGenericType)
                {
                    // every instance that is an item, unless the owner is one itself
                    Type item = property.PropertyType.GetGenericArguments()[0];
                    var list = (IList)Activator.CreateInstance(property.PropertyType);
                    // Example: a List<IInitializer> property on an object that isn't an
                    // initializer gets every IInitializer object; on an initializer it gets an
                    // empty list.
                    foreach (object candidate in Instances.Where(i => item.IsInstanceOfType(i) && !item.IsInstanceOfType(instance)))
                    {
                        list.Add(candidate);
                    }
                    value = list;
                }
                // Keeps an object from filling its own property when it is the only match for that
                // type.
                if (value != null && value != instance)
                {
                    property.SetValue(instance, value);
                }
            }
        }
    }
}
