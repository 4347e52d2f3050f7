/*
 * Two Json.NET demos round-trip the same JNSimpleObjectModel: one through a JSON string with
 * JsonConvert, the other through BSON bytes using BsonWriter and BsonReader over memory streams.
 * Each logs a value from the result to the Unity console.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Bson;
using System.IO;
using System.Collections.Generic;

namespace RenleRa.Json.Examples
{
    public class JNSimpleObjectSample
    {
        /// <summary>
        /// Serializes and deserializes an simple object.
        /// </summary>
        public void Sample()
        {
            var model = new JNSimpleObjectModel()
            {
                IntValue = 5,
                FloatValue = 4.98f,
                StringValue = "Simple Object",
                IntList = new List<int>() { 4, 7, 25, 34 },
                ObjectType = JNObjectType.BaseClass
            };

            var serialized = JsonConvert.SerializeObject(model);
            var deserialized = JsonConvert.DeserializeObject<JNSimpleObjectModel>(serialized);
            // Logs 4 when the list survives the round trip.
            UnityEngine.Debug.Log(deserialized.IntList.Count);
        }
    }

    public class JNBsonSample
    {
        /// <summary>
        /// Serializes and deserializes as Bson
        /// </summary>
        public void Sample()
        {
            var model = new JNSimpleObjectModel()
            {
                IntValue = 5,
                FloatValue = 4.98f,
                StringValue = "Simple Object",
                IntList = new List<int>() { 4, 7, 25, 34 },
                ObjectType = JNObjectType.BaseClass
            };

            // Starts empty so the variable is assigned; the stream's bytes replace it before
            // reading.
            var serialized = new byte[0];

            using (var ms = new MemoryStream())
            {
                // The writer's using block ends before ToArray, so its output is finished; ToArray
                // still works if disposal closed the stream.
                using (var writer = new BsonWriter(ms))
                {
                    var serializer = new JsonSerializer();
                    serializer.Serialize(writer, model);
                }

                serialized = ms.ToArray();
                // Base64 makes the binary BSON printable in the log.
                var result = Convert.ToBase64String(serialized);
                UnityEngine.Debug.Log(result);
            }

            JNSimpleObjectModel deserialized;

            // A new stream over the copied bytes starts reading at position 0.
            using (var ms = new MemoryStream(serialized))
            {
                using (var reader = new BsonReader(ms))
                {
                    var serializer = new JsonSerializer();
                    deserialized = serializer.Deserialize<JNSimpleObjectModel>(reader);
                }
            }

            // The message is skipped when deserialization yields null.
            if (deserialized != null)
                UnityEngine.Debug.Log(deserialized.StringValue);
        }
    }

    public class JNSimpleObjectModel
    {
        public int IntValue { get; set; }
        public float FloatValue { get; set; }
        public string StringValue { get; set; }
        public List<int> IntList { get; set; }
        public JNObjectType ObjectType { get; set; }
    }

    /// <summary>
    /// Adds one string to the base model's properties.
    /// </summary>
    public class JNSubClassModel : JNSimpleObjectModel
    {
        public string SubClassStringValue { get; set; }
    }
}
