// Stand-in for the Control Service, the server that keeps the farm's configuration database and commands the
// agents: its records live in memory, loaded at start from an XML data file (a DataContractSerializer list of DTOs).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using RalmeNo.GCommon.Contract.Server.ControlPanel.Object;

namespace RalmeNo.ControlService.Stub
{
    public class ControlServiceRecords
    {
        public static readonly Type[] KnownTypes = typeof(ServiceDto).Assembly.GetTypes()
            .Where(t => t.IsPublic && t.IsClass && !t.IsAbstract && !t.IsGenericTypeDefinition && t.Namespace != null
                        && t.Namespace.StartsWith("RalmeNo.GCommon.Contract") && t.GetConstructor(Type.EmptyTypes) != null)
            .Concat(new[] { typeof(SolutionManagerStub.Deployment) }).ToArray();

        private readonly List<object> records = new List<object>();

        public static ControlServiceRecords Load(string dataFile)
        {
            var result = new ControlServiceRecords();
            if (!string.IsNullOrEmpty(dataFile) && File.Exists(dataFile))
            {
                using (FileStream stream = File.OpenRead(dataFile))
                {
                    result.records.AddRange((List<object>)new DataContractSerializer(typeof(List<object>), KnownTypes).ReadObject(stream));
                }
            }
            return result;
        }

        // a record as the Control Service answers it over the wire: a copy
        public static T Copy<T>(T record)
        {
            var serializer = new DataContractSerializer(typeof(object), KnownTypes);
            using (var stream = new MemoryStream())
            {
                serializer.WriteObject(stream, record);
                stream.Position = 0;
                return (T)serializer.ReadObject(stream);
            }
        }

        public List<T> All<T>()
        {
            lock (records)
            {
                return records.OfType<T>().ToList();
            }
        }

        public List<T> Find<T>(Func<T, bool> match)
        {
            return All<T>().Where(match).ToList();
        }

        public T First<T>(Func<T, bool> match)
        {
            return All<T>().FirstOrDefault(match);
        }

        public void Add(object record)
        {
            lock (records)
            {
                records.Add(record);
            }
        }

        public int Remove<T>(Func<T, bool> match)
        {
            lock (records)
            {
                return records.RemoveAll(r => r is T && match((T)r));
            }
        }

        public void Replace<T>(Func<T, bool> match, T record)
        {
            lock (records)
            {
                int index = records.FindIndex(r => r is T && match((T)r));
                if (index < 0)
                {
                    records.Add(record);
                }
                else
                {
                    records[index] = record;
                }
            }
        }
    }
}
