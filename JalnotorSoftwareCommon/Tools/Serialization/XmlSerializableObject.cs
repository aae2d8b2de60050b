/*
 * Writes this object as XML text through an XmlSerializer built for the given type, which must fit
 * the object. The StringWriter makes the declaration name utf-16. deserialized ignores this
 * instance and returns a new object that callers cast.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace JalnotorSoftwareCommon.Tools.Serialization
{
    /// <summary>
    /// Base of the XML messages: a plain XmlSerializer round trip.
    /// </summary>
    public class XmlSerializableObject
    {
        public string serialize(Type type)
        {
            using (StringWriter writer = new StringWriter())
            {
                new XmlSerializer(type).Serialize(writer, this);
                return writer.ToString();
            }
        }

        public object deserialized(Type type, string xml)
        {
            using (StringReader reader = new StringReader(xml))
            {
                return new XmlSerializer(type).Deserialize(reader);
            }
        }
    }
}
