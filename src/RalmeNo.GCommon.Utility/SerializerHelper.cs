/*
 * Converts objects to and from DataContractSerializer XML strings. A null object gives null, and
 * null or empty XML gives default(T).
 */
using System.Globalization;
using System.IO;
using System.Runtime.Serialization;
using System.Xml;

namespace RalmeNo.GCommon.Utility
{
    public static class SerializerHelper
    {
        public static string SerializeByDataContractSerializer(object obj)
        {
            if (obj == null)
            {
                return null;
            }
            // Uses the runtime type, so reading the XML back with T as a base type fails unless
            // the serializer knows that type.
            DataContractSerializer serializer = new DataContractSerializer(obj.GetType());
            using (StringWriter stringWriter = new StringWriter(CultureInfo.InvariantCulture))
            {
                using (XmlWriter xmlWriter = XmlWriter.Create(stringWriter))
                {
                    serializer.WriteObject(xmlWriter, obj);
                }
                // Read after the XmlWriter is disposed and flushed. The XML declaration says
                // utf-16 because StringWriter is UTF-16.
                return stringWriter.ToString();
            }
        }

        public static T DeserializeByDataContractSerializer<T>(string xml)
        {
            if (string.IsNullOrEmpty(xml))
            {
                return default(T);
            }
            DataContractSerializer serializer = new DataContractSerializer(typeof(T));
            using (StringReader stringReader = new StringReader(xml))
            {
                using (XmlReader xmlReader = XmlReader.Create(stringReader))
                {
                    return (T)serializer.ReadObject(xmlReader);
                }
            }
        }
    }
}
