/*
 * Writes Vector3 values through Json.NET by turning the value's x, y and z (not its computed
 * members, whose normalized vector would loop) into a token and, when it is an object, adding a
 * leading "Keys" array with whichever of x, y and z it holds. Non-object tokens are written
 * untouched, and reading is never done here because CanRead is false.
 */
using System;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace JsonDotNet.Extras.CustomConverters
{
    public class Vector3Converter : JsonConverter
    {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            Vector3 vector = (Vector3)value;
            JToken tokenized = JToken.FromObject(new { vector.x, vector.y, vector.z });

            if (tokenized.Type != JTokenType.Object)
            {
                tokenized.WriteTo(writer);
            }
            else
            {
                JObject o = (JObject) tokenized;
                var keys = o.Properties().Where(p => p.Name == "x" || p.Name == "y" || p.Name == "z")
                    .Select(p => p.Name).ToList();

                // Example: with x, y and z present, the output begins {"Keys":["x","y","z"], and
                // any missing name is left out of the array.
                o.AddFirst(new JProperty("Keys", new JArray(keys)));
                o.WriteTo(writer);
            }
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            throw new NotImplementedException("Unnecessary because CanRead is false. The type will skip the converter.");
        }

        public override bool CanRead
        {
            get { return false; }
        }

        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(Vector3);
        }
    }
}
