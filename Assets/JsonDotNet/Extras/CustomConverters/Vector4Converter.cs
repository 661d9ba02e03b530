/*
 * A write-only Json.NET converter for Vector4: the value's x, y, z and w (not its computed members,
 * whose normalized vector would loop) become a token, and an object token gets a "Keys" array of
 * its w, x, y and z property names put in front before writing. Because CanRead is false, Json.NET
 * deserializes Vector4 without it.
 */
using System;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace JsonDotNet.Extras.CustomConverters
{
    public class Vector4Converter : JsonConverter
    {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            Vector4 vector = (Vector4)value;
            JToken tokenized = JToken.FromObject(new { vector.x, vector.y, vector.z, vector.w });

            if (tokenized.Type != JTokenType.Object)
            {
                tokenized.WriteTo(writer);
            }
            else
            {
                JObject o = (JObject)tokenized;
                // The filter checks w first, but Keys keeps the object's own property order, so if
                // x, y, z and w appear in that order the array is ["x","y","z","w"].
                var keys = o.Properties().Where(p => p.Name == "w" || p.Name == "x" || p.Name == "y" || p.Name == "z")
                    .Select(p => p.Name).ToList();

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
            // Matches the exact type only; Vector2 and Vector3 are handled by their own
            // converters.
            return objectType == typeof(Vector4);
        }
    }
}
