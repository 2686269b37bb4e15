/*
 * Turns objects into XML text and back with XmlSerializer. Every failure becomes a default value
 * instead of an exception: deserializing gives default(T), and serializing gives an empty string.
 * Both readers prohibit DTDs and have no resolver, so a document that declares a DTD fails to load
 * and comes back as default(T).
 */
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace DuplicateFileDeleter.Helper
{
    public class XmlSerializeHelper
    {
        /// <summary>
        /// Returns default(T) on any error, so a reference type comes back as null. Malformed XML,
        /// a wrong root element and a null argument all give the same result.
        /// </summary>
        public static T Deserialize<T>(string xml)
        {
            T result;
            try
            {
                using (StringReader stringReader = new StringReader(xml))
                using (XmlReader xmlReader = XmlReader.Create(stringReader, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
                {
                    XmlSerializer xmlSerializer = new XmlSerializer(typeof(T));
                    result = (T)xmlSerializer.Deserialize(xmlReader);
                }
            }
            catch
            {
                result = default(T);
            }
            return result;
        }

        /// <summary>
        /// Reads from the stream's current position. The default XmlReaderSettings leave CloseInput
        /// false, so the caller's stream stays open and is still the caller's to dispose.
        /// </summary>
        public static T Deserialize<T>(Stream stream)
        {
            T result;
            try
            {
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(T));
                using (XmlReader xmlReader = XmlReader.Create(stream, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
                {
                    result = (T)xmlSerializer.Deserialize(xmlReader);
                }
            }
            catch
            {
                result = default(T);
            }
            return result;
        }

        /// <summary>
        /// Serializes with the object's runtime type, not T, so a derived instance writes its own
        /// members. A null object and a failed serialization both return an empty string, so
        /// callers cannot tell the two apart.
        /// </summary>
        public static string Serializer<T>(T obj)
        {
            string result;
            try
            {
                if (obj != null)
                {
                    using (MemoryStream memoryStream = new MemoryStream())
                    {
                        using (StreamReader streamReader = new StreamReader(memoryStream))
                        {
                            XmlSerializer xmlSerializer = new XmlSerializer(obj.GetType());
                            xmlSerializer.Serialize(memoryStream, obj);
                            // Rewinds the stream after writing. Without this, ReadToEnd would
                            // start at the end and return nothing.
                            memoryStream.Position = 0;
                            string text = streamReader.ReadToEnd();
                            streamReader.Dispose();
                            memoryStream.Dispose();
                            result = text;
                        }
                    }
                }
                else
                {
                    result = string.Empty;
                }
            }
            catch
            {
                result = string.Empty;
            }
            return result;
        }
    }
}
