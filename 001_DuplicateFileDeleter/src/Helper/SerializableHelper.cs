/*
 * Extension methods that turn objects into compact JSON, optionally with camel-cased property
 * names, and back, and into protobuf-net byte arrays and back.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using ProtoBuf;

namespace DuplicateFileDeleter.Helper
{
    /// <summary>
    ///     序列化、反序列化
    /// </summary>
    public static class SerializableHelper
    {
        /// <summary>
        ///     序列化Json
        /// </summary>
        public static string SerializeJson(this object obj)
        {
            return JsonConvert.SerializeObject(obj, Formatting.None);
        }

        /// <summary>
        ///     序列化成首字母小写的Json
        /// </summary>
        public static string SerializeJsonCaseName(this object obj)
        {
            // The camel-case resolver lowers the first letter of each property name, so a property
            // FileName is written as fileName.
            return JsonConvert.SerializeObject(obj, Formatting.None, new JsonSerializerSettings { ContractResolver = new CamelCasePropertyNamesContractResolver() });
        }

        /// <summary>
        ///     反序列化Json
        /// </summary>
        public static T DerializeJson<T>(this string json) where T : class
        {
            return JsonConvert.DeserializeObject<T>(json);
        }

        /// <summary>
        ///     从byte[]中反序列化出对象
        /// </summary>
        public static T Derialize<T>(this byte[] buffer) where T : class
        {
            // This tests the type's runtime serializable flag, not a protobuf contract; types
            // without the flag fail before the buffer is read.
            if (typeof(T).IsSerializable)
            {
                return Serializer.Deserialize<T>(new MemoryStream(buffer));
            }
            throw new Exception("序列化出对象时，传入的T未被序列化！");
        }

        /// <summary>
        ///     序列化为byte[]
        /// </summary>
        public static byte[] Serialize<T>(this T obj)
        {
            var ms = new MemoryStream();
            if (typeof(T).IsSerializable)
            {
                Serializer.Serialize(ms, obj);
                // ToArray copies just the written bytes into an array sized to the data, not to
                // the stream's internal buffer.
                return ms.ToArray();
            }
            throw new Exception("序列化对象时，传入的T未被序列化！");
        }
    }
}
