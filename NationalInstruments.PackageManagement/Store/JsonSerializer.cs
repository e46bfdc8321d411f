using System.IO;
using System.Runtime.Serialization.Json;
using System.Text;

namespace NationalInstruments.PackageManagement.Store
{
    /// <summary>
    /// Reads and writes the store's data contracts as JSON.
    /// </summary>
    public static class JsonSerializer
    {
        /// <summary>
        /// Serializes a data contract to a JSON string.
        /// </summary>
        /// <param name="value">The object to serialize.</param>
        /// <returns>The JSON string.</returns>
        public static string Serialize(object value)
        {
            // Uses the runtime type, so a derived contract is written with its own members. A null
            // value throws NullReferenceException here.
            var serializer = new DataContractJsonSerializer(value.GetType());
            using (var stream = new MemoryStream())
            {
                serializer.WriteObject(stream, value);
                // DataContractJsonSerializer writes UTF-8 by default, so the bytes decode as
                // UTF-8.
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        /// <summary>
        /// Deserializes a JSON string to a data contract.
        /// </summary>
        /// <typeparam name="T">The type of the data contract.</typeparam>
        /// <param name="json">The JSON string.</param>
        /// <returns>The deserialized object.</returns>
        public static T Deserialize<T>(string json)
        {
            var serializer = new DataContractJsonSerializer(typeof(T));
            using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(json)))
            {
                // Malformed JSON throws SerializationException. The JSON literal null gives null
                // for reference types.
                return (T)serializer.ReadObject(stream);
            }
        }
    }
}
